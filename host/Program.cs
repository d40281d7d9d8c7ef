// The app head that a phone would run, which this repo lacks: it starts the phone platform
// stand-in, registers the app's platform services, creates the App, starts it and keeps it
// running until the app closes itself or the run is interrupted.
using System;
using System.IO;
using System.Threading;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Host;
using BrilaLin.Model;
using Phone;
using Plugin.DeviceInfo;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;

[assembly: Dependency(typeof(Message))]
[assembly: Dependency(typeof(CloseApp))]
[assembly: Dependency(typeof(OrientationService))]
[assembly: Dependency(typeof(PhoneDeviceData))]

namespace BrilaLin.Host
{
    /// <summary>
    /// Holds the close signal that Main waits on and the start sequence that builds the app.
    /// </summary>
    public static class Head
    {
        /// <summary>
        /// Set by CloseApp or by Ctrl+C to let Main return.
        /// </summary>
        public static readonly ManualResetEventSlim Closed = new ManualResetEventSlim();

        /// <summary>
        /// A null path uses App's parameterless constructor, and any other path goes to its
        /// one-argument constructor; the app is built inside PhonePlatform.Main.Invoke, whose
        /// result is returned.
        /// </summary>
        public static App Start(string filePath = null)
        {
            // DoNotVerify returns the folder path even when the folder does not exist yet, and
            // CreateDirectory does nothing when it already does.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify));
            PhonePlatform.Init();
            CrossFirebasePushNotification.Reset();
            // Cleared here so that a Set left over from an earlier run cannot make Wait return at
            // once.
            Closed.Reset();
            return PhonePlatform.Main.Invoke(() =>
            {
                var app = filePath == null ? new App() : new App(filePath);
                // The app is attached to the platform before SendStart raises its start handlers.
                PhonePlatform.Attach(app);
                app.SendStart();
                // The first page is logged once here, and the handler below logs each later
                // MainPage replacement.
                Console.WriteLine("page: " + app.MainPage.GetType().Name);
                app.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(Application.MainPage))
                        Console.WriteLine("page: " + app.MainPage.GetType().Name);
                };
                return app;
            });
        }

        static void Main(string[] args)
        {
            // Cancelling the event keeps Ctrl+C from ending the process; setting Closed lets Main
            // finish normally instead.
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; Closed.Set(); };
            // Only the first argument is used, as the app's file path.
            Start(args.Length > 0 ? args[0] : null);
            // Blocks until CloseApp or Ctrl+C sets Closed.
            Closed.Wait();
        }
    }

    /// <summary>
    /// Both durations print the same line, because the console has no timed toast.
    /// </summary>
    public class Message : IMessage
    {
        public void ShortTime(string message) => Console.WriteLine("toast: " + message);
        public void LongTime(string message) => Console.WriteLine("toast: " + message);
    }

    public class CloseApp : ICloseApp
    {
        void ICloseApp.CloseApp()
        {
            Console.WriteLine("closed");
            // Releases Main's wait, so the process ends once the app asks to close.
            Head.Closed.Set();
        }
    }

    public class OrientationService : IOrientationService
    {
        /// <summary>
        /// Only stores the orientation in Xamarin.Forms' Device.Info.CurrentOrientation.
        /// </summary>
        public void Landscape() => Device.Info.CurrentOrientation = Xamarin.Forms.Internals.DeviceOrientation.Landscape;
        public void Portrait() => Device.Info.CurrentOrientation = Xamarin.Forms.Internals.DeviceOrientation.Portrait;
    }

    public class PhoneDeviceData : IDeviceData
    {
        /// <summary>
        /// DeviceMEMI reads the app's stored "DeviceID" property, so that key must already hold a
        /// non-null value, or the lookup or ToString throws.
        /// </summary>
        public DeviceData GetDeviceData() => new DeviceData
        {
            DeviceMEMI = Application.Current.Properties["DeviceID"].ToString(),
            Model = CrossDeviceInfo.Current.Model,
            Os = CrossDeviceInfo.Current.Version,
            Typ = CrossDeviceInfo.Current.Idiom.ToString()
        };
    }
}
