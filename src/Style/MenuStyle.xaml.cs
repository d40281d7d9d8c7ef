/*
 * Defines a resource dictionary whose entries come from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Style
{
	[Preserve(AllMembers = true)]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuStyle : ResourceDictionary
	{
		public MenuStyle()
		{
			// Fills the dictionary from the compiled XAML when an instance is created.
			InitializeComponent();
		}
	}
}
