/*
 * A course document: its title, upload date as text, and link.
 */
namespace BrilaLin.Model
{
    public class Document
    {
        public string Title { get; set; }
        public string UploadDateStr { get; set; }
        public string LinkURL { get; set; }
    }
}
