// Stand-in for the Plugin.Connectivity package (not its code), written from the app's
// CrossConnectivity.Current.IsConnected check: connected while any interface of this machine is up.
using System.Linq;
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation : IConnectivity
    {
        // Loopback counts: the app's API stand-in runs on this machine, and on Linux its status is often Unknown.
        public bool IsConnected
        {
            get
            {
                try
                {
                    return NetworkInterface.GetAllNetworkInterfaces().Any(n =>
                        n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);
                }
                catch (NetworkInformationException) { return false; }
            }
        }
    }
}
