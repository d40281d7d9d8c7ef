/*
 * Fills the page's label with the description text fetched from AcademyBll.GetPrivacy, showing the
 * busy indicator during the fetch and a short message through the IMessage service when offline or
 * when the fetch throws.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrivacyPage : BasePage
    {
        public PrivacyPage()
        {
            InitializeComponent();
            // When offline no fetch starts, so the indicator is hidden here instead.
            if (IsConnected())
            {
                LoadData(true);
            }
            else
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
            }
        }

        /// <summary>
        /// Returns void, so the constructor returns before the text arrives; exceptions are handled
        /// inside.
        /// </summary>
        private async void LoadData(bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
                busyindicator.IsBusy = true;
                busyindicator.IsVisible = true;
            }
            AcademyBll _BalHelp = new AcademyBll();
            try
            {
                Model.News _News = await _BalHelp.GetPrivacy();
                lbldescription.Text = _News.Description;
                // With ShowLoading false the busy state is left as it was, while the catch branch
                // always clears it.
                if (ShowLoading)
                {
                    IsBusy = false;
                    busyindicator.IsBusy = false;
                    busyindicator.IsVisible = false;
                }
            }
            catch (Exception)
            {
                DependencyService.Get<IMessage>().ShortTime("غير قادر على استرجاع البيانات ..برجاء المحاولة لاحقاً");
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
            }
        }
    }
}
