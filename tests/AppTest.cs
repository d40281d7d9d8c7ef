/*
 * Before each test the constructor gives the app a new config folder through XDG_CONFIG_HOME and a
 * newly started API server through BRILALIN_API. It also swaps standard output for a buffer the
 * tests search, and swaps standard input for a reader of queued alert answers. Tests then start
 * the app with Start or Login and touch its objects only through Ui, which runs code on the
 * phone's main thread. They sync with the app by polling with WaitFor and WaitForOutput. These are
 * process-wide settings, which is why the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ApiServer = BrilaLin.Api.ApiServer;
using BrilaLin.Host;
using Microsoft.AspNetCore.Builder;
using BrilaLin.Model;
using BrilaLin.Views;
using Phone;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrilaLin.Tests
{
    /// <summary>
    /// Each test is a new install on a phone: its own application data folder, its own API server
    /// with fresh data, and the output of the phone (toasts, alerts, opened links) to read.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly WebApplication Api;
        readonly StringWriter output = new StringWriter();
        protected App App;

        protected AppTest()
        {
            var dir = Path.Combine(Path.GetTempPath(), "brilalin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            // .Result blocks the constructor until the server is up; the address is set only after
            // this because it is read from the running instance.
            Api = ApiServer.StartAsync().Result;
            Environment.SetEnvironmentVariable("BRILALIN_API", ApiServer.BaseUrl(Api));
            // Wrapped as synchronized because app threads write while the test thread reads; the
            // buffer is never cleared, so searches cover everything written since this test began.
            Console.SetOut(TextWriter.Synchronized(output));
            // With no arguments this queues no answers, so each test starts with empty input.
            Answer();
        }

        public void Dispose()
        {
            Api.StopAsync().Wait();
        }

        protected string Output => output.ToString();

        /// <summary>The answers to the alerts to come, one a line.</summary>
        protected static void Answer(params string[] lines) => Console.SetIn(TextReader.Synchronized(new StringReader(string.Join("\n", lines))));

        /// <summary>
        /// Head.Start builds a new App on each call, and App always refers to the latest one.
        /// </summary>
        protected App Start(string filePath = null) => App = Head.Start(filePath);

        /// <summary>
        /// The function's result is returned, so the caller waits until the main thread has run it.
        /// </summary>
        protected static T Ui<T>(Func<T> func) => PhonePlatform.Main.Invoke(func);

        protected static void Ui(Action action) => PhonePlatform.Main.Invoke(action);

        /// <summary>
        /// Checks the condition on the main thread every 50 ms; with the default 10 seconds that is
        /// about 200 checks. Past the limit it throws with all output so far, to show what the app
        /// did.
        /// </summary>
        protected void WaitFor(Func<bool> condition, int seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!Ui(condition))
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("condition not met; output:\n" + Output);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Matches text anywhere in the output of this test, including lines written before the
        /// call.
        /// </summary>
        protected void WaitForOutput(string text, int seconds = 10) => WaitFor(() => Output.Contains(text), seconds);

        /// <summary>The page that shows: the top of the detail's navigation stack, or the main page.</summary>
        protected Page Shown => Ui(() =>
        {
            Page page = App.MainPage;
            // Covers three shapes: the menu page, whose Detail holds a navigation stack; a bare
            // NavigationPage, as after an opened push; and a plain page such as the login page.
            if (page is MasterDetailPage md)
                page = md.Detail;
            if (page is NavigationPage nav)
                page = nav.CurrentPage;
            return page;
        });

        protected T Named<T>(Element root, string name) where T : Element => Ui(() => root.FindByName<T>(name));

        /// <summary>Taps the button with this text anywhere under root.</summary>
        protected void Tap(Element root, string text) => Ui(() =>
        {
            // Logical children are walked from root, so from App.MainPage this finds buttons in
            // both the menu and the detail; First throws when no button has exactly this text.
            var button = Descendants(root).OfType<Button>().First(b => b.Text == text);
            button.SendClicked();
        });

        /// <summary>
        /// Depth-first and lazy: root first, then each child's whole subtree in order.
        /// </summary>
        protected static System.Collections.Generic.IEnumerable<Element> Descendants(Element root)
        {
            yield return root;
            foreach (var child in ((IElementController)root).LogicalChildren)
                foreach (var element in Descendants(child))
                    yield return element;
        }

        protected SfListView List(Page page, string name)
        {
            var list = Named<SfListView>(page, name);
            // The page may fill the list after it shows, so callers get it only once ItemsSource
            // is set.
            WaitFor(() => list.ItemsSource != null);
            return list;
        }

        /// <summary>
        /// Runs TapCommand directly with the args the list would build, skipping the list's own tap
        /// handling, so SelectedItem is left unchanged.
        /// </summary>
        protected static void TapItem(SfListView list, object item) => Ui(() => list.TapCommand.Execute(new Syncfusion.ListView.XForms.ItemTappedEventArgs(item)));

        /// <summary>Logs in (the visitor button when user is null) and waits for the menu.</summary>
        protected void LoginAs(string user)
        {
            // A null user takes the visitor path; any other user logs in with the shared test
            // password 1234.
            if (user == null)
            {
                Start();
                Tap(App.MainPage, "زائر");
            }
            else
                Login(user, "1234");
            WaitFor(() => App.MainPage is MasterDetailPage);
        }

        /// <summary>From the catalogue that the menu shows: the course's category, then the course.</summary>
        protected CourseDetails OpenCourse(int course)
        {
            var catalogue = List(Shown, "CatList");
            // In the seeded data, course 4 is in category 2 and every other course is in category
            // 1, so OpenCourse(1) taps category 1; Single throws if that category is missing.
            TapItem(catalogue, catalogue.DataSource.DisplayItems.Cast<CourseCategory>().Single(c => c.ID == (course == 4 ? 2 : 1)));
            WaitFor(() => Shown is CoursesList);
            var courses = List(Shown, "lstcourses");
            // Single throws when the course is not in the category shown.
            TapItem(courses, courses.DataSource.DisplayItems.Cast<Course>().Single(c => c.ID == course));
            WaitFor(() => Shown is CourseDetails);
            return (CourseDetails)Shown;
        }

        protected void Login(string user, string password, string filePath = null)
        {
            // Starts a new app and, on the UI thread, fills the login fields and taps login; it
            // does not wait, so callers wait for the menu or read output.
            Start(filePath);
            var page = App.MainPage;
            Ui(() =>
            {
                page.FindByName<Entry>("txtemail").Text = user;
                page.FindByName<Entry>("txtpassword").Text = password;
                page.FindByName<Button>("btnlogin").SendClicked();
            });
        }
    }
}
