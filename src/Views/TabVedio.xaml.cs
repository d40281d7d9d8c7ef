/*
 * Builds a tabbed page of three VideoList tabs for one course, fixed to portrait with a
 * right-to-left layout. Non-visitors first see an agreement alert whose text comes from
 * ShareAppBll.GetConstants. Declining closes the page instead of loading the tabs. Acceptance is
 * stored in application properties and Settings, so later visits skip the alert.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using BrilaLin.Utility;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabVedio : TabbedPage
    {
        /// <summary>
        /// Holds the result of Swear. LoadDataSwear reads it only after awaiting Swear, so it is
        /// always set before use.
        /// </summary>
        private bool sw;
        public TabVedio(Course c)
        {
            DependencyService.Get<IOrientationService>().Portrait();
            Application.Current.Properties["Direction"] = "L";
            this.FlowDirection = FlowDirection.RightToLeft;
            InitializeComponent();
            // LoadDataSwear is async void, so the constructor returns before the alert is answered
            // and the tabs are added afterwards.
            LoadDataSwear(c);
        }
        private async void LoadDataSwear(Course c)
        {
            // Properties must already contain "IsVisitor", or the indexer throws. Only the exact
            // string "False" leads to the alert.
            if (Application.Current.Properties["IsVisitor"].ToString() == "False")
            {
                await Swear();
                if (sw)
                {
                    LoadData(c);
                }
                else
                {
                    await Navigation.PopAsync();
                }

            }
            else
            {
                LoadData(c);
            }

        }
        private async Task Swear()
        {
            // Any stored value other than "True" counts as not yet accepted, so the alert is
            // shown.
            if (Application.Current.Properties["IsSwear"].ToString() != "True")
            {
                var sh = new ShareAppBll();
                var ans = await sh.GetConstants(4);
                var answer = await DisplayAlert("RALROTEC Academy", ans, "موافق", "غير موافق");
                if (answer)
                {
                    Application.Current.Properties["IsSwear"] = "True";
                    Settings.LastUsedSwear = "True";
                }
                // Declining leaves IsSwear unchanged, so the alert appears again next time.
                sw = answer;
            }
            else
            {
                sw = true;
            }
        }
        private void LoadData(Course c)
        {
            var lecPage = new VideoList(c, "lecture")
            {
                Title = "محاضرات",
            };
            var revPage = new VideoList(c, "MidTerm")
            {
                Title = "ميدترم",
            };
            var nextObj = new VideoList(c, "Final")
            {
                Title = "فاينال",
            };
            if (Device.RuntimePlatform == Device.iOS)
            {
                lecPage.Icon = "news";
                revPage.Icon = "events";
                nextObj.Icon = "marks";
            }
            Children.Add(lecPage);
            Children.Add(revPage);
            Children.Add(nextObj);
        }
    }
}
