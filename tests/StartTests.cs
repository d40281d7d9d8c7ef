/*
 * Checks start-up and login: which page appears for a fresh install, a saved student, a saved
 * visitor and a start with a file path, and how refused logins, emulator or blacklisted devices
 * and extra displays are handled. Server-side effects are read through ApiData from the test API's
 * services, and local effects through Settings, App.Properties and the captured Output lines.
 * Calling Start a second time within a test acts as a relaunch, so whatever the first run saved is
 * what the second run sees.
 */
using System.Linq;
using BrilaLin.Api;
using BrilaLin.Utility;
using BrilaLin.Views;
using Microsoft.Extensions.DependencyInjection;
using Plugin.DeviceInfo;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xunit;

namespace BrilaLin.Tests
{
    public class StartTests : AppTest
    {
        /// <summary>
        /// Resolved on each access from the test API's service container, so tests read and change
        /// the same records the API serves.
        /// </summary>
        ApiData Data => Api.Services.GetRequiredService<ApiData>();

        [Fact]
        public void NewInstallShowsLoginWithOneDeviceId()
        {
            Start();
            Assert.IsType<LoginPage>(App.MainPage);
            // The ID is read on the UI thread; the second Start must reuse it rather than create a
            // new one.
            var deviceId = Ui(() => App.Properties["DeviceID"]);
            Start();
            Assert.Equal(deviceId, Ui(() => App.Properties["DeviceID"]));
        }

        [Fact]
        public void EmptyFieldsKeepTheForm()
        {
            Start();
            Tap(App.MainPage, "دخول");
            WaitForOutput("toast: برجاء ادخال اسم المستخدم وكلمة المرور");
            Assert.IsType<LoginPage>(App.MainPage);
        }

        [Fact]
        public void StudentLoginOpensMenuSavesSessionAndIsRestored()
        {
            Login("ahmed", "1234");
            WaitFor(() => App.MainPage is MasterDetPage);
            Assert.Equal("أحمد علي", Named<Label>(App.MainPage, "lblname").Text);
            Assert.Equal("ahmed@mail.example", Named<Label>(App.MainPage, "lblemail").Text);
            // A student subscribes to a topic named by its ID and to a topic shared by all
            // students, in that order.
            Assert.Equal(new[] { "1", "AllStudents" }, CrossFirebasePushNotification.Current.SubscribedTopics);
            // Token registration and the device log entry reach the server asynchronously, so the
            // test waits instead of asserting at once; the log action carries a version string.
            WaitFor(() => Data.PushTokens.ContainsKey(1) && Data.DeviceLogs.Any(l => l.StudentID == 1 && l.Action == "Login 2.2.00"));
            Assert.Equal(CrossFirebasePushNotification.Current.Token, Data.PushTokens[1]);

            // Relaunch without logging in again: the saved session must open the student menu
            // directly and refill the name label.
            Start();
            Assert.IsType<MasterDetPage>(App.MainPage);
            Assert.Equal("أحمد علي", Named<Label>(App.MainPage, "lblname").Text);
        }

        [Theory]
        [InlineData("ahmed", "wrong", "toast: اسم المستخدم/ كلمة المرور غير صحيحة")]
        [InlineData("omar", "1234", "toast: الحساب غير مفعل .")]
        public void RefusedLoginKeepsTheForm(string user, string password, string message)
        {
            Login(user, password);
            WaitForOutput(message);
            Assert.IsType<LoginPage>(App.MainPage);
            // The form container must be visible again after a refused attempt so the user can
            // retry.
            Assert.True(Named<StackLayout>(App.MainPage, "stkmain").IsVisible);
            // An empty string is the no-session value, distinct from "0", which other tests use
            // for a visitor.
            Assert.Equal("", Settings.LastUsedStudentID);
        }

        /// <summary>Runs the action on a phone that reports this model.</summary>
        static void OnPhoneModel(string model, System.Action action)
        {
            // The cast needs the concrete device info implementation, whose Model can be set; the
            // finally block puts the previous model back so later tests see the usual device.
            var device = (DeviceInfoImplementation)CrossDeviceInfo.Current;
            var own = device.Model;
            device.Model = model;
            try
            {
                action();
            }
            finally
            {
                device.Model = own;
            }
        }

        [Fact]
        public void EmulatorIsRefused() => OnPhoneModel("Android SDK Emulator", () =>
        {
            Login("ahmed", "1234");
            WaitForOutput("toast: Not Valid on Emulator");
            Assert.IsType<LoginPage>(App.MainPage);
        });

        [Fact]
        public void VisitorButtonOpensVisitorMenuAndIsRestored()
        {
            Start();
            Tap(App.MainPage, "زائر");
            WaitFor(() => App.MainPage is MasterDetVisitorPage);
            Assert.Equal("زائر", Named<Label>(App.MainPage, "lblname").Text);
            // A visitor subscribes to a visitor topic instead of the per-student topics.
            Assert.Contains("Visitor", CrossFirebasePushNotification.Current.SubscribedTopics);

            Start();
            Assert.IsType<MasterDetVisitorPage>(App.MainPage);
        }

        [Theory]
        [InlineData("0", typeof(MasterDetVisitorPage), "True")]
        [InlineData("1", typeof(MasterDetPage), "False")]
        public void AppWithPathDecidesBySavedIdAlone(string id, System.Type page, string isVisitor)
        {
            // With "0" the visitor menu opens and IsVisitor is "True"; with "1" the student menu
            // opens and it is "False". No login happens, so only the saved ID decides, and the
            // last assertion checks that no missing-key error was logged.
            Settings.LastUsedStudentID = id;
            Start("/tmp/file");
            Assert.IsType(page, App.MainPage);
            Assert.Equal(isVisitor, Ui(() => App.Properties["IsVisitor"]));
            Assert.DoesNotContain("error: System.Collections.Generic.KeyNotFoundException", Output);
        }

        [Fact]
        public void SavedStudentStartsWithoutServer()
        {
            Settings.LastUsedStudentID = "1";
            // Stopping the API before Start shows a saved student reaches the menu without the
            // server; the one-second pause lets background requests fail and log before the output
            // is checked.
            Api.StopAsync().Wait();
            Start();
            Assert.IsType<MasterDetPage>(App.MainPage);
            System.Threading.Thread.Sleep(1000);
            Assert.DoesNotContain("error:", Output);
        }

        [Fact]
        public void BlacklistedDeviceIsClosedAndForgotten() => OnPhoneModel("Blocked Phone", () =>
        {
            Login("ahmed", "1234");
            WaitForOutput("closed");
            // A blacklisted model gets an alert, after which the app closes and the saved ID is
            // cleared.
            Assert.Contains("alert: RALROTEC Academy: هذا الاصدار يحتوي علي بعض المميزات", Output);
            Assert.Equal("", Settings.LastUsedStudentID);
        });

        [Fact]
        public void MoreThanOneDisplayIsClosedAndForgotten()
        {
            Login("ahmed", "1234");
            WaitFor(() => App.MainPage is MasterDetPage);
            // The display count is raised after login, so the check runs on the next navigation;
            // the count is expected to be back at 1 afterwards.
            Constants.NoofDisplayScreens = 2;
            Tap(App.MainPage, "موادي");
            WaitForOutput("closed");
            Assert.Contains("غير مسموح بتشغيل التطبيق علي اكثر من شاشه عرض", Output);
            Assert.Equal("", Settings.LastUsedStudentID);
            Assert.Equal(1, Constants.NoofDisplayScreens);
        }

        [Fact]
        public void SystemThemeChangeSwapsTheme()
        {
            Start();
            Ui(() => Phone.PhonePlatform.SetTheme(OSAppTheme.Dark));
            Assert.IsType<Themes.DarkTheme>(Ui(() => App.Resources));
            Ui(() => Phone.PhonePlatform.SetTheme(OSAppTheme.Light));
            Assert.IsType<Themes.LightTheme>(Ui(() => App.Resources));
        }

        [Fact]
        public void CaughtFailureIsLoggedWithPageAndStudent()
        {
            Login("ahmed", "1234");
            WaitFor(() => App.MainPage is MasterDetPage);
            // Removing the student from the server data makes the password change fail, which must
            // show a toast and write an error log entry tagged with the page name and student ID.
            Data.Students.RemoveAll(s => s.ID == 1);
            Tap(App.MainPage, "تغيير كلمة المرور");
            var page = Shown;
            // Both entries are set in one UI-thread call so the page sees matching values when
            // save is tapped.
            Ui(() =>
            {
                page.FindByName<Entry>("txtpass").Text = "5678";
                page.FindByName<Entry>("txtpassconf").Text = "5678";
            });
            Tap(page, "حـفـظ");
            WaitForOutput("toast: لم يتم تغيير كلمة المرور ..برجاءالمحاولة لاحقاً");
            WaitFor(() => Data.ErrorLog.Any(e => e.PageName == "Change Password" && e.StudentID == 1));
        }
    }
}
