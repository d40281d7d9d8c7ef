// Stand-in for the device calls of Xamarin.Essentials that this app makes (the served package's
// netstandard build throws NotImplementedInReferenceAssemblyException off a phone); only these members.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        /// <summary>Opens through Device.OpenUri (the phone platform stand-in's OpenUriAction).</summary>
        public static Task OpenAsync(Uri uri)
        {
            Device.OpenUri(uri);
            return Task.CompletedTask;
        }
    }

    public static class Share
    {
        /// <summary>The phone's share sheet: "share: Title" and then the text on standard output.</summary>
        public static Task RequestAsync(ShareTextRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            Console.Out.WriteLine("share: " + request.Title);
            Console.Out.WriteLine(request.Text);
            Console.Out.Flush();
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
