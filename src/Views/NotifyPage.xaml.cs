/*
 * Shows a list of news items fetched asynchronously, with a busy indicator during loading and a
 * short message when the device is offline or the fetch fails. The constructor binds the page to
 * itself so the markup can reach CourseTapCommand. It then calls the parameterless LoadData, which
 * checks connectivity before the async overload fills the list. Tapping an item opens a details
 * page for it and clears the selection.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotifyPage : BasePage
    {
        private Command courseTapCommand;
        public NotifyPage()
        {
            InitializeComponent();

            BindingContext = this;
            LoadData();
        }
        private void LoadData()
        {
            if (IsConnected())
            {
                BindingContext = this;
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
        /// Because this is async void, the constructor does not wait for it, and exceptions from
        /// the fetch are handled only by the catch below.
        /// </summary>
        private async void LoadData(bool ShowLoading)
        {
            // ShowLoading gates the indicator only on the success path; the catch block hides it
            // either way.
            if (ShowLoading)
            {
                IsBusy = true;
                busyindicator.IsBusy = true;
                busyindicator.IsVisible = true;
            }
            NewsBll bll = new NewsBll();
            try
            {
                var details = await bll.GetAllNewsAsync();
                lstcourses.ItemsSource = details;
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

        public Command CourseTapCommand
        {
            // The command is created on the first get and then cached, so every binding reuses one
            // instance.
            get { return courseTapCommand ?? (courseTapCommand = new Command(OnCourseTapped)); }
        }

        private void OnCourseTapped(object obj)
        {
            // The tap argument must be a Syncfusion ItemTappedEventArgs whose ItemData is a News;
            // any other type throws InvalidCastException.
            var newsItem = (News)((Syncfusion.ListView.XForms.ItemTappedEventArgs)obj).ItemData;
            // PushAsync is not awaited, so the selection is cleared while navigation may still be
            // in progress.
            Navigation.PushAsync(new NotifyDetailsPage(newsItem));
            lstcourses.SelectedItem = null;
        }
    }//end of class
}//end of namespace
