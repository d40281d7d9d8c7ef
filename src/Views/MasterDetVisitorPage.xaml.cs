/*
 * Builds a side-menu shell whose master pane shows the student's name and email and whose detail
 * pane starts on the course catalogue. Each menu tap handler wraps a new target page in a
 * NavigationPage, colours its bar from the application's BgColor and WhiteBlackColor resources,
 * assigns it to Detail, and sets IsPresented to false so the menu closes. Replacing Detail gives
 * every menu choice its own fresh navigation stack. The exit handler asks for confirmation, clears
 * the stored session values and closes the app through a platform service.
 */
using BrilaLin.Contracts.Services.General;
using BrilaLin.Utility;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetVisitorPage : MasterDetailPage
    {
        public MasterDetVisitorPage()
        {
            InitializeComponent();
            // Each resource lookup is a cast from the application dictionary, so a missing colour
            // key throws here in the constructor.
            var pageMain = new NavigationPage(new CourseCataloge())

            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"], 
                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };

            // Properties is a dictionary indexer, so an absent key throws and the catch leaves the
            // labels at their XAML values. If only StudentEmail is absent, the name label is
            // already set and the email label is not.
            try
            {
                lblname.Text = Application.Current.Properties["StudentName"].ToString();
                lblemail.Text = Application.Current.Properties["StudentEmail"].ToString();

            }
            catch (Exception)
            {
            }
            // This line runs even when the profile lookup fails, because the catch above swallows
            // the exception.
            Detail = pageMain;
            // The page opens with the menu closed, showing the catalogue.
            IsPresented = false;
        }
        void ShowALL(object sender, EventArgs args)
        {

            // A new catalogue instance is created rather than reusing the constructor's, so
            // choosing this item resets its navigation stack.
            var pageMain = new NavigationPage(new CourseCataloge())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;
            IsPresented = false;
        }



        void Showfav(object sender, EventArgs args)
        {

            // This handler opens the About page.
            var pageMain = new NavigationPage(new About())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]

            };
            Detail = pageMain;

            IsPresented = false;

        }

        void Settings(object sender, EventArgs args)
        {

            // This handler opens PrivacyPage.
            var pageMain = new NavigationPage(new PrivacyPage())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;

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

            // This handler opens NotifyPage.
            var pageMain = new NavigationPage(new NotifyPage())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;

            IsPresented = false;

        }


        void MyCourses(object sender, EventArgs args)
        {

            var pageMain = new NavigationPage(new MyCourseList())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;

            IsPresented = false;
        }

        async Task Share(object sender, EventArgs args)
        {
        }

        void change(object sender, EventArgs args)
        {

            var pageMain = new NavigationPage(new ChangePasswordPage())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;

            IsPresented = false;
        }

        void close(object sender, EventArgs args)
        {

            // ExitConfirmation is async void and is not awaited, so this handler returns before
            // the user answers the alert.
            ExitConfirmation();
        }

        async  void ExitConfirmation()
        {
            // DisplayAlert resolves to true only for the accept button. Choosing the cancel button
            // returns false and nothing else happens.
            var result = await DisplayAlert( "RALROTEC Academy" ,  "هل تود الخروج من التطبيق؟", "نعم", "لا");
            if (result)
            {
                try
                {
         
                    // The type is fully qualified because, inside this class, the simple name
                    // Settings binds to the Settings menu handler method.
                    BrilaLin.Utility.Settings.LastUsedStudentID = null;
                    BrilaLin.Utility.Settings.LastUsedStudentEmail = null;
                    BrilaLin.Utility.Settings.LastUsedStudentName = null;
                    BrilaLin.Utility.Settings.LastUsedStudentMask = null;
                    BrilaLin.Utility.Settings.LastUsedIsVisitor = null;
                    // The session values are cleared before CloseApp, so they are already emptied
                    // when the close request is made.
                    DependencyService.Get<ICloseApp>().CloseApp();
                }
                catch (Exception ee)
                {
                    // If clearing the values or the first close attempt throws, the message is
                    // shown and CloseApp is called again. An exception from this second call is
                    // not caught.
                    DependencyService.Get<IMessage>().LongTime(ee.Message);
                    DependencyService.Get<ICloseApp>().CloseApp();
                }
            }
        }

        void Notification_Tapped(object sender, System.EventArgs e)
        {


            var pageMain = new NavigationPage(new NotificationPage())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;

            IsPresented = false;
        }

        void About_Tapped(object sender, System.EventArgs e)
        {

            var pageMain = new NavigationPage(new AboutAppPage())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;

            IsPresented = false;

        }

        void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {

            var pageMain = new NavigationPage(new OnlineLectPage())
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;

            IsPresented = false;
        }

        void Practice_Tapped(object sender, System.EventArgs e)
        {

            // PracticePage is constructed with null as its single argument.
            var pageMain = new NavigationPage(new PracticePage(null))
            {
                BarBackgroundColor = (Color)Application.Current.Resources["BgColor"],

                BarTextColor = (Color)Application.Current.Resources["WhiteBlackColor"]
            };
            Detail = pageMain;

            IsPresented = false;
        }
    }
}
