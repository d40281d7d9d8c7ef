/*
 * Signs a user in, either as a student with typed credentials or as a visitor with built-in ones.
 * A button handler checks connectivity and, for students, the input, then starts an async routine.
 * That routine hides the form behind a busy indicator and fetches the account. It checks that the
 * account is active and runs on a physical device, then copies the account into persistent
 * Settings and into Application.Current.Properties. It subscribes to push topics, validates and
 * logs the device, and replaces the app's MainPage. Both routines restore the form and indicator
 * at the end of the try block or in the catch.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using BrilaLin.Themes;
using BrilaLin.Utility;
using Plugin.DeviceInfo;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Core;
using BrilaLin.Extensions;
using Plugin.FirebasePushNotification;
namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : BasePage
    {

        public LoginPage()
        {
            InitializeComponent();
            // Assigning Application.Current.Resources swaps every app-wide resource at once; any
            // requested theme other than Light, including Unspecified, selects the dark one.
            Xamarin.Forms.Application.Current.RequestedThemeChanged += (s, a) =>
            {
                // Hard set the theme based on the device theme
                if (a.RequestedTheme == OSAppTheme.Light)
                    Application.Current.Resources = new LightTheme(); // Is device theme LightTheme, change to LightTheme
                else
                    Application.Current.Resources = new DarkTheme(); // Otherwise change to DarkTheme
            };
            lblversion.Text = "Version 2.2.00";
            // These three flags are overwritten with fixed values every time the page is
            // constructed, replacing whatever was stored before.
            Settings.LastUsedHquality = "True";
            Settings.LastUsedDark = "False";
            Settings.LastAutoMode = "True";
        }

        #region Button Events
        /// <summary>
        /// Nothing is sent unless both the connectivity check and the field check pass. chkLogin is
        /// async void, so this handler returns before the login finishes; the busy indicator shows
        /// progress meanwhile.
        /// </summary>
        private void Btnlogin_Clicked(object sender, EventArgs e)
        {
            if (IsConnected())
            {
                if (ChkValid())
                {
                    // Text is trimmed after ChkValid, which refuses a field of spaces.
                    chkLogin(txtemail.Text.Trim(), txtpassword.Text.Trim());
                }
            }
            else
            {
                // The offline path never starts a login, so only IsBusy needs resetting.
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
            }
        }
        #endregion
        #region Validate
        /// <summary>
        /// Returns true only when both fields hold some non-whitespace text; otherwise it shows a
        /// message and the handler stops.
        /// </summary>
        private bool ChkValid()
        {

            // A field with only whitespace counts as empty.
            if (string.IsNullOrWhiteSpace(txtemail.Text) || string.IsNullOrWhiteSpace(txtpassword.Text))
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء ادخال اسم المستخدم وكلمة المرور");
                return false;
            }

            return true;
        }
        #endregion


        #region Call Login
        /// <summary>
        /// Runs the student login and branches on three checks in order: account found, account
        /// active, physical device. Each failed check shows a message and leaves the user on this
        /// page.
        /// </summary>
        private async void chkLogin(string user, string pass)
        {
            var app = Application.Current;

            // The form is hidden before the network call. The lines at the end of the try block
            // and in the catch undo this, so any path that reaches them shows the form again.
            IsBusy = true;
            StudentBll objStd = new StudentBll();
            stkmain.IsVisible = false;
            stkbusyindicator.IsVisible = true;
            busyindicator.IsBusy = true;
            busyindicator.IsVisible = true;

            try
            {
                // A null result means no account matched, for example a wrong password, which
                // leads to the credentials message in the else branch below.
                Student acc = await objStd.GetStudentData(user, pass);
                if (acc != null)
                {
                    if (acc.Active == true)
                    {
                        await objStd.ValidateEmulator(acc.ID);
                        // The property is read only after ValidateEmulator has been awaited. If
                        // the key is absent or null, the lookup throws and the catch block handles
                        // it.
                        if (Application.Current.Properties["IsPhysicalDevice"].ToString()=="True")
                        {
                            // Settings keeps the account for later launches, and Properties holds
                            // it for the current session. The ID is stored as text, so ID 42
                            // becomes "42".
                            Settings.LastUsedStudentID = acc.ID.ToString();
                            Settings.LastUsedStudentName = acc.Name;
                            Settings.LastUsedStudentEmail = acc.Email;
                            Settings.LastUsedStudentMask = acc.Mask;
                            Settings.LastUsedSwear = "False";


                            Application.Current.Properties["StudentID"] = Settings.LastUsedStudentID;
                            // The student's numeric ID, as text, becomes their push topic name.
                            // This call is not awaited, so login continues while it runs.
                            NotificationSubscrip(acc.ID.ToString());

                            Application.Current.Properties["StudentName"] = Settings.LastUsedStudentName;
                            Application.Current.Properties["StudentEmail"] = Settings.LastUsedStudentEmail;
                            Application.Current.Properties["StudentMask"] = Settings.LastUsedStudentMask;

                            Application.Current.Properties["IsSwear"] = Settings.LastUsedSwear;
                            Application.Current.Properties["IsVisitor"] = "False";



                            await objStd.ValidateDevice(acc.ID);
                          
                            // Both listed platforms log the same action; any other platform skips
                            // the log.
                            switch (Device.RuntimePlatform)
                            {
                                case Device.iOS:
                                    SaveLog(acc.ID, "Login 2.2.00");

                                    break;
                                case Device.Android:
                                    SaveLog(acc.ID, "Login 2.2.00");


                                    break;

                            }
                            MasterDetPage fdd = new MasterDetPage();
                            // Replacing MainPage takes the login page out of the navigation stack,
                            // so Back cannot return to it.
                            App.Current.MainPage = new MasterDetPage();

                        }
                        else
                        {
                            DependencyService.Get<IMessage>().ShortTime("Not Valid on Emulator");
                        }
                    }
                    else
                    {
                        DependencyService.Get<IMessage>().ShortTime("الحساب غير مفعل .");

                    }
                }
                else
                {
                    DependencyService.Get<IMessage>().ShortTime("اسم المستخدم/ كلمة المرور غير صحيحة");
                }

                // These lines also run after a successful navigation. On a failed check they bring
                // the form back so the user can try again.
                stkmain.IsVisible = true;
                stkbusyindicator.IsVisible = false;
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;


            }
            catch (Exception ex)
            {

                DependencyService.Get<IMessage>().ShortTime("حدث خطأ ..يرجي المحاولة لاحقاً");
                stkmain.IsVisible = true;
                stkbusyindicator.IsVisible = false;
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
                // Only the exception message is logged, tagged with where it happened.
                InsApplogError(ex.Message, "Check lOGIN");
            }




        }

        /// <summary>
        /// Callers do not await this. It builds a description of the current device from
        /// CrossDeviceInfo, where the idiom becomes text such as "Phone", and sends it with the
        /// student ID and action label.
        /// </summary>
        private async void SaveLog(int stdid, string action)
        {


            DeviceData DeviceData = new DeviceData()
            {
                DeviceMEMI = "memem",
                Model = CrossDeviceInfo.Current.Model,
                Os = CrossDeviceInfo.Current.Version,
                Typ = CrossDeviceInfo.Current.Idiom.ToString()

            };
            StudentBll objStd = new StudentBll();
            await objStd.InsertLogData(stdid, DeviceData, action);

        }
        /// <summary>
        /// Subscribes to the caller's topic and to a shared topic for all students, then stores the
        /// push token. The subscriptions sit outside the try block. A parse or token-storage
        /// failure inside it is swallowed, so login is never interrupted by this step.
        /// </summary>
        private async void NotificationSubscrip(string pid)
        {

            CrossFirebasePushNotification.Current.Subscribe(new string[] { pid });
            CrossFirebasePushNotification.Current.Subscribe(new string[] { "AllStudents" });
            try
            {
                AppLogBll objApplog = new AppLogBll();
                int std = 0;
                if (pid != "Visitor")
                {
                    // "Visitor" keeps the student ID at 0; any other value must parse as an
                    // integer or the catch block takes over.
                    std = int.Parse(pid);
                }

                // The Exception field of AppError carries the push token here, not an error.
                await objApplog.InsertToken(new AppError()
                {
                    StudentID = std,
                    Exception = CrossFirebasePushNotification.Current.Token.ToString()
                });

            }
            catch (Exception)
            {

            }




        }



        #endregion
        /// <summary>
        /// All four elements start transparent and fade in one after another, each over 1000 ms,
        /// which takes about four seconds in total. The box stops at half opacity.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            stkmain.Opacity = 0;
            box.Opacity = 0;
            lblversion.Opacity = 0;
            lblemail.Opacity = 0;
            await stkmain.FadeTo(1, 1000);
            await lblversion.FadeTo(1, 1000);
            await box.FadeTo(0.5, 1000);
            await lblemail.FadeTo(1, 1000);
        }





        /// <summary>
        /// Unlike the student button, there is no field validation here, because the visitor login
        /// uses fixed credentials.
        /// </summary>
        private void lblvisitor_Clicked(object sender, EventArgs e)
        {
            if (IsConnected())
            {

                chkVisitorLogin();

            }

            else
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
            }
        }
        /// <summary>
        /// Follows the student login but with fixed visitor credentials. It sets the swear and
        /// visitor flags to "True", subscribes with "Visitor" so the token is stored under student
        /// 0, and navigates to the visitor master page.
        /// </summary>
        private async void chkVisitorLogin()
        {
            var app = Application.Current;

            IsBusy = true;
            StudentBll objStd = new StudentBll();
            stkmain.IsVisible = false;
            stkbusyindicator.IsVisible = true;
            busyindicator.IsBusy = true;
            busyindicator.IsVisible = true;

            try
            {
                Student acc = await objStd.GetStudentData("VisitorUser", "VisitorPass");
                if (acc != null)
                {
                    // This log runs as soon as an account is found, before the active and device
                    // checks, so it is recorded even when those checks fail.
                    SaveLog(0, "Visitor Login");
                    if (acc.Active == true)
                    {
                        await objStd.ValidateEmulator(acc.ID);
                        if (Application.Current.Properties["IsPhysicalDevice"].ToString() == "True")
                        {
                            Settings.LastUsedStudentID = acc.ID.ToString();
                            Settings.LastUsedStudentName = acc.Name;
                            Settings.LastUsedStudentEmail = acc.Email;
                            Settings.LastUsedStudentMask = acc.Mask;
                            Settings.LastUsedIsVisitor = "True";
                            Settings.LastUsedSwear = "True";




                            Application.Current.Properties["StudentID"] = Settings.LastUsedStudentID;
                            NotificationSubscrip("Visitor");

                            Application.Current.Properties["StudentName"] = Settings.LastUsedStudentName;
                            Application.Current.Properties["StudentEmail"] = Settings.LastUsedStudentEmail;
                            Application.Current.Properties["StudentMask"] = Settings.LastUsedStudentMask;
                            Application.Current.Properties["StudentMask"] = Settings.LastUsedStudentMask;
                            Application.Current.Properties["IsVisitor"] = Settings.LastUsedIsVisitor;
                            Application.Current.Properties["IsSwear"] = Settings.LastUsedSwear;


                            await objStd.ValidateDevice(acc.ID);
                            SaveLog(acc.ID, "Login Version 2.2.00");
                            MasterDetVisitorPage fdd = new MasterDetVisitorPage();
                            App.Current.MainPage = new MasterDetVisitorPage();

                        }
                        else
                        {
                            DependencyService.Get<IMessage>().ShortTime("Not Valid on Emulator");
                        }
                    }
                    else
                    {
                        DependencyService.Get<IMessage>().ShortTime("الحساب غير مفعل .");

                    }
                }
                else
                {
                    DependencyService.Get<IMessage>().ShortTime("اسم المستخدم/ كلمة المرور غير صحيحة");
                }
                // Once the try block reaches this line, IsVisitor is "True" whatever the outcome
                // of the checks above.
                Application.Current.Properties["IsVisitor"] = "True";

                stkmain.IsVisible = true;
                stkbusyindicator.IsVisible = false;
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;


            }
            catch (Exception ex)
            {
                DependencyService.Get<IMessage>().ShortTime("حدث خطأ ..يرجي المحاولة لاحقاً");
                stkmain.IsVisible = true;
                stkbusyindicator.IsVisible = false;
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
                // The catch tag separates visitor failures from student failures in the app log.
                InsApplogError(ex.Message, "Visitor Login");
            }


        }



    }



}
