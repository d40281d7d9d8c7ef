// Stand-in for the Syncfusion.SfBusyIndicator.XForms assembly (not Syncfusion's code), written
// from the app's XAML (src/Views/*.xaml) and its IsBusy switches in src/Views/*.xaml.cs.
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    public enum AnimationType { Ball, DoubleCircle }

    /// <summary>An ActivityIndicator (running while IsBusy) above a Title label.</summary>
    public class SfBusyIndicator : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default) =>
            BindableProperty.Create(name, typeof(T), typeof(SfBusyIndicator), defaultValue,
                propertyChanged: (b, o, n) => ((SfBusyIndicator)b).UpdateView());

        public static readonly BindableProperty IsBusyProperty = Create(nameof(IsBusy), true);
        /// <summary>
        /// AnimationType and Duration change nothing in this stub, since every setting shows the
        /// same platform ActivityIndicator, whereas Syncfusion's control draws the chosen
        /// animation.
        /// </summary>
        public static readonly BindableProperty AnimationTypeProperty = Create(nameof(AnimationType), AnimationType.Ball);
        public static readonly BindableProperty ViewBoxWidthProperty = Create(nameof(ViewBoxWidth), 100d);
        public static readonly BindableProperty ViewBoxHeightProperty = Create(nameof(ViewBoxHeight), 100d);
        public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), Color.Default);
        public static readonly BindableProperty TitleProperty = Create<string>(nameof(Title));
        public static readonly BindableProperty EnableAnimationProperty = Create(nameof(EnableAnimation), true);
        public static readonly BindableProperty DurationProperty = Create(nameof(Duration), 0.5d);

        readonly ActivityIndicator indicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center };
        readonly Label title = new Label { HorizontalTextAlignment = TextAlignment.Center };

        public SfBusyIndicator()
        {
            Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Children = { indicator, title } };
            UpdateView();
        }

        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public AnimationType AnimationType { get => (AnimationType)GetValue(AnimationTypeProperty); set => SetValue(AnimationTypeProperty, value); }
        public double ViewBoxWidth { get => (double)GetValue(ViewBoxWidthProperty); set => SetValue(ViewBoxWidthProperty, value); }
        public double ViewBoxHeight { get => (double)GetValue(ViewBoxHeightProperty); set => SetValue(ViewBoxHeightProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public bool EnableAnimation { get => (bool)GetValue(EnableAnimationProperty); set => SetValue(EnableAnimationProperty, value); }
        /// <summary>Animation duration in seconds.</summary>
        public double Duration { get => (double)GetValue(DurationProperty); set => SetValue(DurationProperty, value); }

        void UpdateView()
        {
            if (indicator == null) return;
            indicator.IsRunning = IsBusy && EnableAnimation;
            indicator.IsVisible = IsBusy;
            indicator.Color = TextColor;
            indicator.WidthRequest = ViewBoxWidth / 2;
            indicator.HeightRequest = ViewBoxHeight / 2;
            title.Text = Title;
            title.TextColor = TextColor;
            title.IsVisible = IsBusy && !string.IsNullOrEmpty(Title);
        }
    }
}
