/*
 * Plays a course video full-screen in landscape, either directly or after an intro clip, and
 * resumes it from a saved position. The constructor picks the path: the "Activation Code" course
 * plays its URL and then shows the student's name and an encrypted code, while every other course
 * loads the saved position into t and plays the intro first when allowed. PlayIntro or the
 * constructor calls PlayVideo and then StartTimer, which seeks to t a second later. Separate
 * one-shot and repeating timers fade in the instructor panel and move the student footer across
 * the screen. Back or a tap saves the position and rebuilds the app's root navigation.
 */
using System;
using System.Threading.Tasks;
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using BrilaLin.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayWebVideoPage : ContentPage
    {
        private readonly DbBll b = new DbBll();
        private int videoid;
        private Course co;
        private string t = "";

        public PlayWebVideoPage(Course c, int vidid,string url, bool allowRotation, bool allowintro)
        {
            co = c;
            NavigationPage.SetHasNavigationBar(this, false);
            DependencyService.Get<IOrientationService>().Landscape();

            InitializeComponent();

            // The activation-code branch returns early, so that page skips the footer animation,
            // the instructor labels and the name panel, and never calls StartTimer.
            switch(c.Title)
            {
                case "Activation Code":
                    videoid = vidid;
                    PlayVideo(url);
                    ShowActivationCode();
                    return;
                default:
                    videoid = vidid;
                     // The saved position comes back as a string that StartTimer reads: "0" means
                     // start from the beginning, anything else is parsed as a TimeSpan.
                     t = b.GetVideoPosition(vidid);

                    if (allowintro)
                    {
                        PlayIntro(url, t);
                    }
                    else
                    {
                        PlayVideo(url);
                        StartTimer();
                    }
                    break;
            }

            Animate();

            lblinstructor.Text = c.InstructorName;
                lblacade.Text = "RALROTEC Academy";

            AnimateStack();
        }

        /// <summary>
        /// Fires once, 7 s after the page opens, and shows two long messages in order: the
        /// StudentName property, then the code from GetActivationCode.
        /// </summary>
        private void ShowActivationCode()
        {
            Device.StartTimer(TimeSpan.FromSeconds(7), () => {
                Device.BeginInvokeOnMainThread(async () =>
                {

                    DependencyService.Get<IMessage>().LongTime(Application.Current.Properties["StudentName"].ToString());

                    DependencyService.Get<IMessage>().LongTime(GetActivationCode());
                });
                return false;
            });
        }

        /// <summary>
        /// Encrypts the StudentID property, taken as UTF-16 bytes, with AES and returns the
        /// ciphertext as Base64.
        /// </summary>
        private string GetActivationCode()
        {
            string key = "YOUR_ACTIVATION_KEY";

            string base64EncryptedTexts = "";
            string UserID = Application.Current.Properties["StudentID"].ToString();

            using (System.Security.Cryptography.Aes algorithm = System.Security.Cryptography.Aes.Create())
            {
                byte[] bytesToBeEncrypted = System.Text.Encoding.Unicode.GetBytes(UserID);
                // One derivation stream supplies both values, so the key is its first 32 bytes and
                // the IV the next 16; swapping the two GetBytes calls would change the output.
                var crypto = new System.Security.Cryptography.Rfc2898DeriveBytes(key, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });

                algorithm.Key = crypto.GetBytes(32);
                algorithm.IV = crypto.GetBytes(16);

                using (var memoryStream = new System.IO.MemoryStream())
                {
                    using (var cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, algorithm.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                        // Closing the CryptoStream writes the final padded block, so it must
                        // happen before memoryStream.ToArray() is read.
                        cryptoStream.Close();
                    }

                    base64EncryptedTexts = Convert.ToBase64String(memoryStream.ToArray());

                }
            }



            return base64EncryptedTexts;

        }

        /// <summary>
        /// Fires once after 40 s: the name panel fades in to 0.8 opacity over 5 s, stays 5 s, fades
        /// out over 7 s and is hidden, 17 s in all.
        /// </summary>
        void AnimateStack()
        {

            Device.StartTimer(TimeSpan.FromSeconds(40), () => {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    stkname.Opacity = 0;
                    stkname.IsVisible = true;
                    await stkname.FadeTo(0.8, 5000, Easing.SpringIn);
                    await Task.Delay(5000);
                    await stkname.FadeTo(0.0, 7000, Easing.SpringOut);
                    stkname.IsVisible = false;
                });

                return false;
            });
        }

        /// <summary>
        /// Plays the intro from CourseBll first when one exists, and otherwise goes straight to the
        /// lesson exactly as the constructor's non-intro path does.
        /// </summary>
        async void PlayIntro(string url, string time)
        {
            CourseBll c = new CourseBll();

            Video v = await c.GetIntroVideo();

            if(v != null)
            {
                // Turning off the transport controls also marks "intro playing" for GoBack, which
                // then skips saving the position.
                ved.AreTransportControlsEnabled = false;
                ved.Source = FormsVideoLibrary.VideoSource.FromUri(v.URL);
                Img.IsVisible = false;
                Img1.IsVisible = false;
                // The intro duration is stored in seconds as a string, so "42.5" waits 42.5 s on any
                // device culture. A value that is not numeric makes double.Parse throw.
                Device.StartTimer(TimeSpan.FromSeconds(double.Parse(v.Duration, System.Globalization.CultureInfo.InvariantCulture)), () => {

                    // When the intro's duration has passed, the controls and overlay images return
                    // and the lesson URL replaces the intro in the same player.
                    ved.AreTransportControlsEnabled = true;
                    Img.IsVisible = true;
                    Img1.IsVisible = true;
                    PlayVideo(url);

                    StartTimer();

                     return false;
                });

            }
            else
            {
                PlayVideo(url);
                StartTimer();
            }
            
        }

        /// <summary>
        /// Only sets the source; starting playback and seeking are left to StartTimer or the
        /// player's AutoPlay.
        /// </summary>
        void PlayVideo(string url)
        {
            ved.Source = FormsVideoLibrary.VideoSource.FromUri(url);
        }

        /// <summary>
        /// Waits 1 s after the source is set, runs once, and then either plays from the start or
        /// seeks to the saved position.
        /// </summary>
        void StartTimer()
        {
              Device.StartTimer(TimeSpan.FromSeconds(1), () => {

                if (t == "0")
                {
                    ved.AutoPlay = true;
                }
                else
                {
                    try
                    {
                        // For example, t = "00:05:30" gives 5 min 30 s, so the player seeks there
                        // and plays; text that TimeSpan.Parse rejects lands in the catch.
                        TimeSpan span = TimeSpan.Parse(t);

                        ved.Position = span;
                        String s = ved.Status.ToString();

                        ved.Play();

                    }catch(Exception ex)
                    {
                        // After a failed parse the video autoplays from the start, and the error
                        // is logged with page name "Play Video".
                        ved.AutoPlay = true;
                        AppLogBll c = new AppLogBll();
                        AppError er = new AppError();

                        er.Exception = ex.Message;
                        er.PageName = "Play Video";
                        if (Application.Current.Properties["StudentID"] != null)
                        {
                            er.StudentID = Int32.Parse(Application.Current.Properties["StudentID"].ToString());
                        }
                        else
                        {
                            // -1 is stored as the student ID when the StudentID property is null.
                            er.StudentID = -1;
                        }
                        c.InsertLogData(er);
                    }
                }
            
                return (false);
            });
        }

        private async void Animate()
        {
            // StudentMask holds ';'-separated fields and only the first is shown; "Ann;x" gives
            // "Ann", and text with no ';' is shown whole.
            string st = Application.Current.Properties["StudentMask"].ToString();

            string[] f = st.Split(';');
            lblfooter.Text = f[0].ToString();

            // The footer stays hidden until the first pass, 1 min 55 s after the page opens.
            lblfooter.IsVisible = false;
            // This repeats every 1 min 55 s until the page has left the app. One pass takes
            // 6+12+13+12+12 = 55 s, so passes never overlap.
            Device.StartTimer(new TimeSpan(0, 1, 55), () =>
            {
                if (Parent == null)
                    return false;
                Device.BeginInvokeOnMainThread(async () =>
                 {
                    lblfooter.IsVisible = true;
                    await lblfooter.TranslateTo(-100, 0, 6000, Easing.CubicInOut);
                    await lblfooter.TranslateTo(-100, -250, 12000, Easing.Linear);
                    await lblfooter.TranslateTo(150, 250, 13000, Easing.SpringIn);
                    await lblfooter.TranslateTo(0, 250, 12000);
                    await lblfooter.TranslateTo(0, 0, 12000);

                    lblfooter.IsVisible = false;

                });


                return true;
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Tells the rest of the app that both orientations are allowed while this page is on
            // screen.
            MessagingCenter.Send(this, "allowLandScapePortrait");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Restores portrait and tells the app to block landscape again once the player is
            // gone.
            DependencyService.Get<IOrientationService>().Portrait();
            MessagingCenter.Send(this, "preventLandScape");
        }

        protected override bool OnBackButtonPressed()
        {
            GoBack();
            // Returning true stops the default back navigation, because GoBack replaces the whole
            // page stack itself.
            return true;
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            GoBack();
        }

        private async void GoBack()
        {
            // The position is saved before MainPage is replaced, while the player still holds the
            // current position. While the intro plays (transport controls off) the player holds
            // the intro's position, so the lesson's saved position is kept.
            if (ved.AreTransportControlsEnabled)
                await b.InsertVideoData(videoid, ved.Position);

            // The new root is MyCourseList inside MasterDetPage's detail; pushing CourseDetails
            // and then TabVedio afterwards leaves back navigation running tab, details, list.
            NavigationPage navigationPage = new NavigationPage(new MyCourseList());

            MasterDetPage resultPage = new MasterDetPage();
            resultPage.Detail = navigationPage;
            Xamarin.Forms.Application.Current.MainPage = resultPage;

            await navigationPage.Navigation.PushAsync(new CourseDetails(co));
            await navigationPage.Navigation.PushAsync(new TabVedio(co));

        }
    }
}
