/*
 * Wraps a single phone-number string in a JSON object.
 */
namespace BrilaLin.Model
{
    public class StudentPhoneModel
    {
        public string StudentPhone { get; set; }
    }
}
