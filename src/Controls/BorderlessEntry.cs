using Xamarin.Forms;

namespace BrilaLin.Controls
{
    /// <summary>
    /// An Entry whose platform renderer draws no underline or border.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
