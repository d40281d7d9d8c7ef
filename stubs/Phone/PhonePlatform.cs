// Stand-in for the phone platform (the Android activity and renderers), not rebuilt: it lets the
// app's Xamarin.Forms code run on .NET. One main thread runs the UI work, timers and ticks post
// to it, an opened URI is printed as "open: <uri>", and an alert is printed and answered from
// standard input (a line "y" or the accept text accepts; anything else, or the end of input,
// cancels; an alert with one button is dismissed at once).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class PhonePlatform
    {
        static readonly object alerts = new object();
        static Services services;

        public static MainThread Main { get; private set; }

        public static void Init()
        {
            if (services != null)
                return;
            // Loaded before the first DependencyService look-up, which registers its XAML loader.
            Assembly.Load("Xamarin.Forms.Xaml");
            Main = new MainThread();
            services = new Services(Main);
            Device.PlatformServices = services;
            Device.Info = new PhoneInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, args) => Alert(args));
        }

        /// <summary>
        /// What the renderers do for a new app: every element that joins it becomes platform-enabled,
        /// and the main page appears (the old one disappears).
        /// </summary>
        public static void Attach(Application app)
        {
            Enable(app.MainPage);
            app.DescendantAdded += (s, e) => Enable(e.Element);
            var shown = app.MainPage;
            shown?.SendAppearing();
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName != nameof(Application.MainPage) || app.MainPage == shown)
                    return;
                shown?.SendDisappearing();
                shown = app.MainPage;
                Enable(shown);
                shown?.SendAppearing();
            };
        }

        public static void SetTheme(OSAppTheme theme)
        {
            services.RequestedTheme = theme;
            Application.Current.TriggerThemeChanged(new AppThemeChangedEventArgs(theme));
        }

        static void Enable(Element element)
        {
            if (element == null)
                return;
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren)
                Enable(child);
        }

        static void Alert(AlertArguments args)
        {
            Console.WriteLine($"alert: {args.Title}: {args.Message} [{args.Accept}|{args.Cancel}]");
            if (args.Accept == null)
            {
                args.SetResult(false);
                return;
            }
            Task.Run(() =>
            {
                var answer = Console.In.ReadLine()?.Trim();
                args.SetResult(answer == "y" || answer == args.Accept);
            });
        }
    }

    /// <summary>
    /// The UI thread: runs what is posted to it, one at a time, and is the synchronization context
    /// of the awaits that start on it.
    /// </summary>
    public sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;

        public MainThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e);
                }
            }
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });

        public T Invoke<T>(Func<T> func)
        {
            if (IsCurrent)
                return func();
            T result = default;
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { result = func(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
            return result;
        }

        public void Invoke(Action action) => Invoke(() => { action(); return 0; });
    }

    class Services : IPlatformServices
    {
        static readonly HashSet<Timer> timers = new HashSet<Timer>();
        readonly MainThread main;

        public Services(MainThread main) => this.main = main;

        public bool IsInvokeRequired => !main.IsCurrent;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme { get; set; } = OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => main.Post(_ => action(), null);
        public Ticker CreateTicker() => new PhoneTicker(main);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: case NamedSize.Subtitle: return 20;
                case NamedSize.Title: case NamedSize.Header: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// The cancellation token is ignored here, unlike the Xamarin.Forms Android services, which
        /// pass it on to the request.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri);
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStore();
        public void QuitApplication() => Environment.Exit(0);
        /// <summary>
        /// Every view measures 100 by 40 whatever the constraints, unlike Android, where the view's
        /// renderer measures its native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));

        public void OpenUriAction(Uri uri)
        {
            // Nothing is launched here, unlike Android, which starts an activity to view the URI.
            Console.WriteLine("open: " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => main.Post(__ =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    lock (timers) timers.Remove(timer);
            }, null));
            lock (timers) timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }
    }

    /// <summary>
    /// The app's private storage (image cache), a folder in the temp folder.
    /// </summary>
    class AppStore : IIsolatedStorageFile
    {
        readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "brilalin-store")).FullName;

        string Full(string path) => Path.Combine(root, path);
        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    class PhoneTicker : Ticker
    {
        readonly MainThread main;
        Timer timer;

        public PhoneTicker(MainThread main) => this.main = main;

        protected override void EnableTimer()
        {
            timer = new Timer(_ => main.Post(__ => SendSignals(), null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    class PhoneInfo : DeviceInfo
    {
        /// <summary>
        /// These are fixed sizes for one 1080 by 2340 screen at a scale of 3, unlike Android, which
        /// reads them from the device's display metrics.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 2340);
        public override Size ScaledScreenSize => new Size(360, 780);
        public override double ScalingFactor => 3;
    }

    public class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// The dictionary is empty, so keys such as Device.Styles.TitleStyleKey find nothing here,
        /// unlike the Android provider, which fills them with its text styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
