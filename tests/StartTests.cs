using BrilaLin.Views;
using Xunit;

namespace BrilaLin.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void NewInstallShowsLoginAndAsksForEmptyFields()
        {
            Start();
            Assert.IsType<LoginPage>(App.MainPage);
            Tap(App.MainPage, "دخول");
            WaitForOutput("toast: برجاء ادخال اسم المستخدم وكلمة المرور");
        }

        [Fact]
        public void StudentLoginOpensMenuAndIsRestored()
        {
            Login("ahmed", "1234");
            WaitFor(() => App.MainPage is MasterDetPage);
            Assert.Equal("أحمد علي", Named<Xamarin.Forms.Label>(App.MainPage, "lblname").Text);
            Start();
            Assert.IsType<MasterDetPage>(App.MainPage);
        }
    }
}
