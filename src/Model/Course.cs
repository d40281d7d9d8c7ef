/*
 * A course as the backend returns it, with titles, category, level, image, instructor contacts and
 * WhatsApp settings.
 */
namespace BrilaLin.Model
{
    public class Course
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string TitleAr { get; set; }
        public int CategoryID { get; set; }
        public string Code { get; set; }
        public string Level { get; set; }
        public string Description { get; set; }
        public string ImageURL { get; set; }
        public string InstructorName { get; set; }
        public string InstructorMobile { get; set; }
        public string InstructorEmail { get; set; }
        public bool ShowWhatsapp { get; set; }
        public string WhatsappAddress { get; set; }
        /// <summary>
        /// The name must match the JSON field it is read from, so renaming it would leave it
        /// unfilled.
        /// </summary>
        public int NoofVedios { get; set; }
    }
}
