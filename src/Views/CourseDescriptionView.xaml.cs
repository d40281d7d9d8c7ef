/*
 * Code-behind for a reusable content view compiled from XAML. Its constructor only loads that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDescriptionView : ContentView
    {
        public CourseDescriptionView()
        {
            InitializeComponent();
        }
    }
}
