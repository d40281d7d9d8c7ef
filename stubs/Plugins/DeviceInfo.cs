// Stand-in for the Plugin.DeviceInfo package (not its code), written from the app's calls in
// src/Views/LoginPage.xaml.cs: this machine described as the phone.
using System;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo.Abstractions
{
    public enum Idiom { Phone, Tablet, Desktop, TV, Watch, Car, Unknown }

    public interface IDeviceInfo
    {
        string Model { get; }
        string Version { get; }
        Idiom Idiom { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();
    }

    public class DeviceInfoImplementation : IDeviceInfo
    {
        public string Model { get; set; } = Environment.MachineName;
        public string Version { get; set; } = Environment.OSVersion.VersionString;
        public Idiom Idiom => Idiom.Phone;
    }
}
