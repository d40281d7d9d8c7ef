/*
 * Covers the catalogue of categories, the courses of a category grouped by level and filtered by
 * the search bar, the student's own courses, and the course details page. The details page offers
 * a share action, a WhatsApp contact button and a group link. Shares, opened links and toasts are
 * checked as lines in the app's output. Two tests stop the API server midway and expect the pages
 * to go on without writing an 'error:' line. The group-button cases depend on which seeded users
 * are enrolled and which have a phone number.
 */
using System.Linq;
using BrilaLin.Model;
using BrilaLin.Views;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

namespace BrilaLin.Tests
{
    public class CourseTests : AppTest
    {
        [Fact]
        public void CatalogueListsCategoriesAndOpensTheirCoursesByLevel()
        {
            LoginAs("ahmed");
            var categories = List(Shown, "CatList").DataSource.DisplayItems.Cast<CourseCategory>();
            Assert.Equal(new[] { "البرمجة", "خدمات" }, categories.Select(c => c.TitleAr));
            OpenCourse(1);
            // Pops from the details page back to the course list of category 1 that OpenCourse
            // left open.
            Ui(() => Shown.Navigation.PopAsync());
            var courses = List(Shown, "lstcourses");
            // Groups are keyed by level, in the order the first course of each level appears.
            Assert.Equal(new object[] { "Level 1", "Level 2" }, courses.DataSource.Groups.Select(g => g.Key));
        }

        [Fact]
        public void SearchFiltersCoursesByTitleOrCode()
        {
            LoginAs("ahmed");
            var catalogue = List(Shown, "CatList");
            TapItem(catalogue, catalogue.DataSource.DisplayItems[0]);
            WaitFor(() => Shown is CoursesList);
            var page = Shown;
            var courses = List(page, "lstcourses");
            // DisplayItems is read right after the text is set, so filtering must happen as the
            // text changes: "prg2" matches course 2 by code, and the Arabic word matches course 3
            // by title.
            Ui(() => page.FindByName<SearchBar>("filterText").Text = "prg2");
            Assert.Equal(new[] { 2 }, courses.DataSource.DisplayItems.Cast<Course>().Select(c => c.ID));
            Ui(() => page.FindByName<SearchBar>("filterText").Text = "قواعد");
            Assert.Equal(new[] { 3 }, courses.DataSource.DisplayItems.Cast<Course>().Select(c => c.ID));
        }

        [Fact]
        public void MyCoursesListsTheStudentsCoursesAndOpensDetails()
        {
            LoginAs("ahmed");
            Tap(App.MainPage, "موادي");
            var list = List(Shown, "lstcourses");
            // This student's courses are 1, 3 and 4 in that order; index 1 is course 3, whose
            // title is checked below.
            Assert.Equal(new[] { 1, 3, 4 }, list.DataSource.DisplayItems.Cast<Course>().Select(c => c.ID));
            TapItem(list, list.DataSource.DisplayItems[1]);
            WaitFor(() => Shown is CourseDetails);
            Assert.Equal("قواعد البيانات", Named<Label>(Shown, "lbltitle").Text);
        }

        [Fact]
        public void MyCoursesOfStudentWithNone()
        {
            LoginAs("sara");
            Tap(App.MainPage, "موادي");
            // A student with no courses gets a toast instead of a list.
            WaitForOutput("toast: لا توجد مواد مخصصة لك");
        }

        [Fact]
        public void DetailsShowCourseSharesAndOpensGroup()
        {
            LoginAs("ahmed");
            var page = OpenCourse(1);
            Assert.Equal("PRG101", Named<Label>(page, "lblcode").Text);
            Assert.Equal("7", Named<Label>(page, "lblnoofvedios").Text);
            // The group button shows later than the labels, so it is awaited.
            WaitFor(() => Named<Button>(page, "btngroup").IsVisible);

            Tap(page, "مشاركة");
            WaitForOutput("https://app.learning.example/share");
            // Share writes 'share: ' with the title, here Share, and then the text, which starts
            // with the course title, the code in brackets and a space.
            Assert.Contains("share: Share\nأساسيات البرمجة (PRG101) \n", Output);

            Tap(page, "تواصل عبر واتساب");
            // Only the link prefix is checked, not the message after text=.
            WaitForOutput("open: https://api.whatsapp.com/send?phone=966500000001&text=");
            Ui(() =>
            {
                // The group link is a label with a tap gesture; SendTapped fires it as a finger
                // would, and the link it opens appears in output.
                var link = page.FindByName<Label>("lblgroup");
                ((TapGestureRecognizer)link.GestureRecognizers[0]).SendTapped(link);
            });
            WaitForOutput("open: https://chat.whatsapp.com/GROUP1");
        }

        [Fact]
        public void DetailsAndMyCoursesWithoutServer()
        {
            LoginAs("ahmed");
            var catalogue = List(Shown, "CatList");
            TapItem(catalogue, catalogue.DataSource.DisplayItems[0]);
            WaitFor(() => Shown is CoursesList);
            var courses = List(Shown, "lstcourses");
            // The server stops after the course list has loaded, so the details call and the
            // my-courses call both fail.
            Api.StopAsync().Wait();
            TapItem(courses, courses.DataSource.DisplayItems.Cast<Course>().Single(c => c.ID == 1));
            WaitFor(() => Shown is CourseDetails);
            // No event marks the failed load, so the test sleeps half a second before checking
            // that the button stays hidden and no 'error:' line was written.
            System.Threading.Thread.Sleep(500);
            Assert.False(Named<Button>(Shown, "btngroup").IsVisible);
            Tap(App.MainPage, "موادي");
            System.Threading.Thread.Sleep(500);
            Assert.DoesNotContain("error:", Output);
        }

        [Fact]
        public void GroupButtonOnlyForEnrolledStudentOnWhatsappCourse()
        {
            LoginAs("sara");
            var page = OpenCourse(1);
            Ui(() => Shown.Navigation.PopAsync());
            var courses = List(Shown, "lstcourses");
            TapItem(courses, courses.DataSource.DisplayItems.Cast<Course>().Single(c => c.ID == 3));
            // The first details page was popped but its object is kept, so the new page is told
            // apart from it by reference.
            WaitFor(() => Shown is CourseDetails && Shown != page);
            System.Threading.Thread.Sleep(500);
            // This user has no courses (see MyCoursesOfStudentWithNone), so neither details page
            // shows the group button.
            Assert.False(Named<Button>(page, "btngroup").IsVisible);
            Assert.False(Named<Button>(Shown, "btngroup").IsVisible);
        }

        [Fact]
        public void GroupButtonWithoutPhoneAlerts()
        {
            LoginAs("mona");
            var page = OpenCourse(2);
            WaitFor(() => Named<Button>(page, "btngroup").IsVisible);
            Tap(page, "تواصل عبر واتساب");
            // The button is visible, so this user may use the group of course 2, but with no phone
            // number on record the WhatsApp button raises an alert instead of opening a link.
            WaitForOutput("alert: رسالة: عفوآ لايوجد رقم هاتف الخاص بك لدينا");
        }
    }
}
