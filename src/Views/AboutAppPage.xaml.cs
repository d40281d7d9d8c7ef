/*
 * Shows an "about the app" page: the constructor checks connectivity, then either starts an async
 * load or shows a short message and hides the busy indicator. LoadData fetches one news item and
 * puts its HTML description and image into the page controls.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Plugin.Share.Abstractions;

namespace BrilaLin.Views
{
    public partial class AboutAppPage : BasePage
    {
        public AboutAppPage()
        {
            InitializeComponent();
            // When offline, no load is started, so the description and image stay empty.
            if (IsConnected())
            {
                LoadData(true);
            }
            else
            {
                DependencyService.Get<Contracts.Services.General.IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");

                IsBusy = false;

                busyindicator.IsBusy = false;

                busyindicator.IsVisible = false;
            }
        }

        /// <summary>
        /// Because this is async void, no caller can await it or catch its errors, so failures are
        /// handled in the catch below.
        /// </summary>
        private async void LoadData(bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;

                busyindicator.IsBusy = true;

                busyindicator.IsVisible = true;
            }
            Base.AcademyBll academyBll = new Base.AcademyBll();
            try
            {
                Model.News news = await academyBll.GetAboutApp();
                lbldescription.Source = new HtmlWebViewSource { Html = news.Description };

                // A null or malformed ImageURL makes new Uri throw here, after the description has
                // already been set.
                imgcourse.Source = Xamarin.Forms.ImageSource.FromUri(new Uri(news.ImageURL));

                if (ShowLoading)
                {
                    IsBusy = false;

                    busyindicator.IsBusy = false;

                    busyindicator.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Unlike the success path, the catch hides the indicator whatever ShowLoading is.
                DependencyService.Get<Contracts.Services.General.IMessage>().ShortTime(ex.Message);

                IsBusy = false;

                busyindicator.IsBusy = false;

                busyindicator.IsVisible = false;
            }
        }
    }
}
