/*
 * Holds three bindable settings behind plain get and set wrappers, with no change callbacks or
 * validation. The defaults are no shadow, zero corner radius and zero elevation.
 */
using Xamarin.Forms;

namespace BrilaLin.Controls
{
    /// <summary>
    /// A content view with rounded corners and a shadow, drawn by the platform renderer.
    /// </summary>
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty HasShadowProperty =
            BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(PancakeView), false);
        /// <summary>
        /// default(CornerRadius) is zero on all four corners, so the view stays square until a
        /// radius is set.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));
        /// <summary>
        /// An int with no range check, so any value, negatives included, is stored as given.
        /// </summary>
        public static readonly BindableProperty ElevationProperty =
            BindableProperty.Create(nameof(Elevation), typeof(int), typeof(PancakeView), 0);

        public bool HasShadow
        {
            get => (bool)GetValue(HasShadowProperty);
            set => SetValue(HasShadowProperty, value);
        }
        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
        public int Elevation
        {
            get => (int)GetValue(ElevationProperty);
            set => SetValue(ElevationProperty, value);
        }
    }
}
