/*
 * Lets shared code ask the platform head to close the app.
 */
namespace BrilaLin.Contracts.Services.General
{
    public interface ICloseApp
    {
        void CloseApp();
    }
}
