/*
 * Drives the app's navigation menus through the shared AppTest harness and checks that each
 * labelled entry opens the expected page type, for both the student menu and the visitor menu.
 * Entries pairs menu text with page types, and OpensEachEntry walks that list once the menu root
 * is in place. The exit tests set the reply to the confirmation alert before triggering it, then
 * read the captured output and the saved student ID to tell whether the app closed and forgot the
 * login.
 */
using System;
using BrilaLin.Utility;
using BrilaLin.Views;
using Xamarin.Forms;
using Xunit;

namespace BrilaLin.Tests
{
    public class MenuTests : AppTest
    {
        /// <summary>
        /// Each pair is the exact menu text to tap and the page type expected in front afterwards;
        /// the student menu and the visitor menu must both offer all ten entries.
        /// </summary>
        static readonly (string Text, Type Page)[] Entries =
        {
            ("موادي", typeof(MyCourseList)), ("الاشعارات", typeof(NotificationPage)),
            ("محاضرات اونلاين", typeof(OnlineLectPage)), ("تدريبات", typeof(PracticePage)),
            ("جديد الأكاديمية", typeof(NotifyPage)), ("عن الاكاديمية", typeof(About)),
            ("عن التطبيق", typeof(AboutAppPage)), ("الخصوصية", typeof(PrivacyPage)),
            ("تغيير كلمة المرور", typeof(ChangePasswordPage)), ("الدورات التدريبية", typeof(CourseCataloge)),
        };

        void OpensEachEntry(Type menu)
        {
            // Waits for the given menu type first, because login and the visitor button replace
            // MainPage after a delay, and tapping earlier would search the wrong page.
            WaitFor(() => menu.IsInstanceOfType(App.MainPage));
            foreach (var (text, page) in Entries)
            {
                Tap(App.MainPage, text);
                // The page in front is checked after every tap rather than once at the end, so a
                // wrong mapping fails on its own entry.
                Assert.IsType(page, Shown);
            }
        }

        [Fact]
        public void StudentMenuOpensEachPage()
        {
            Login("ahmed", "1234");
            OpensEachEntry(typeof(MasterDetPage));
            // The settings entry is checked only for the student menu, after the shared list.
            Tap(App.MainPage, "الاعدادات");
            Assert.IsType<SettingPage>(Shown);
        }

        [Fact]
        public void SettingsAfterLoginInAppWithPathShowHighQuality()
        {
            // The third argument starts the app with a file path; in that case the video-quality
            // switch is expected to be on after login.
            Login("ahmed", "1234", "/tmp/file");
            WaitFor(() => App.MainPage is MasterDetPage);
            Tap(App.MainPage, "الاعدادات");
            Assert.True(Named<Switch>(Shown, "switchVideo").IsToggled);
        }

        [Fact]
        public void VisitorMenuOpensEachPage()
        {
            Start();
            Tap(App.MainPage, "زائر");
            OpensEachEntry(typeof(MasterDetVisitorPage));
        }

        [Fact]
        public void ExitYesForgetsLoginAndCloses()
        {
            Login("ahmed", "1234");
            WaitFor(() => App.MainPage is MasterDetPage);
            // The reply is set before the tap because the tap raises the confirmation alert, whose
            // expected text offers two choices.
            Answer("y");
            Tap(App.MainPage, "خروج");
            WaitForOutput("closed");
            Assert.Contains("alert: RALROTEC Academy: هل تود الخروج من التطبيق؟ [نعم|لا]", Output);
            // Relaunching after the close shows the login page, which proves the saved login was
            // cleared.
            Start();
            Assert.IsType<LoginPage>(App.MainPage);
        }

        [Fact]
        public void ExitNoKeepsLogin()
        {
            Start();
            Tap(App.MainPage, "زائر");
            WaitFor(() => App.MainPage is MasterDetVisitorPage);
            Answer("n");
            Tap(App.MainPage, "خروج");
            WaitForOutput("هل تود الخروج من التطبيق؟");
            Assert.DoesNotContain("closed", Output);
            // A visitor is stored as student ID "0", and declining the exit must leave that value
            // as it was.
            Assert.Equal("0", Settings.LastUsedStudentID);
        }

        [Fact]
        public void BackOnMainPageAsksToExit()
        {
            Login("ahmed", "1234");
            WaitFor(() => App.MainPage is MasterDetPage);
            Answer("نعم");
            // A true result means the page handled back itself instead of letting it pop; the
            // reply given before leads to the close and the cleared ID.
            Assert.True(Ui(() => Shown.SendBackButtonPressed()));
            WaitForOutput("closed");
            Assert.Equal("", Settings.LastUsedStudentID);
        }
    }
}
