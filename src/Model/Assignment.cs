/*
 * A practice assignment: its subject, titles, short description and number of questions.
 */
namespace BrilaLin.Model
{
    public class Assignment
    {
        public int ID { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
        public string ShortDescription { get; set; }
        public int NoofQuestions { get; set; }
    }
}
