namespace BrilaLin.Utility
{
    public static class Constants
    {
        /// <summary>
        /// How many displays show the app; the platform sets it when it sees more than one.
        /// </summary>
        public static int NoofDisplayScreens = 1;
    }
}
