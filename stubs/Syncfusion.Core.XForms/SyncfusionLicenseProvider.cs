// Stand-in for the Syncfusion.Core.XForms assembly (not Syncfusion's code), written from the
// app's RegisterLicense calls in src/App.xaml.cs. It checks no key and never becomes licensed.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>Accepts the call and ignores the key.</summary>
        public static void RegisterLicense(string key) { }
    }
}
