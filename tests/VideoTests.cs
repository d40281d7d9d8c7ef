/*
 * Checks the course content screen: who may open it, which videos each kind of user sees in its
 * three tabs, and how playback picks its URL, intro and saved position. OpenContent and ContentOf
 * log in or reuse the session, open a course, queue the alert replies and tap the content button.
 * Tabs waits for the tabbed page, and Videos and Play read or tap items in its lists. Playback is
 * checked through the VideoPlayer on the player page and through DbBll, which keeps the last
 * position of each video.
 */
using System;
using System.Linq;
using BrilaLin.Base;
using BrilaLin.Model;
using BrilaLin.Views;
using FormsVideoLibrary;
using Microsoft.Extensions.DependencyInjection;
using ApiData = BrilaLin.Api.ApiData;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xunit;

namespace BrilaLin.Tests
{
    public class VideoTests : AppTest
    {
        /// <summary>
        /// Resolved from the test API's services, so a test can change what the server returns, as
        /// the intro test does.
        /// </summary>
        ApiData Data => Api.Services.GetRequiredService<ApiData>();

        /// <summary>Logs in, opens the course and taps its content button, answering the alerts.</summary>
        CourseDetails OpenContent(string user, int course, params string[] answers)
        {
            // The visitor test passes a null user here, so LoginAs must treat null as a visitor
            // session.
            LoginAs(user);
            return ContentOf(course, answers);
        }

        CourseDetails ContentOf(int course, params string[] answers)
        {
            var details = OpenCourse(course);
            // Replies are queued before the tap because the pledge and contact alerts appear as a
            // result of it; tests that expect no alert pass none.
            Answer(answers);
            Tap(details, "محتويات المادة");
            return details;
        }

        /// <summary>The content page once its three tabs are in.</summary>
        TabbedPage Tabs()
        {
            // The page type alone is not enough, since tabs are added after the page appears;
            // waiting for three children ensures all lists exist.
            WaitFor(() => Shown is TabVedio tabs && tabs.Children.Count == 3);
            return (TabbedPage)Shown;
        }

        int[] Videos(TabbedPage tabs, int tab)
        {
            var list = List(tabs.Children[tab], "lstvedios");
            // Reads the list on the UI thread and returns video IDs in list order, which the
            // assertions compare exactly.
            return Ui(() => list.ItemsSource.Cast<Video>().Select(v => v.ID).ToArray());
        }

        VideoPlayer Play(TabbedPage tabs, int id)
        {
            var list = List(tabs.Children[0], "lstvedios");
            // Single throws if the ID is missing from the first tab or appears twice, so Play only
            // serves videos of that tab.
            TapItem(list, Ui(() => list.ItemsSource.Cast<Video>().Single(v => v.ID == id)));
            // The player replaces MainPage instead of being pushed inside the menu.
            WaitFor(() => App.MainPage is PlayWebVideoPage);
            return Named<VideoPlayer>(App.MainPage, "ved");
        }

        /// <summary>
        /// A null source gives null instead of throwing, so wait conditions can poll before the
        /// player has a source.
        /// </summary>
        static string Uri(VideoPlayer player) => Ui(() => player.Source?.Uri);

        [Fact]
        public void DeviceBoundToAnotherAccountIsRefused()
        {
            OpenContent("mona", 2);
            WaitForOutput("toast: تم تفعيل حسابك على جهاز اخر ");
            Assert.IsType<CourseDetails>(Shown);
        }

        [Fact]
        public void EnrolledStudentAcceptsPledgeAndSeesAllVideos()
        {
            OpenContent("ahmed", 1, "y");
            var tabs = Tabs();
            Assert.Contains("alert: RALROTEC Academy: أتعهد", Output);
            Assert.Equal(new[] { "محاضرات", "ميدترم", "فاينال" }, Ui(() => tabs.Children.Select(c => c.Title).ToArray()));
            // The enrolled student sees three, two and two videos; another student or a visitor
            // sees only 101 and 103 in the first tab.
            Assert.Equal(new[] { 101, 102, 103 }, Videos(tabs, 0));
            Assert.Equal(new[] { 111, 112 }, Videos(tabs, 1));
            Assert.Equal(new[] { 121, 122 }, Videos(tabs, 2));
        }

        [Fact]
        public void DeclinedPledgeLeavesContent()
        {
            var details = OpenContent("ahmed", 1, "n");
            WaitForOutput("alert: RALROTEC Academy: أتعهد");
            WaitFor(() => Shown == details);
        }

        [Fact]
        public void OtherStudentSeesFreeVideosOrInstructorContact()
        {
            OpenContent("sara", 1, "y");
            var tabs = Tabs();
            Assert.Equal(new[] { 101, 103 }, Videos(tabs, 0));
            WaitForOutput("alert: RALROTEC Academy: للاشتراك يمكنك التواصل مع");
        }

        [Fact]
        public void VisitorSeesFreeVideosOnly()
        {
            OpenContent(null, 1);
            var tabs = Tabs();
            Assert.Equal(new[] { 101, 103 }, Videos(tabs, 0));
            Assert.Equal(new[] { 111 }, Videos(tabs, 1));
        }

        [Fact]
        public void PlayingSavesAndRestoresPositionAndRebuildsCoursePages()
        {
            OpenContent("ahmed", 1, "y");
            var player = Play(Tabs(), 102);
            Assert.Equal("https://videos.learning.example/c1/l2.mp4", Uri(player));
            Ui(() => player.Position = TimeSpan.FromMinutes(5));
            // After leaving the player, the menu's detail stack must hold the course list, course
            // details and content page in that order, showing the course pages were rebuilt.
            Ui(() => App.MainPage.SendBackButtonPressed());
            Tabs();
            var stack = Ui(() => ((MasterDetPage)App.MainPage).Detail.Navigation.NavigationStack.Select(p => p.GetType()).ToArray());
            Assert.Equal(new[] { typeof(MyCourseList), typeof(CourseDetails), typeof(TabVedio) }, stack);

            player = Play(Tabs(), 102);
            // The five minutes set before leaving must be restored when the same video plays
            // again.
            WaitFor(() => player.Position == TimeSpan.FromMinutes(5));
        }

        [Fact]
        public void FirstLecturePlaysIntroFirst()
        {
            OpenContent("ahmed", 1, "y");
            var player = Play(Tabs(), 101);
            WaitFor(() => Uri(player) == "https://videos.learning.example/intro.mp4");
            // Transport controls stay off while the intro plays and come back with the lecture
            // URL.
            Assert.False(Ui(() => player.AreTransportControlsEnabled));
            WaitFor(() => Uri(player) == "https://videos.learning.example/c1/l1.mp4" && player.AreTransportControlsEnabled);
        }

        [Fact]
        public void IntroNeitherOverwritesNorSkipsSavedPosition()
        {
            OpenContent("ahmed", 1, "y");
            var tabs = Tabs();
            // Seeds a saved position of five minutes for video 101; moving the intro to three
            // seconds and leaving must not replace it, so it reads back as "00:05:00".
            Ui(() => new DbBll().InsertVideoData(101, TimeSpan.FromMinutes(5))).Wait();
            var player = Play(tabs, 101);
            WaitFor(() => Uri(player) == "https://videos.learning.example/intro.mp4");
            Ui(() => player.Position = TimeSpan.FromSeconds(3));
            Ui(() => App.MainPage.SendBackButtonPressed());
            tabs = Tabs();
            Assert.Equal("00:05:00", Ui(() => new DbBll().GetVideoPosition(101)));

            // Clearing the intro on the server lets the lecture start directly, where the seeded
            // five minutes must be applied.
            Data.IntroVideo = null;
            player = Play(tabs, 101);
            WaitFor(() => Uri(player) == "https://videos.learning.example/c1/l1.mp4");
            WaitFor(() => player.Position == TimeSpan.FromMinutes(5));
        }

        [Fact]
        public void FooterStopsAfterLeavingVideo()
        {
            OpenContent("ahmed", 1, "y");
            Play(Tabs(), 102);
            var video = App.MainPage;
            Ui(() => video.SendBackButtonPressed());
            Tabs();
            // Waits 117 seconds while the old player page is no longer shown; its footer label
            // must be hidden by then.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(117));
            Assert.False(Named<Label>(video, "lblfooter").IsVisible);
        }

        [Fact]
        public void YoutubeVideoOpensOutside()
        {
            OpenContent("ahmed", 1, "y");
            var list = List(Tabs().Children[0], "lstvedios");
            TapItem(list, Ui(() => list.ItemsSource.Cast<Video>().Single(v => v.ID == 103)));
            // Video 103 is opened outside the app, logged as an open line, and MainPage stays the
            // menu.
            WaitForOutput("open: https://www.youtube.com/watch?v=abc123");
            Assert.IsType<MasterDetPage>(App.MainPage);
        }

        [Fact]
        public void ActivationCodeCourseShowsNameAndCode()
        {
            OpenContent("ahmed", 4, "y");
            Play(Tabs(), 401);
            // Expects a toast with the student's name directly followed by a second toast line.
            WaitForOutput("toast: أحمد علي\ntoast: ");
        }

        [Fact]
        public void LowQualitySettingPlaysSecondUrlAfterRestart()
        {
            LoginAs("ahmed");
            Tap(App.MainPage, "الاعدادات");
            // Turning the switch off and relaunching must store Hquality as "False", after which
            // the same video plays its low-quality URL.
            Ui(() => Shown.FindByName<Switch>("switchVideo").IsToggled = false);
            Start();
            Assert.Equal("False", Ui(() => App.Properties["Hquality"]));
            ContentOf(1, "y");
            var player = Play(Tabs(), 102);
            Assert.Equal("https://videos.learning.example/c1/l2-low.mp4", Uri(player));
        }

        [Fact]
        public void AppWithPathPlaysHighQualityAfterLogin()
        {
            // Starting with a file path and then logging in gives the high-quality URL instead.
            Login("ahmed", "1234", "/tmp/file");
            WaitFor(() => App.MainPage is MasterDetPage);
            ContentOf(1, "y");
            Assert.Equal("https://videos.learning.example/c1/l2.mp4", Uri(Play(Tabs(), 102)));
        }
    }
}
