/*
 * Lists a category's courses in a Syncfusion list view and lets the user open or search them.
 * Courses are loaded asynchronously through CourseBll only when a connection is available, with a
 * busy indicator shown meanwhile. Tapping an item pushes a CourseDetails page for that course.
 * Typing in the search bar stores the bar and installs FilterContacts as the data source's filter,
 * which reads that stored bar's text for each item.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CoursesList : BasePage
    {

        List<Course> lstt;

        Command courseTapCommand;
        SearchBar searchBar;

        /// <summary>
        /// Initializes a new instance of the <see cref="CoursesList"/> class.
        /// </summary>
        public CoursesList()
        {
            // Only builds the XAML; no binding context is set and no courses are loaded.
            InitializeComponent();
        }

        /// <summary>
        ///  Show all Courses in List View
        /// </summary>
        /// <see cref="BrilaLin.Model.CourseCategory"/>
        /// <param name="n"> category whose courses are shown </param>
        public CoursesList(CourseCategory n)
        {
            InitializeComponent();

            // When offline nothing is loaded; a short message is shown through IMessage and the
            // busy indicator is hidden.
            if (IsConnected())
            {
                // Binding to the page itself lets the XAML reach CourseTapCommand.
                this.BindingContext = this;

                this.lstcourses.DataSource.FilterChanged += this.DataSource_FilterChanged;
                // LoadData is async void, so the constructor returns before the courses arrive and
                // any load error is handled inside LoadData.
                LoadData(n, true);
            }

            else
            {
                DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
                IsBusy= false;
                this.busyindicator.IsBusy = false;
                this.busyindicator.IsVisible = false;
            }

        }
        private async void LoadData(CourseCategory n, bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
                this.busyindicator.IsBusy = true;
                this.busyindicator.IsVisible = true;
            }


            CourseBll courseBll = new CourseBll();
            try
            {
                // The result replaces the list's ItemsSource as a whole rather than being merged
                // into it.
                var resultData = await courseBll.GetAllCourses(n.ID);
                 lstcourses.ItemsSource = resultData;

                if (ShowLoading)
                {
                    IsBusy = false;
                    this.busyindicator.IsBusy = false;
                    this.busyindicator.IsVisible = false;
                }
            }
            catch (Exception e)
            {
                // On failure the indicator is cleared even when ShowLoading was false.
                DependencyService.Get<IMessage>().ShortTime(e.Message);
                IsBusy = false;
                this.busyindicator.IsBusy = false;
                this.busyindicator.IsVisible = false;
            }
        }

        /// <summary>
        ///  Events on List View Tapped
        /// </summary>

        public Command CourseTapCommand
        {
            // The command is created on the first get and reused afterwards.
            get { return this.courseTapCommand ?? (this.courseTapCommand = new Command(OnCourseTapped)); }
        }

        void OnCourseTapped(object obj)
        {
            // The parameter must be ItemTappedEventArgs whose ItemData is a Course, or the cast
            // throws.
            var tappedCourse = (Course)((Syncfusion.ListView.XForms.ItemTappedEventArgs)obj).ItemData;
            this.Navigation.PushAsync(new BrilaLin.Views.CourseDetails(tappedCourse));
            this.lstcourses.SelectedItem = null;
        }




        /// <summary>
        ///  Events on SearchBar Filter with Property Filter
        /// </summary>
        void FilterText_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Stored so FilterContacts reads the current text for each item.
            this.searchBar = sender as SearchBar;
            if (this.lstcourses.DataSource != null)
            {
                this.lstcourses.DataSource.Filter = FilterContacts;
                this.lstcourses.DataSource.RefreshFilter();
            }
        }
        private bool FilterContacts(object obj)
        {
            // With no text every course passes, so the full list shows.
            if (searchBar == null || searchBar.Text == null)
            {
                return true;
            }

            var course = obj as Course;

            // Both sides are lowercased, so "ma" matches a course whose Code is "MATH101".
            if (course.TitleAr.ToLower().Contains(searchBar.Text.ToLower()) || course.Code.ToLower().Contains(searchBar.Text.ToLower()))
            {
                return true;
            }

            return false;
        }

        private void DataSource_FilterChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ObservableCollection<Course> FoundCourse = new ObservableCollection<Course>();
            foreach (var item in (sender as Syncfusion.DataSource.DataSource).DisplayItems)
            {
                FoundCourse.Add(item as Course);
            }
        }

    }
}
