/*
 * A course video: its order number, Arabic title, two URLs, type, description, course, and free
 * and YouTube flags.
 */
namespace BrilaLin.Model
{
    public class Video
    {
        public int ID { get; set; }
        public int No { get; set; }
        public string TitleAr { get; set; }
        public string URL { get; set; }
        public string URL2 { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public int CourseID { get; set; }
        public bool IsFree { get; set; }
        public bool IsYoutube { get; set; }
        /// <summary>
        /// Length in seconds, as text.
        /// </summary>
        public string Duration { get; set; }
    }
}
