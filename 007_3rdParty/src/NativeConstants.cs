/*
 * Holds Win32 mouse-activation message and reply codes that ToolStripEx compares and swaps.
 */
namespace _3rdParty
{
    internal sealed class NativeConstants
    {
        /// <summary>
        /// Private constructor prevents instances.
        /// </summary>
        private NativeConstants() { }

        #region WM Constants

        internal const uint WM_MOUSEACTIVATE = 33U;

        #endregion
        
        #region MA Constants

        internal const uint MA_ACTIVATE = 1U;
        internal const uint MA_ACTIVATEANDEAT = 2U;
        internal const uint MA_NOACTIVATE = 3U;
        internal const uint MA_NOACTIVATEANDEAT = 4U;

        #endregion
    }

}
