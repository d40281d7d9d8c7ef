/*
 * Each of these pages either fills the NewsList view or hides it and shows the Framenodata frame
 * with a message, and the tests reach both branches. Users differ by access: an enrolled student,
 * a student without the course, or a visitor. The running server's ApiData is changed between
 * loads to empty a list, and the server is stopped to check that a page still opens. Rows are
 * picked by setting SelectedItem, and a pull-to-refresh is sent with SendRefreshing.
 */
using System.Linq;
using ApiData = BrilaLin.Api.ApiData;
using BrilaLin.Model;
using BrilaLin.Views;
using Microsoft.Extensions.DependencyInjection;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xunit;

namespace BrilaLin.Tests
{
    /// <summary>Documents, practices, online lectures and notifications: a ListView named NewsList each.</summary>
    public class ListPageTests : AppTest
    {
        /// <summary>
        /// The API server's own data store, taken from its services, so a test can change what it
        /// serves while the app runs.
        /// </summary>
        ApiData Data => Api.Services.GetRequiredService<ApiData>();

        ListView Items(Page page)
        {
            var list = Named<ListView>(page, "NewsList");
            // Ready once items are set or the list is hidden, which is how the no-data case shows.
            WaitFor(() => list.ItemsSource != null || !list.IsVisible);
            return list;
        }

        T[] ItemsOf<T>(Page page)
        {
            var list = Items(page);
            return Ui(() => list.ItemsSource.Cast<T>().ToArray());
        }

        /// <summary>
        /// These pages open an item when a row is selected, so SelectedItem is set directly instead
        /// of tapping.
        /// </summary>
        void Select(Page page, object item) => Ui(() => page.FindByName<ListView>("NewsList").SelectedItem = item);

        void NoData(Page page, string message)
        {
            // The frame may appear after the load, so it is awaited before its label and the
            // hidden list are checked.
            WaitFor(() => Named<Frame>(page, "Framenodata").IsVisible);
            Assert.Equal(message, Named<Label>(page, "lblnodata").Text);
            Assert.False(Named<ListView>(page, "NewsList").IsVisible);
        }

        [Fact]
        public void DocumentsOfCourseOpenAndRefresh()
        {
            LoginAs("ahmed");
            Tap(OpenCourse(1), "الملفات");
            WaitFor(() => Shown is DocumentsPage);
            var page = Shown;
            // A student enrolled in course 1 sees both documents; a student without the course and
            // a visitor see only the first.
            Assert.Equal(new[] { "ملخص الوحدة الأولى", "تمارين محلولة" }, ItemsOf<Document>(page).Select(d => d.Title));
            Select(page, ItemsOf<Document>(page).Last());
            WaitForOutput("open: https://docs.learning.example/c1/solved.pdf");
            var list = Items(page);
            // IsRefreshing must already be false when SendRefreshing returns, so the page ends the
            // refresh itself.
            Ui(() => ((IListViewController)list).SendRefreshing());
            Assert.False(Ui(() => list.IsRefreshing));
        }

        [Fact]
        public void DocumentsOfCourseNotAssignedAreFree()
        {
            LoginAs("sara");
            Tap(OpenCourse(1), "الملفات");
            WaitFor(() => Shown is DocumentsPage);
            Assert.Equal(new[] { "ملخص الوحدة الأولى" }, ItemsOf<Document>(Shown).Select(d => d.Title));
        }

        [Fact]
        public void VisitorDocumentsAreFreeOrNone()
        {
            LoginAs(null);
            Tap(OpenCourse(1), "الملفات");
            WaitFor(() => Shown is DocumentsPage);
            Assert.Equal(new[] { "ملخص الوحدة الأولى" }, ItemsOf<Document>(Shown).Select(d => d.Title));
            // Two pops: from documents back to the details page, then back to the course list.
            Ui(() => Shown.Navigation.PopAsync());
            Ui(() => Shown.Navigation.PopAsync());
            WaitFor(() => Shown is CoursesList);
            var courses = List(Shown, "lstcourses");
            // Course 2 has no document a visitor may see, so its page shows the no-data message.
            TapItem(courses, courses.DataSource.DisplayItems.Cast<Course>().Single(c => c.ID == 2));
            WaitFor(() => Shown is CourseDetails);
            Tap(Shown, "الملفات");
            WaitFor(() => Shown is DocumentsPage);
            NoData(Shown, "لا توجد ملفات للمادة");
        }

        [Fact]
        public void PracticesOfCourseAndOfMenu()
        {
            LoginAs("ahmed");
            Tap(OpenCourse(1), "تدريبات");
            WaitFor(() => Shown is PracticePage);
            // From a course the student gets practices 1 and 2; from the menu, practice 3 is
            // listed as well.
            Assert.Equal(new[] { 1, 2 }, ItemsOf<Assignment>(Shown).Select(a => a.ID));
            Tap(App.MainPage, "تدريبات");
            Assert.Equal(new[] { 1, 2, 3 }, ItemsOf<Assignment>(Shown).Select(a => a.ID));
        }

        [Fact]
        public void VisitorPracticesAreFreeOrNone()
        {
            LoginAs(null);
            Tap(App.MainPage, "تدريبات");
            Assert.Equal(new[] { 1 }, ItemsOf<Assignment>(Shown).Select(a => a.ID));
            // Back to the catalogue through the menu, since OpenCourse starts there.
            Tap(App.MainPage, "الدورات التدريبية");
            Tap(OpenCourse(3), "تدريبات");
            WaitFor(() => Shown is PracticePage);
            NoData(Shown, "لا توجد تدريبات في الوقت الحالي");
        }

        [Fact]
        public void PracticeDeletesAnswersAndStepsThroughQuestions()
        {
            LoginAs("ahmed");
            Tap(App.MainPage, "تدريبات");
            Select(Shown, ItemsOf<Assignment>(Shown).First());
            WaitFor(() => Shown is ShowPractice);
            var page = Shown;
            string Url() => Ui(() => ((UrlWebViewSource)page.FindByName<WebView>("web").Source).Url);
            WaitFor(() => page.FindByName<WebView>("web").Source != null);
            // Opening a practice is expected to have deleted this student's earlier answers to it
            // on the server by the time the page shows.
            Assert.DoesNotContain(Data.Answers, a => a.StudentID == 1 && a.PracticeID == 1);
            // The question URL carries qno, the practice id and studentid=1; only qno changes as
            // the buttons step.
            Assert.StartsWith("http://practice.example/TakePractice/ShowQuestion?qno=1&pid=", Url());
            Assert.EndsWith("&studentid=1", Url());
            Tap(page, "التالي");
            Assert.Contains("qno=2&", Url());
            // Two taps back from question 2 stop at 1 and do not go below it.
            Tap(page, "السابق");
            Tap(page, "السابق");
            Assert.Contains("qno=1&", Url());
            Tap(page, "التالي");
            // Three taps forward from question 1 go to 2, then 3, and then stay at 3 with the
            // end-of-questions toast.
            Tap(page, "التالي");
            Tap(page, "التالي");
            Assert.Contains("qno=3&", Url());
            WaitForOutput("toast: انتهت الاسئلة");
        }

        [Fact]
        public void PracticeOpensWhenAnswersCannotBeDeleted()
        {
            LoginAs("ahmed");
            Tap(App.MainPage, "تدريبات");
            var practice = ItemsOf<Assignment>(Shown).First();
            // With the server stopped the deletion fails, yet the practice must still open and no
            // 'error:' line may appear.
            Api.StopAsync().Wait();
            Select(Shown, practice);
            WaitFor(() => Shown is ShowPractice);
            var page = Shown;
            WaitFor(() => page.FindByName<WebView>("web").Source != null);
            Assert.DoesNotContain("error:", Output);
        }

        [Fact]
        public void OnlineLecturesForStudentAndVisitor()
        {
            LoginAs("ahmed");
            Tap(App.MainPage, "محاضرات اونلاين");
            var page = Shown;
            Assert.Equal(3, ItemsOf<OnlineLecture>(page).Length);
            var lecture = ItemsOf<OnlineLecture>(page).First();
            Select(page, lecture);
            WaitForOutput("open: " + lecture.URL);
            // Emptying the server's list and refreshing must switch the open page from rows to the
            // no-data frame.
            Data.OnlineLectures.Clear();
            var list = Items(page);
            Ui(() => ((IListViewController)list).SendRefreshing());
            NoData(page, "لا توجد محاضرات في الوقت الحالي");
        }

        [Fact]
        public void VisitorOnlineLecturesAreFree()
        {
            LoginAs(null);
            Tap(App.MainPage, "محاضرات اونلاين");
            Assert.Single(ItemsOf<OnlineLecture>(Shown));
        }

        [Fact]
        public void NotificationsOfStudentAndOpenedPush()
        {
            LoginAs("ahmed");
            Tap(App.MainPage, "الاشعارات");
            var page = Shown;
            // The student sees three notifications, newest first, and selecting the first opens
            // its link.
            Assert.Equal(new[] { "2024-11-05", "2024-11-04", "2024-11-01" }, ItemsOf<Notification>(page).Select(n => n.Datestring));
            Select(page, ItemsOf<Notification>(page).First());
            WaitForOutput("open: https://news.learning.example/n3");

            Data.Notifications.Clear();
            // Simulates opening a push with no data through the plugin's implementation; the app
            // then makes a NavigationPage holding the notifications page its main page, which now
            // shows no-data because the server's list was emptied.
            Ui(() => ((FirebasePushNotificationImplementation)CrossFirebasePushNotification.Current).OpenNotification(null));
            WaitFor(() => App.MainPage is NavigationPage nav && nav.CurrentPage is NotificationPage);
            NoData(((NavigationPage)App.MainPage).CurrentPage, "لا توجد لديك اشعارات");
        }

        [Fact]
        public void PushOpenedBeforeLoginShowsGeneralNotifications()
        {
            Start();
            Ui(() => ((FirebasePushNotificationImplementation)CrossFirebasePushNotification.Current).OpenNotification(null));
            WaitFor(() => App.MainPage is NavigationPage nav && nav.CurrentPage is NotificationPage);
            // Before any login, only two of the three notifications, the general ones, are listed.
            Assert.Equal(new[] { "2024-11-05", "2024-11-01" }, ItemsOf<Notification>(((NavigationPage)App.MainPage).CurrentPage).Select(n => n.Datestring));
        }
    }
}
