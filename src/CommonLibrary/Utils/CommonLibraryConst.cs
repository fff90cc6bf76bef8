namespace CommonLibrary.Utils
{
    /// <summary>
    /// Switches shared by the CommonLibrary helpers.
    /// </summary>
    public class CommonLibraryConst
    {
        /// <summary>
        /// Turns LogUtils output on. The start scene sets it to false for release.
        /// </summary>
        public static bool isDebug = true;
    }
}
