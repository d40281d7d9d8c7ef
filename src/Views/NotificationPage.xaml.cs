/*
 * Shows a list of notifications on a page that is its own binding context. The constructor checks
 * connectivity and either shows an offline message or fetches notifications through
 * NotificationsBll. The fetched items are bound to NewsList, or a no-data frame is shown when the
 * result is null. Selecting a notification opens its URL in the device browser, adding a uid query
 * parameter when encparentid is non-empty, then clears the selection. Pull-to-refresh repeats the
 * connectivity check and the fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Helpers;
using BrilaLin.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : BasePage
    {
        /// <summary>
        /// Appended as the uid query value when a notification is opened; while empty, the URL
        /// opens unchanged.
        /// </summary>
        private string encparentid = string.Empty;

        private int lstcount;
        public NotificationPage()
        {
            this.InitializeComponent();
            LoadData();
        }
        private void LoadData()
        {
            if (!IsConnected())
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
            }
            else
            {
                this.BindingContext = this;
                LoadDatafromDB(true);
            }
         }
        

        /// <summary>
        /// ShowLoading decides whether this call sets IsBusy and clears it on success, while the
        /// null and failure paths clear IsBusy either way. Because the method is async void,
        /// callers carry on before the fetch completes.
        /// </summary>
        private async void LoadDatafromDB(bool ShowLoading)
        {

            if (ShowLoading)
            {
                IsBusy = true;
            }

            NotificationsBll notificationbll = new NotificationsBll();
            try
            {
                IEnumerable<Notification> lstnotificationobj =await notificationbll.GetAllNotificationsAsync();              
                if(lstnotificationobj != null)
                {
                    lstcount = lstnotificationobj.Count();
                    NewsList.ItemsSource =lstnotificationobj;
                    if (ShowLoading)
                    {
                        IsBusy = false;
                    }
                }
                else
                {
                    Framenodata.IsVisible = true;
                    NewsList.IsVisible = false;
                    lblnodata.Text = "لا توجد لديك اشعارات";
                    IsBusy = false;
                }

            }
            catch (Exception)
            {
                DependencyService.Get<IMessage>().ShortTime("Cannot retrieve notifications at this time , please try again later..");
                IsBusy = false;
            }
           

        }



        private void NewsList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            Notification model = e.SelectedItem as Notification;
         
            try
            {
                // If the handler runs with no selected item, model is null and the exception is
                // absorbed by the outer catch, so the selection is still cleared below.
                if (!String.IsNullOrEmpty(model.URL))
                {
                    try
                    {
                        if (!String.IsNullOrEmpty(encparentid))
                        {
                            Device.OpenUri(new Uri(model.URL + "?uid=" + encparentid));
                        }
                        else 
                        Device.OpenUri(new Uri(model.URL));
                    }
                    catch (Exception) {  }

                }

            }
            catch (Exception)
            {
            }
            NewsList.SelectedItem = null;
        }

        private void NewsList_Refresh(object sender, EventArgs e)
        {
            if (!IsConnected())
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
                NewsList.EndRefresh();
            }
            else
            {
                LoadDatafromDB(true);
                // LoadDatafromDB is not awaited, so the refresh indicator ends and IsBusy is
                // cleared as soon as the fetch starts, before any results arrive.
                NewsList.EndRefresh();
                IsBusy = false;
            }
        }


    }
}
