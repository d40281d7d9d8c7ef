// Stand-in for the Syncfusion.Buttons.XForms assembly (not Syncfusion's code), written from the
// app's XAML: src/Views/*.xaml and the ProfileButtonStyle in src/Style/MenuStyle.xaml.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    /// <summary>A Button with a stored HorizontalTextAlignment; BorderColor, BorderWidth and CornerRadius are Button's own.</summary>
    public class SfButton : Button
    {
        public static readonly BindableProperty HorizontalTextAlignmentProperty =
            BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(SfButton), TextAlignment.Center);

        public TextAlignment HorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty);
            set => SetValue(HorizontalTextAlignmentProperty, value);
        }
    }
}
