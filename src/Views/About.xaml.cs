/*
 * Builds a page that, when connected, fetches its text and image and otherwise shows a short
 * message and hides the busy indicator. LoadData shows the indicator on request, awaits the fetch,
 * fills the label and image, then hides it again.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class About : BasePage
    {
        public About()
        {
            InitializeComponent();

            if (IsConnected())
            {
                // LoadData is async void and not awaited, so the constructor returns before the
                // data arrives.
                LoadData(ShowLoading: true);
            }
            else
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
            }
        }


        private async void LoadData(bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
                busyindicator.IsBusy = true;
                busyindicator.IsVisible = true;
            }
            AcademyBll bll = new AcademyBll();
            try
            {
                var model = await bll.GetAbout();

                lbldescription.Text = model.Description;
                // A null or malformed ImageURL makes the Uri constructor throw, so the catch runs
                // even though the description is already set.
                imgcourse.Source = ImageSource.FromUri(new Uri(model.ImageURL));
                if (ShowLoading)
                {
                    IsBusy = false;
                    busyindicator.IsBusy = false;

                    busyindicator.IsVisible = false;
                }
            }
            catch (System.Exception)
            {
                DependencyService.Get<IMessage>().ShortTime("غير قادر على استرجاع البيانات ..برجاء المحاولة لاحقاً");
                // This reset runs even when ShowLoading was false.
                IsBusy = false;
                busyindicator.IsBusy = false;
                busyindicator.IsVisible = false;
            }
        }
    }
}
