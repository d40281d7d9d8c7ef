/*
 * Shows the documents of one course in a list and opens a document's link when its row is tapped.
 * The constructor and pull-to-refresh both check connectivity, then pick a loader by the stored
 * IsVisitor flag: visitors get the free set, and signed-in students get the full set only for a
 * course assigned to them. Each loader binds the returned documents to NewsList, or shows the
 * no-data frame when the service returns null, and clears IsBusy on every path.
 */
using System;
using System.Collections;
using System.Linq;
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocumentsPage : BasePage
    {
        /// <summary>
        /// Number of documents from the last load; Count() enumerates the returned sequence to get
        /// it.
        /// </summary>
        int lstcount = 0;
        /// <summary>
        /// Course passed to the constructor, kept so a refresh reloads the same course.
        /// </summary>
        Course cou;

        public DocumentsPage(Course c)
        {
            InitializeComponent();
            // The page is its own binding source, so XAML bindings such as IsBusy read the page's
            // properties.
            BindingContext = this;
            cou = c;
            LoadData(c);
        }

        private void LoadData(Course c)
        {
            if (IsConnected())
            {
                BindingContext = this;
                // Any stored value other than the text False, including True, takes the visitor
                // path.
                if (Application.Current.Properties["IsVisitor"].ToString() == "False")
                    LoadDatafromDB(c, true);
                else
                    LoadDataVisitorfromDB(c, true);
            }
            else
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
            }
        }

        private async void LoadDataVisitorfromDB(Model.Course c, bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
            }
            var dBll = new DocumentsBll();

            try
            {
                CourseBll cBLL = new CourseBll();
                // Passing true asks for the free set of documents. The signed-in path passes
                // false to get the full set only for a course assigned to the student.
                System.Collections.Generic.IEnumerable<Document> docs = await dBll.GetAllDocumetnsAsync(c.ID, true);

                // An empty but non-null sequence still binds here and leaves the no-data frame
                // hidden; only null shows it.
                if (docs != null)
                {
                    lstcount = docs.Count();
                    NewsList.ItemsSource = docs;
                    if (ShowLoading)
                    {
                        IsBusy = false;
                    }
                }
                else
                {
                    Framenodata.IsVisible = true;
                    lblnodata.Text = "لا توجد ملفات للمادة";
                    NewsList.IsVisible = false;
                    IsBusy = false;
                }

            }
            catch (Exception ex)
            {
                DependencyService.Get<IMessage>().ShortTime("Cannot retrieve documents at this time , please try again later..");
                IsBusy = false;
            }
        }

        private async void LoadDatafromDB(Model.Course c, bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
            }
            var dBll = new DocumentsBll();

            try
            {

                CourseBll cBLL = new CourseBll();
               // StudentID is stored as text; if it is not an integer, int.Parse throws and the
               // catch below shows the retry message.
               bool chk= await cBLL.ChkIsCoursesAssignedToStudent(int.Parse(Application.Current.Properties["StudentID"].ToString()), c.ID);


                // Negating the check sends true for an unassigned course, so such a student sees
                // the same set a visitor sees; for example, chk false passes true.
                System.Collections.Generic.IEnumerable<Document> docs = await dBll.GetAllDocumetnsAsync(c.ID, !chk);

                if (docs != null)
                {
                    lstcount = docs.Count();
                    NewsList.ItemsSource = docs;
                    if (ShowLoading)
                    {
                        IsBusy = false;
                    }
                }
                else
                {
                    Framenodata.IsVisible = true;
                    lblnodata.Text = "لا توجد ملفات للمادة";
                    NewsList.IsVisible = false;
                    IsBusy = false;
                }

            }
            catch (Exception ex)
            {
                // A failure in the assignment check, the ID parse or the document request ends
                // here.
                DependencyService.Get<IMessage>().ShortTime("Cannot retrieve documents at this time , please try again later..");
                IsBusy = false;
            }
        }

        void NewsList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Document item = e.SelectedItem as Document;
            if (item != null)
            {
                // After trimming, the link must be an absolute URI, or the Uri constructor throws.
                Device.OpenUri(new Uri(item.LinkURL.Trim()));
                // Clearing the selection raises ItemSelected again with null, which the check
                // above ignores, and lets the same row be tapped again.
                NewsList.SelectedItem = null;
            }
        }

        private async void LogData(string filename)
        {
            var _bll = new BaseBll();
            string File = filename.Substring(filename.LastIndexOf("/"), (filename.Length - filename.LastIndexOf("/"))).Replace(".", "_").Replace("/", "");
        }

        void NewsList_Refresh(object sender, System.EventArgs e)
        {
            if (IsConnected())
            {
                if (Application.Current.Properties["IsVisitor"].ToString() == "False")
                    LoadDatafromDB(cou, true);
                else
                    LoadDataVisitorfromDB(cou, true);
                // The loaders are async void and not awaited, so the refresh indicator ends once
                // each loader reaches its first await, not when its data arrives.
                NewsList.EndRefresh();
                IsBusy = false;
            }
            else
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;

                NewsList.EndRefresh();
            }
        }
    }

}
