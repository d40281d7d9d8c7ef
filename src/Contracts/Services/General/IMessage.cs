namespace BrilaLin.Contracts.Services.General
{
    /// <summary>
    /// A toast: a short message shown over the current page.
    /// </summary>
    public interface IMessage
    {
        void ShortTime(string message);
        void LongTime(string message);
    }
}
