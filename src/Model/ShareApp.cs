/*
 * Declares no properties, so any JSON read into it keeps nothing.
 */
namespace BrilaLin.Model
{
    public class ShareApp
    {
    }
}
