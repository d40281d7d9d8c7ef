/*
 * A course category with its Arabic title, image and course count.
 */
namespace BrilaLin.Model
{
    public class CourseCategory
    {
        public int ID { get; set; }
        public string TitleAr { get; set; }
        public string ImageURL { get; set; }
        public int Noofcourses { get; set; }
    }
}
