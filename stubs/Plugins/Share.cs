// Stand-in for the Plugin.Share package (not its code), written from the app's calls: only the
// ShareMessage the app fills before sharing through Xamarin.Essentials.
namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }
}
