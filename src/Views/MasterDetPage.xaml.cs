/*
 * Provides the app's flyout shell: a menu pane whose tap handlers each replace the detail area
 * with a fresh NavigationPage around one destination page, coloured from the BgColor and
 * WhiteBlackColor application resources, and then close the menu. The constructor starts a device
 * blacklist check without awaiting it, fills the menu's name and email labels from
 * Application.Current.Properties, and opens the course catalogue first. A blacklisted device and a
 * confirmed exit end the same way: the five remembered student values in Settings are set to null
 * and the platform ICloseApp service closes the app.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using BrilaLin.Utility;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetPage : MasterDetailPage
    {

        public MasterDetPage()
        {

            InitializeComponent();
            // ChkIsBlackList is async void, so it runs only up to its first await and the
            // constructor then carries on; any alert it raises appears later, over whatever Detail
            // is set below.
            ChkIsBlackList();
            NavigationPage navigationPage = new NavigationPage(new CourseCataloge());
            // These casts read the application resource dictionary, so a missing key or a value
            // that is not a Color throws and the page is not built; every menu handler repeats
            // these two lines, so a new destination should set the same colours.
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];


            try
            {
                // A missing StudentName or StudentEmail key, or a null value, throws here; the
                // empty catch then leaves the labels as the XAML set them, and a failure on the
                // name also skips the email line.
                lblname.Text = Application.Current.Properties["StudentName"].ToString();
                lblemail.Text = Application.Current.Properties["StudentEmail"].ToString();
            }
            catch (Exception)
            {
            }

            // Detail is assigned only after the labels are filled, and IsPresented false starts
            // the app on the catalogue with the menu closed.
            Detail = navigationPage;
            IsPresented = false;
        }

        /// <summary>
        /// Sends the stored StudentID and the locally gathered device data to the student service;
        /// the returned object replaces the local one, so IsBlackList below is the service's answer
        /// whenever the call succeeds.
        /// </summary>
        private async void ChkIsBlackList()
        {
            StudentBll std = new StudentBll();
            var device = DependencyService.Get<IDeviceData>().GetDeviceData();
           // A missing "StudentID" or a failed call leaves the device as not blacklisted; the
           // method is async void, so nothing outside it could catch the exception.
           try
           {
               device = await std.CheckIsBlackListDevice(Application.Current.Properties["StudentID"].ToString(), device);
           }
           catch (Exception)
           {
           }
            // The alert is awaited first, so the stored student values are cleared and the app
            // closed only after the user dismisses it.
            if (device.IsBlackList)
            {
                await DisplayAlert("RALROTEC Academy", "هذا الاصدار يحتوي علي بعض المميزات التي لا تتوافق مع جهازك .. فضلا تواصل مع الدعم الفني", "موافق");
                BrilaLin.Utility.Settings.LastUsedStudentID = null;
                BrilaLin.Utility.Settings.LastUsedStudentEmail = null;
                BrilaLin.Utility.Settings.LastUsedStudentName = null;
                BrilaLin.Utility.Settings.LastUsedStudentMask = null;
                BrilaLin.Utility.Settings.LastUsedIsVisitor = null;
                DependencyService.Get<ICloseApp>().CloseApp();
            }
        }
        /// <summary>
        /// Each handler like this builds a new destination page and NavigationPage on every tap, so
        /// pages pushed inside the previous Detail are dropped rather than kept.
        /// </summary>
        void ShowALL(object sender, EventArgs args)
        {

            NavigationPage navigationPage = new NavigationPage(new CourseCataloge());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }

        void Showfav(object sender, EventArgs args)
        {
            NavigationPage navigationPage = new NavigationPage(new About());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }
        /// <summary>
        /// Shows PrivacyPage; SettingPage is reached through Setting_Tapped instead.
        /// </summary>
        void Settings(object sender, EventArgs args)
        {
            NavigationPage navigationPage = new NavigationPage(new PrivacyPage());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }

        void Fadl(object sender, EventArgs args)
        {
        }
        void adab(object sender, EventArgs args)
        {
        }
        void ShareApp(object sender, EventArgs args)
        {
            NavigationPage navigationPage = new NavigationPage(new NotifyPage());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }
        void MyCourses(object sender, EventArgs args)
        {
            NavigationPage navigationPage = new NavigationPage(new MyCourseList());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }
        async Task Share(object sender, EventArgs args)
        {
        }

        void change(object sender, EventArgs args)
        {
            NavigationPage navigationPage = new NavigationPage(new ChangePasswordPage());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }

        /// <summary>
        /// Only asks for confirmation; whether the app closes depends on the answer handled in
        /// ExitConfirmation.
        /// </summary>
        void close(object sender, EventArgs args)
        {
            ExitConfirmation();
        }

        async void ExitConfirmation()
        {
            // DisplayAlert with accept and cancel texts returns true only for the accept button,
            // so cancelling leaves the app running unchanged.
            var answer = await DisplayAlert("RALROTEC Academy", "هل تود الخروج من التطبيق؟", "نعم", "لا");

            if (answer)
            {
                try
                {
                    // The stored values are cleared before CloseApp so a later launch has no
                    // remembered student; if any step throws, the empty catch leaves the app open
                    // with only the values cleared so far.
                    BrilaLin.Utility.Settings.LastUsedStudentID = null;
                    BrilaLin.Utility.Settings.LastUsedStudentEmail = null;
                    BrilaLin.Utility.Settings.LastUsedStudentName = null;
                    BrilaLin.Utility.Settings.LastUsedStudentMask = null;
                    BrilaLin.Utility.Settings.LastUsedIsVisitor = null;
                    DependencyService.Get<ICloseApp>().CloseApp();
                }
                catch (Exception)
                {
                }

            }
        }

        private void Notification_Tapped(object sender, EventArgs e)
        {
            NavigationPage navigationPage = new NavigationPage(new NotificationPage());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }

        private void About_Tapped(object sender, EventArgs e)
        {
            NavigationPage navigationPage = new NavigationPage(new AboutAppPage());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false; 
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            NavigationPage navigationPage = new NavigationPage(new OnlineLectPage());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }

        private void Practice_Tapped(object sender, EventArgs e)
        {
            // The menu passes null as PracticePage's only argument.
            NavigationPage navigationPage = new NavigationPage(new PracticePage(null));
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }

        private void Setting_Tapped(object sender, EventArgs e)
        {
            NavigationPage navigationPage = new NavigationPage(new SettingPage());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["BgColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"];
            Detail = navigationPage;
            IsPresented = false;
        }
    }
}
