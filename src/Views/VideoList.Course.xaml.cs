/*
 * Holds the course given to the video list page, later passed to each video player it opens.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Helpers;
using BrilaLin.Model;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    public partial class VideoList : BasePage
    {
        Course co;
    }
}
