/*
 * An online lecture with title, details, link, and date and time fields, all held as text.
 */
namespace BrilaLin.Model
{
    public class OnlineLecture
    {
        public string Title { get; set; }
        public string Details { get; set; }
        public string URL { get; set; }
        public string Datestring { get; set; }
        public string LDatestring { get; set; }
        public string LTimestring { get; set; }
    }
}
