/*
 * Plain data holder for one banner, with separate home-screen image, activity name and link beside
 * the general ones, plus colour, display date, title and message, all strings.
 */
namespace Norlerix.Models
{
    public class BannerModel
    {
        public int No { get; set; }

        public string BN_NO { get; set; }

        public string HomeImage { get; set; }

        public string HomeActivityName { get; set; }

        public string HomeUrl { get; set; }
        public string Image { get; set; }

        public string ActivityName { get; set; }

        public string Url { get; set; }

        public string BackgroundColor { get; set; }

        public string DisplayDate { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }
    }
}
