/*
 * Loads a course's videos into a Syncfusion list and opens the tapped one. The constructor locks
 * the screen to portrait, stores the course and, when online, starts one of two loaders depending
 * on the "IsVisitor" property. Both loaders take an auth token from "StudentMask", show the busy
 * indicator, ask CourseBll whether the student is assigned to the course and fetch the videos of
 * the given type. They then bind either all videos or only the free ones. A tapped video either
 * replaces the main page with a player or, for YouTube, opens its URL outside the app.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Helpers;
using BrilaLin.Model;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VideoList : BasePage
    {
        public VideoList(Course c, string typ)
        {
            // Portrait is requested before the XAML is built, so the page lays out in that
            // orientation.
            DependencyService.Get<IOrientationService>().Portrait();
            InitializeComponent();
            co = c;
            if (IsConnected())
            {
                // The page is its own binding context, so the XAML can reach VedioTapCommand.
                BindingContext = this;
                // Any value other than the string "True" counts as a member; a missing "IsVisitor"
                // key makes the dictionary indexer throw.
                if (Application.Current.Properties["IsVisitor"].ToString() != "True")
                {
                    // The loaders are async void, so the constructor returns before any data
                    // arrives.
                    LoadDatafromDB(c, typ, true);
                }
                else
                {
                    LoadDatafromDBVisitor(c, typ, true);
                }
            }
            else
            {
                // Offline, a short toast shows, the indicator is hidden and no load starts.
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
            }
        }



        #region Private Events

        /// <summary>
        /// Load Vedios from Database 
        /// </summary>
        private async void LoadDatafromDBVisitor(Course c, string typ, bool ShowLoading)
        {
            // The mask is split on ';' and its second part is the auth token, e.g. "x;abc" gives
            // "abc"; a mask with no ';' throws IndexOutOfRangeException.
            var studentInfo = Application.Current.Properties["StudentMask"].ToString().Split(';');
            string auth = studentInfo[1].ToString();

            // Every call in this file passes true, so the indicator always shows during loading.
            if (ShowLoading)
            {
                IsBusy = true;
                busyindicator.IsBusy = true;
                busyindicator.IsVisible = true;
            }

            CourseBll courseBll = new CourseBll();

            try
            {
                //check courses Assigned To Student
                await courseBll.ChkIsCoursesAssignedToStudent(int.Parse(Application.Current.Properties["StudentID"].ToString()), c.ID);
                // Get Course Data 
                var result = await courseBll.GetVedios(c.ID, auth, typ);

                // Visitors see only videos with IsFree true, whatever the assignment check
                // returns.
                if (result != null)
                {
                    if (ShowLoading)
                    {
                        // With 5 videos of which 2 are free, the list shows those 2; with 0 free,
                        // ItemsSource stays unchanged and no message shows.
                        if (result.ToList().FindAll(xx => xx.IsFree.Equals(true)).Count > 0)
                        {
                            lstvedios.ItemsSource = result.ToList().FindAll(xx => xx.IsFree.Equals(true));
                        }

                        IsBusy = false;
                        busyindicator.IsBusy = false;
                        busyindicator.IsVisible = false;
                    }
                }
                else
                {
                    IsBusy = false;
                    busyindicator.IsBusy = false;
                    busyindicator.IsVisible = false;
                    // A null result is the only case in which visitors get a toast.
                    DependencyService.Get<IMessage>().ShortTime("لا يوجد محاضرات متاحة لهذه المادة ");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad StudentID, hides the indicator and shows no
                // message.
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
            }
        }


        /// <summary>
        /// Members see every video if assigned to the course, otherwise only the free ones.
        /// </summary>
        private async void LoadDatafromDB(Course c, string typ, bool ShowLoading)
        {
            var studentInfo = Application.Current.Properties["StudentMask"].ToString().Split(';');
            string auth = studentInfo[1].ToString();

            if (ShowLoading)
            {
                IsBusy = true;
                busyindicator.IsBusy = true;
                busyindicator.IsVisible = true;
            }
            CourseBll courseBll = new CourseBll();

            try
            {
                //check courses Assigned To Student
                bool ass = await courseBll.ChkIsCoursesAssignedToStudent(int.Parse(Application.Current.Properties["StudentID"].ToString()), c.ID);
                // Get Course Data 
                var result = await courseBll.GetVedios(c.ID, auth, typ);

                if (result != null)
                {
                    // With ShowLoading false nothing would be bound and the indicator would stay
                    // as it was.
                    if (ShowLoading)
                    {
                        //Check how this course avalable
                        if (ass)
                            lstvedios.ItemsSource = result;
                        else
                         if (result.ToList().FindAll(xx => xx.IsFree.Equals(true)).Count > 0)
                            lstvedios.ItemsSource = result.ToList().FindAll(xx => xx.IsFree.Equals(true));
                        else
                           await DisplayAlert("RALROTEC Academy", "للاشتراك يمكنك التواصل مع" + c.InstructorName + " " + c.InstructorMobile, "موافق");

                        // The indicator is hidden only after the alert is closed, because the
                        // alert is awaited.
                        IsBusy = false;
                        busyindicator.IsBusy = false;
                        busyindicator.IsVisible = false;
                    }
                }
                else
                {
                    // A null result hides the indicator without any message.
                    IsBusy = false;
                    busyindicator.IsBusy = false;
                    busyindicator.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
            }
        }
        #endregion
        #region Commands


        #region Test Commands

        /// <summary>
        /// Created on first access and reused for later bindings.
        /// </summary>
        Command vedioTapCommand;
        public Command VedioTapCommand
        {
            get { return vedioTapCommand ?? (vedioTapCommand = new Command(OnCourseTapped)); }
        }

        private async void OnCourseTapped(object obj)
        {
            // The command parameter must be Syncfusion's ItemTappedEventArgs, or the cast throws.
            Video tem = (Video)((Syncfusion.ListView.XForms.ItemTappedEventArgs)obj).ItemData;


            if (!tem.IsYoutube)
            {
                try
                {
                    string url = tem.URL;
                    // URL2 is used only when high quality is off and a second URL exists;
                    // otherwise URL plays, also when the setting was never stored.
                    if (Application.Current.Properties.ContainsKey("Hquality") && Application.Current.Properties["Hquality"].ToString() == "False" && !string.IsNullOrEmpty(tem.URL2))
                    {
                        url = tem.URL2;
                    }
                    ContentPage current;
                    // The video with No equal to 1 passes true as the player's last argument, and
                    // every other video passes false.
                    if (tem.No == 1)
                         current = new PlayWebVideoPage(co, tem.ID, url, true, true);
                   else
                     current = new PlayWebVideoPage(co, tem.ID, url, true, false);

                    // "Direction" is set to "L" before the main page is replaced.
                    Application.Current.Properties["Direction"] = "L";
                    // The player replaces MainPage rather than being pushed, so this page leaves
                    // the navigation stack.
                    Application.Current.MainPage = current;
                    // Clearing the selection lets the same item be tapped again.
                    lstvedios.SelectedItem = null;
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                try
                {
                    // YouTube videos open through the platform; a malformed URL makes the Uri
                    // constructor throw, and that is caught and ignored.
                    Device.OpenUri(new Uri(tem.URL));
                }
                catch (Exception ex)
                {
                }
            }

        }






        #endregion

        #endregion
    }
}
