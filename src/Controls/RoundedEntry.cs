/*
 * Declares three bindable settings behind plain wrappers: an int corner radius that defaults to 0,
 * a curved-corner switch that defaults to on, and a border colour that defaults to Color.Default.
 */
using Xamarin.Forms;

namespace BrilaLin.Controls
{
    /// <summary>
    /// An Entry with rounded corners and a coloured border, drawn by the platform renderer.
    /// </summary>
    public class RoundedEntry : Entry
    {
        /// <summary>
        /// A single int, unlike PancakeView's CornerRadius type, which holds a separate value for
        /// each corner.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(int), typeof(RoundedEntry), 0);
        /// <summary>
        /// Defaults to true, so curved corners stay on unless a page turns them off.
        /// </summary>
        public static readonly BindableProperty IsCurvedCornersEnabledProperty =
            BindableProperty.Create(nameof(IsCurvedCornersEnabled), typeof(bool), typeof(RoundedEntry), true);
        /// <summary>
        /// Color.Default is a marker meaning the platform's own colour, not a fixed colour value.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(RoundedEntry), Color.Default);

        public int CornerRadius
        {
            get => (int)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
        public bool IsCurvedCornersEnabled
        {
            get => (bool)GetValue(IsCurvedCornersEnabledProperty);
            set => SetValue(IsCurvedCornersEnabledProperty, value);
        }
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }
    }
}
