/*
 * Fetches the course categories through CategoryBll, shows them in CatList and opens a CoursesList
 * page for the category the user taps. The constructor checks connectivity before loading. When
 * offline, it shows a short message and hides the busy indicator instead. Taps reach OnImageTapped
 * through ImageTapCommand.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using System;
using System.Collections.Generic;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseCataloge : BasePage
    {
        public CourseCataloge()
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
                LoadDatafromDB(true);
            }
            else
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy = false;
                busyindicator.IsBusy = false; busyindicator.IsVisible = false;
            }
        }
        private async void LoadDatafromDB(bool ShowLoading)
        {
            // The busy flags are raised only when ShowLoading is true. The catch block clears them
            // unconditionally, so a failed fetch never leaves the indicator showing.
            if (ShowLoading) { IsBusy = true; busyindicator.IsBusy = true; busyindicator.IsVisible = true; }
            CategoryBll CB = new CategoryBll();
            try
            {
                IEnumerable<CourseCategory> Items = await CB.GetCategoriesAsync();
                CatList.ItemsSource = Items;
                if (ShowLoading) { IsBusy = false; busyindicator.IsBusy = false; busyindicator.IsVisible = false; }
            }
            catch (Exception ex)
            {
                DependencyService.Get<IMessage>().ShortTime(ex.Message);
                IsBusy = false;
                busyindicator.IsBusy = false; busyindicator.IsVisible = false;
                // The error is shown to the user and also logged under the page's name.
                InsApplogError(ex.Message, "Course Cataloge");
            }
        }
        Command imageTapCommand;

        public Command ImageTapCommand
        {
            get
            {
                // Created on first read and then cached, so every binding gets the same Command
                // instance.
                return imageTapCommand ?? (imageTapCommand = new Command(OnImageTapped));
            }
        }
        private void OnImageTapped(object obj)
        {
            // The command parameter must be Syncfusion's ItemTappedEventArgs. Its ItemData is the
            // tapped CourseCategory.
            CourseCategory r = (CourseCategory)((Syncfusion.ListView.XForms.ItemTappedEventArgs)obj).ItemData;
            Navigation.PushAsync(new CoursesList(r));
            // Cleared after navigation starts, so no category stays selected.
            CatList.SelectedItem = null;
        }
    }
}
