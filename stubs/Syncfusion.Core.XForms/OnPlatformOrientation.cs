// Stand-in for the Syncfusion.Core.XForms assembly (not Syncfusion's code), written from the
// app's XAML: {core:OnPlatformOrientation...} markup extensions and <core:...> elements in src/Views.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syncfusion.XForms.Core
{
    /// <summary>
    /// Picks a value by platform, idiom and orientation (landscape when the main page is wider than tall):
    /// e.g. iOSPhoneLandscape, then PhoneLandscape, then Default.
    /// </summary>
    public abstract class OnPlatformOrientationValue<T>
    {
        readonly Dictionary<string, T> values = new Dictionary<string, T>();

        protected T Get([CallerMemberName] string name = null) => values.TryGetValue(name, out var v) ? v : default;
        protected void Set(T value, [CallerMemberName] string name = null) => values[name] = value;

        public T Value
        {
            get
            {
                var page = Application.Current?.MainPage;
                var orientation = page != null && page.Width > page.Height ? "Landscape" : "Portrait";
                var idiom = Device.Idiom.ToString();
                foreach (var name in new[] { Device.RuntimePlatform + idiom + orientation, idiom + orientation, idiom })
                    if (values.TryGetValue(name, out var v)) return v;
                return Get(nameof(Default));
            }
        }

        public T Default { get => Get(); set => Set(value); }

        public T ProvideValue(IServiceProvider serviceProvider) => Value;
    }

    public class OnPlatformOrientationStringValue : OnPlatformOrientationValue<string>, IMarkupExtension<string>
    {
        public string PhonePortrait { get => Get(); set => Set(value); }
        public string PhoneLandscape { get => Get(); set => Set(value); }
        public string TabletPortrait { get => Get(); set => Set(value); }
        public string TabletLandscape { get => Get(); set => Set(value); }
        public string Desktop { get => Get(); set => Set(value); }
        public string iOSPhoneLandscape { get => Get(); set => Set(value); }
        public string iOSTabletLandscape { get => Get(); set => Set(value); }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => Value;
    }

    public class OnPlatformOrientationThickness : OnPlatformOrientationValue<Thickness>, IMarkupExtension<Thickness>
    {
        public Thickness PhonePortrait { get => Get(); set => Set(value); }
        public Thickness PhoneLandscape { get => Get(); set => Set(value); }
        public Thickness TabletPortrait { get => Get(); set => Set(value); }
        public Thickness TabletLandscape { get => Get(); set => Set(value); }
        public Thickness Desktop { get => Get(); set => Set(value); }
        public Thickness iOSPhoneLandscape { get => Get(); set => Set(value); }
        public Thickness iOSTabletLandscape { get => Get(); set => Set(value); }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => Value;
    }

    public class OnPlatformOrientationIntValue : OnPlatformOrientationValue<int>, IMarkupExtension<int>
    {
        public int PhonePortrait { get => Get(); set => Set(value); }
        public int PhoneLandscape { get => Get(); set => Set(value); }
        public int TabletPortrait { get => Get(); set => Set(value); }
        public int TabletLandscape { get => Get(); set => Set(value); }
        public int Desktop { get => Get(); set => Set(value); }
        public int iOSPhoneLandscape { get => Get(); set => Set(value); }
        public int iOSTabletLandscape { get => Get(); set => Set(value); }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => Value;
    }
}
