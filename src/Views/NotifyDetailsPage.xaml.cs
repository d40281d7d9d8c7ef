/*
 * Shows one News item: the constructor stores it and fills the XAML controls with its image, code,
 * HTML description and title.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrilaLin.Model;
using Newtonsoft.Json;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotifyDetailsPage : ContentPage
    {
        News news;
        public NotifyDetailsPage(News c)
        {
            InitializeComponent();
            news = c;
            BindingContext = this;
            LoadData(c);
        }

        private void LoadData(News c)
        {
            // A null or malformed ImageURL makes the Uri constructor throw, and the catch lets the
            // text fields still load.
            try
            {
                imgcourse.Source = ImageSource.FromUri(new Uri(c.ImageURL));
            }
            catch (Exception)
            {
                
            }

            lblcode.Text= c.Code;
            // Description is shown as HTML in a web view, not as plain text.
            HtmlWebViewSource htmlSource = new HtmlWebViewSource();
            htmlSource.Html = c.Description;
            lbldescription.Source = htmlSource;
            lbltitle.Text = c.TitleAr;
 
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
           
        }
    }
}
