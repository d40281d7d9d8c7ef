/*
 * Handles a password change for the signed-in student. The button handler checks connectivity,
 * vall checks the two entry fields, and only when both pass does ChangePass send the new password
 * through StudentBll with the ID read from Application.Current.Properties["StudentID"]. While the
 * call runs the form is swapped for a busy indicator. On success the form comes back with a
 * confirmation toast; on failure it comes back with an error toast and a logged error.
 */
using System;
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : BasePage
    {
        public ChangePasswordPage()
        {
            InitializeComponent();
        }

        private void Btnlogin_Clicked(object sender, EventArgs e)
        {
            if (IsConnected())
            {
                // Sets the page as its own binding source before each attempt, so XAML bindings
                // resolve against this page.
                BindingContext = this;
                if (vall())
                {
                    ChangePass(true);
                }

            }
            else
            {
                // When offline, the tap only shows this toast and clears IsBusy; no validation or
                // request happens.
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
            }
        }

        /// <summary>
        /// Stops at the first problem found and shows one message for it: empty or blank password,
        /// then empty or blank confirmation, then mismatch. The match ignores surrounding spaces,
        /// so "abc " equals "abc".
        /// </summary>
        private bool vall()
        {
            bool result = true;
            if (string.IsNullOrWhiteSpace(txtpass.Text))
            {
                result = false;
                DependencyService.Get<IMessage>().ShortTime("أدخل كلمة المرور");
            }
            else if (string.IsNullOrWhiteSpace(txtpassconf.Text))
            {
                result = false;
                DependencyService.Get<IMessage>().ShortTime("أدخل تأكيد كلمة المرور");
            }
            else if (!string.IsNullOrEmpty(txtpass.Text) 
                && !string.IsNullOrEmpty(txtpassconf.Text)
                && txtpass.Text.Trim() != txtpassconf.Text.Trim())
            {
                result = false;
                DependencyService.Get<IMessage>().ShortTime("كلمات المرور غير متطابقة");
            }
           

            return result;
        }

        /// <summary>
        /// Callers cannot await this async void method. Failures inside the try, including a
        /// missing or non-numeric StudentID hitting int.Parse, end up in the catch. With
        /// ShowLoading false, success leaves the UI untouched and shows no toast.
        /// </summary>
        private async void ChangePass(bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
                stkmain.IsVisible = false;
                gridbusy.IsVisible = true;
                busyindicator.IsBusy = true;
                busyindicator.IsVisible = true;
            }
            StudentBll pall = new StudentBll();

            try
            {
                // Sends the trimmed password that the match check compared, as login trims it too.
                await pall.ChangePassword(int.Parse(Application.Current.Properties["StudentID"].ToString()),txtpass.Text.Trim());
                if (ShowLoading)
                {
                    IsBusy = false;
                    busyindicator.IsBusy = false;
                    busyindicator.IsVisible = false;
                    stkmain.IsVisible = true;
                    gridbusy.IsVisible = false;
                    DependencyService.Get<IMessage>().ShortTime("تم تغيير كلمة المرور بنجاح");
                }
            }
            catch(Exception ex)
            {
                // Unlike the success path, this restores the form whatever ShowLoading was. It
                // then logs ex.Message under "Change Password".
                DependencyService.Get<IMessage>().ShortTime("لم يتم تغيير كلمة المرور ..برجاءالمحاولة لاحقاً");
                IsBusy = false;


                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
                stkmain.IsVisible = true;
                gridbusy.IsVisible = false;
                InsApplogError(ex.Message, "Change Password");
            }
        }
    }
}
