/*
 * Code-behind for a XAML resource dictionary, compiled at build time, whose members the linker
 * keeps.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
namespace BrilaLin.Style
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class CourseCatalogeStyle : ResourceDictionary
    {
        public CourseCatalogeStyle()
        {
            // Loads the resources declared in the XAML into this dictionary; skipping it leaves
            // the dictionary empty.
            InitializeComponent();
        }
    }
}
