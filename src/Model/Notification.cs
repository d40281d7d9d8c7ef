/*
 * A notification's text, its date as text, and a link.
 */
namespace BrilaLin.Model
{
    public class Notification
    {
        public string Details { get; set; }
        public string Datestring { get; set; }
        public string URL { get; set; }
    }
}
