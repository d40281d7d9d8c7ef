/*
 * Chooses the first page at launch and copies the last saved student session from Settings into
 * Application.Current.Properties, where it is read back by string keys. Each constructor stores
 * the device ID, then picks MasterDetPage, MasterDetVisitorPage or LoginPage from the saved
 * student details. OnStart later repeats that choice and overwrites MainPage. Only the
 * parameterless constructor wires push notification events, and opening a notification swaps in
 * the notification page. Themes are applied by replacing the whole resource dictionary.
 */
using BrilaLin.Base;
using BrilaLin.Themes;
using BrilaLin.Utility;
using BrilaLin.Views;
using Plugin.FirebasePushNotification;
using Syncfusion.Licensing;
using Xamarin.Forms;

namespace BrilaLin
{
    public partial class App : Application
    {
        public enum Theme
        {
            Light, Dark
        };
        /// <summary>
        /// Set by the filePath constructor; the parameterless constructor does not touch it, so it
        /// stays null if only that one has run.
        /// </summary>
        public static string FilePath;
        public static Theme AppTheme
        {
            get; set;
        }
        public App()
        {
            InitializeComponent();

            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            // The device ID is stored before any branch, so it is present on the login path too.
            DbBll db = new DbBll();
            Application.Current.Properties["DeviceID"] = db.GetDeviceID();
            StartFirebase();
            if (!string.IsNullOrEmpty(Settings.LastUsedStudentID.ToString()))
            {
                Application.Current.Properties["StudentName"] = Settings.LastUsedStudentName;
                Application.Current.Properties["StudentEmail"] = Settings.LastUsedStudentEmail;
                Application.Current.Properties["StudentID"] = Settings.LastUsedStudentID;
                Application.Current.Properties["StudentMask"] = Settings.LastUsedStudentMask;
                Application.Current.Properties["IsVisitor"] = Settings.LastUsedIsVisitor;
                Application.Current.Properties["Direction"] = "P";
                Application.Current.Properties["IsSwear"] = Settings.LastUsedSwear;
                Application.Current.Properties["Display"] = "Nulll";
                Application.Current.Properties["Hquality"] = Settings.LastUsedHquality;
                Application.Current.Properties["Dark"] = Settings.LastUsedDark;
                Application.Current.Properties["AutoMode"] = Settings.LastAutoMode;
                // Visitor status here comes from the saved flag's text: only the exact string
                // "False" opens the member page, and any other value, including "false", opens the
                // visitor page.
                if (Settings.LastUsedIsVisitor.ToString() == "False")
                    MainPage = new MasterDetPage();
                else
                    MainPage = new MasterDetVisitorPage();
            }
            else
            {
                MainPage = new LoginPage();
                // With no saved student, the login path still seeds these two settings with the
                // string "True".
                Application.Current.Properties["AutoMode"] = "True";
                Application.Current.Properties["Hquality"] = "True";

            }

        }
        public App(string filePath)
        {
            InitializeComponent();
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            FilePath = filePath;
            DbBll db = new DbBll();
            Application.Current.Properties["DeviceID"] = db.GetDeviceID();
            if (!string.IsNullOrEmpty(Settings.LastUsedStudentID.ToString()))
            {
                // Only the ID decides visitor status here. This constructor never calls
                // StartFirebase and restores only the student ID of the saved details.
                Application.Current.Properties["StudentID"] = Settings.LastUsedStudentID;
                // A saved ID of 42 gives IsVisitor "False" and the member page, while 0 gives
                // "True" and the visitor page.
                if (Settings.LastUsedStudentID.ToString() != "0")
                {
                    Application.Current.Properties["IsVisitor"] = "False";
                    MainPage = new MasterDetPage();
                }
                else
                {
                    Application.Current.Properties["IsVisitor"] = "True";
                    MainPage = new MasterDetVisitorPage();
                }
            }
            else
            {
                MainPage = new LoginPage();
            }
        }

        /// <summary>
        /// Only the opened event does anything; the other handlers are attached with empty bodies.
        /// Each call adds another set of handlers to the shared plugin instance.
        /// </summary>
        private void StartFirebase()
        {
            CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
            {
            };

            CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {
            };

            CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
            {
                // Replaces the whole root page, so the current master-detail page and its
                // navigation history are dropped for a new navigation stack that holds the
                // notification page.
                MainPage = new NavigationPage(new NotificationPage());
            };

            CrossFirebasePushNotification.Current.OnNotificationDeleted += (s, p) =>
            {
            };

            CrossFirebasePushNotification.Current.OnNotificationError += (s, p) =>
            {
            };


        }
        /// <summary>
        /// Runs after the constructor, so when saved details exist it rebuilds MainPage and
        /// replaces the page the constructor chose. Unlike the parameterless constructor, it
        /// decides visitor status from the ID. It stores name, email, ID and mask as the ToString
        /// text of the saved values, so code that reads those keys after start gets strings. It
        /// does not set Direction or Display.
        /// </summary>
        protected override void OnStart()
        {
            if (!string.IsNullOrEmpty(Settings.LastUsedStudentID.ToString()))
            {
                Application.Current.Properties["StudentName"] = Settings.LastUsedStudentName.ToString();
                Application.Current.Properties["StudentEmail"] = Settings.LastUsedStudentEmail.ToString();
                Application.Current.Properties["StudentID"] = Settings.LastUsedStudentID.ToString();
                Application.Current.Properties["StudentMask"] = Settings.LastUsedStudentMask.ToString();
                Application.Current.Properties["IsVisitor"] = Settings.LastUsedIsVisitor;
                Application.Current.Properties["IsSwear"] = Settings.LastUsedSwear;
                Application.Current.Properties["Hquality"] = Settings.LastUsedHquality;
                Application.Current.Properties["Dark"] = Settings.LastUsedDark;
                Application.Current.Properties["AutoMode"] = Settings.LastAutoMode;
                if (Settings.LastUsedStudentID.ToString() != "0")
                {
                    Application.Current.Properties["IsVisitor"] = "False";
                    MainPage = new MasterDetPage();
                }
                else
                {
                    Application.Current.Properties["IsVisitor"] = "True";
                    MainPage = new MasterDetVisitorPage();
                }
            }
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
        /// <summary>
        /// Assigning a new LightTheme or DarkTheme replaces the entire application resource
        /// dictionary, so resources added to the old dictionary are lost. Any value other than
        /// Light selects Dark, and AppTheme is not updated here.
        /// </summary>
        void SetTheme(Theme theme)
        {

            if (theme == Theme.Light)
            {
                Application.Current.Resources = new LightTheme();
            }
            else
            {
                Application.Current.Resources = new DarkTheme();
            }
        }
    }
}
