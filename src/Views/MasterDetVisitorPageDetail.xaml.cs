/*
 * A Xamarin.Forms content page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MasterDetVisitorPageDetail : ContentPage
	{
		public MasterDetVisitorPageDetail()
		{
			// Builds the XAML-declared controls, which are unset until this runs.
			InitializeComponent();
		}
	}
}
