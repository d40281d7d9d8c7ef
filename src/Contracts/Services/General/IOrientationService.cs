/*
 * Lets shared code switch the display between landscape and portrait.
 */
namespace BrilaLin.Contracts.Services.General
{
    public interface IOrientationService
    {
        void Landscape();
        void Portrait();
    }
}
