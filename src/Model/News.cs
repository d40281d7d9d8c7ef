/*
 * A news item; the about and privacy texts are also fetched in this shape.
 */
namespace BrilaLin.Model
{
    public class News
    {
        public int Id { get; set; }
        public string TitleAr { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
        public string ImageURL { get; set; }
    }
}
