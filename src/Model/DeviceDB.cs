/*
 * A record that holds a device GUID as a string.
 */
namespace BrilaLin.Model
{
    public class DeviceDB
    {
        public string DeviceGUID { get; set; }
    }
}
