/*
 * The first four fields describe the phone, as PhoneDeviceData fills them; the last three are
 * status flags and an error message.
 */
namespace BrilaLin.Model
{
    public class DeviceData
    {
        public string DeviceMEMI { get; set; }
        public string Model { get; set; }
        public string Os { get; set; }
        public string Typ { get; set; }
        public bool Valid { get; set; }
        public string ValidationError { get; set; }
        public bool IsBlackList { get; set; }
    }
}
