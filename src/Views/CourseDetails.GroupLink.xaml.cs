/*
 * Opens the course's WhatsApp address through the platform's URI handler when tapped.
 */
using Plugin.Connectivity;
using System;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Buttons;

namespace BrilaLin.Views
{
    public partial class CourseDetails : ContentPage
    {
        private async void WP_Tapped(object sender, EventArgs e)
        {
            // An invalid address makes Uri throw; the catch discards it and the tap does nothing.
            try
            {
               Device.OpenUri(new Uri(course.WhatsappAddress));
            }
            catch (Exception)
            {
            }
        }
    }
}
