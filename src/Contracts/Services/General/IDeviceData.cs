using BrilaLin.Model;

namespace BrilaLin.Contracts.Services.General
{
    /// <summary>
    /// The phone's own data; DeviceMEMI is the app's device ID.
    /// </summary>
    public interface IDeviceData
    {
        DeviceData GetDeviceData();
    }
}
