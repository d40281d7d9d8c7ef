/*
 * Error report body for the AppLog endpoints, also used to send push tokens.
 */
namespace BrilaLin.Model
{
    public class AppError
    {
        public int StudentID { get; set; }
        public string PageName { get; set; }
        public string Exception { get; set; }
    }
}
