/*
 * Reports network connectivity through the Connectivity plugin, read fresh on each access.
 */
using Plugin.Connectivity;

namespace BrilaLin.Services.General
{
    public class ConnectionService
    {
        public bool IsConnected => CrossConnectivity.Current.IsConnected;
    }
}
