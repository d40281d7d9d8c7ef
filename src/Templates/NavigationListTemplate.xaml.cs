/*
 * Code-behind for a Grid whose layout is declared in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
	public partial class NavigationListTemplate : Grid
	{
		public NavigationListTemplate ()
		{
			// Builds the children declared in the paired XAML; without this call the Grid stays
			// empty.
			InitializeComponent ();
		}
	}
}
