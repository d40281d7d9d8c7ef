/*
 * Shows the signed-in student's courses in a list and opens a course's details when it is tapped.
 * The constructor checks connectivity first; only when connected does it run its checks, bind the
 * page to itself and start loading. Loading reads the student ID from application properties,
 * fetches that student's courses and fills lstcourses.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrilaLin.Base;
using BrilaLin.Model;
using System;
using Syncfusion.ListView.XForms;
using Plugin.Settings;
using BrilaLin.Contracts.Services.General;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCourseList : BasePage
    {
        public MyCourseList()
        {
            InitializeComponent();
            if(IsConnected())
            {
                ChkIsBlackList();
                ChkNoofDisplays();
                // Binding the page to itself lets the XAML bind to CourseTapCommand on this class.
                this.BindingContext = this;
                LoadData(true);
            }
            else
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
            }
        }

        #region Functions

        /// <summary>
        /// Async void and not awaited by the constructor, so the page appears before the data
        /// arrives; errors are caught here.
        /// </summary>
        async private void LoadData(bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
                busyindicator.IsBusy = true;
                busyindicator.IsVisible = true;
            }


            CourseBll objbbl = new CourseBll();


            try
            {
                // A missing or non-numeric StudentID makes this line throw, which the catch below
                // handles.
                var courselist = await objbbl.GetCoursesByStudent(int.Parse(Application.Current.Properties["StudentID"].ToString()));
                // Assigned before the null check, so a null result also clears the list.
                lstcourses.ItemsSource = courselist;
                if (courselist == null)
                {
                    DependencyService.Get<IMessage>().ShortTime("لا توجد مواد مخصصة لك");
                    IsBusy = false;
                    busyindicator.IsBusy = false;
                    busyindicator.IsVisible = false;
                    return;
                }

                // When ShowLoading is false the indicator was never turned on, so it is left
                // alone.
                if (ShowLoading)
                {
                    IsBusy = false;
                    busyindicator.IsBusy = false;
                    busyindicator.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IMessage>().ShortTime("غير قادر على استرجاع البيانات ..برجاء المحاولة لاحقاً");
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
                InsApplogError(ex.Message, "My Course List");
            }

        }

        #endregion
        #region Commands
        Command courseTapCommand;
        public Command CourseTapCommand
        {
            // Created on first access, then the same instance is returned.
            get { return courseTapCommand ?? (courseTapCommand = new Command(OnCourseTapped)); }
        }
        private void OnCourseTapped(object obj)
        {
            // Assumes the command parameter is Syncfusion's ItemTappedEventArgs holding a Course;
            // anything else throws InvalidCastException.
            Course cRSE = (Course)((Syncfusion.ListView.XForms.ItemTappedEventArgs)obj).ItemData;
            Navigation.PushAsync(new CourseDetails(cRSE));
            // PushAsync is not awaited, so the selection is cleared right away.
            lstcourses.SelectedItem = null;
        }
        #endregion
    }
}
