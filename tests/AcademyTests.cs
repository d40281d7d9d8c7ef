/*
 * Each test starts a fresh app on its own server through AppTest, taps menu buttons by their
 * Arabic text, and then either waits for the page that shows or for a line the phone writes to
 * output. The password tests fill the two entries on the change-password page and read the toast
 * that comes back. The last test logs out and logs in again against the same server, so the new
 * password must have been stored there and the old one refused.
 */
using System.Linq;
using BrilaLin.Model;
using BrilaLin.Views;
using Xamarin.Forms;
using Xunit;

namespace BrilaLin.Tests
{
    /// <summary>Academy news, about the academy and the app, privacy, and the change of password.</summary>
    public class AcademyTests : AppTest
    {
        [Fact]
        public void AcademyNewsOpensDetailsWithHtml()
        {
            LoginAs("ahmed");
            Tap(App.MainPage, "جديد الأكاديمية");
            var list = List(Shown, "lstcourses");
            // ItemsSource is read on the UI thread through Ui; the seeded server data holds three
            // news items, and the first is opened through TapCommand as a tap would.
            var news = Ui(() => list.ItemsSource.Cast<News>().ToArray());
            Assert.Equal(3, news.Length);
            TapItem(list, news[0]);
            WaitFor(() => Shown is NotifyDetailsPage);
            Assert.Equal(news[0].TitleAr, Named<Label>(Shown, "lbltitle").Text);
            // The description reaches the details page as raw HTML in an HtmlWebViewSource, not as
            // label text.
            Assert.Equal(news[0].Description, Ui(() => ((HtmlWebViewSource)Shown.FindByName<WebView>("lbldescription").Source).Html));
        }

        [Fact]
        public void AboutAndPrivacyShowServerTexts()
        {
            LoginAs(null);
            Tap(App.MainPage, "عن الاكاديمية");
            var about = Named<Label>(Shown, "lbldescription");
            // These texts come from the server after the page shows, so each one is awaited rather
            // than read at once; for the about-the-app page, a '<' in the HTML shows it has
            // loaded.
            WaitFor(() => !string.IsNullOrEmpty(about.Text));
            Tap(App.MainPage, "عن التطبيق");
            var page = Shown;
            WaitFor(() => page.FindByName<WebView>("lbldescription").Source is HtmlWebViewSource html && html.Html.Contains("<"));
            Tap(App.MainPage, "الخصوصية");
            var privacy = Named<Label>(Shown, "lbldescription");
            WaitFor(() => !string.IsNullOrEmpty(privacy.Text));
            Assert.NotEqual(about.Text, privacy.Text);
        }

        /// <summary>
        /// Each row leaves a field empty or mismatched, and the page must refuse it with the toast
        /// given, which appears in output as 'toast: ' and then the text.
        /// </summary>
        [Theory]
        [InlineData("", "", "toast: أدخل كلمة المرور")]
        [InlineData("5678", "", "toast: أدخل تأكيد كلمة المرور")]
        [InlineData("5678", "8765", "toast: كلمات المرور غير متطابقة")]
        public void ChangePasswordChecksTheFields(string password, string confirmation, string message)
        {
            LoginAs("ahmed");
            ChangePassword(password, confirmation);
            WaitForOutput(message);
        }

        [Fact]
        public void ChangedPasswordIsNeededAtNextLogin()
        {
            LoginAs("sara");
            ChangePassword("5678", "5678");
            WaitForOutput("toast: تم تغيير كلمة المرور بنجاح");
            // Queues 'y' on standard input for the next alert the app reads, before logout is
            // tapped; 'closed' in output then marks the app as closed.
            Answer("y");
            Tap(App.MainPage, "خروج");
            WaitForOutput("closed");
            // Login starts a new App against the same server, so the old password must now fail
            // and the new one must reach the menu.
            Login("sara", "1234");
            WaitForOutput("toast: اسم المستخدم/ كلمة المرور غير صحيحة");
            Login("sara", "5678");
            WaitFor(() => App.MainPage is MasterDetPage);
        }

        /// <summary>
        /// Opens the change-password page from the menu, fills both entries on the UI thread and
        /// taps save; callers read the result from output.
        /// </summary>
        void ChangePassword(string password, string confirmation)
        {
            Tap(App.MainPage, "تغيير كلمة المرور");
            var page = Shown;
            Ui(() =>
            {
                page.FindByName<Entry>("txtpass").Text = password;
                page.FindByName<Entry>("txtpassconf").Text = confirmation;
            });
            Tap(page, "حـفـظ");
        }
    }
}
