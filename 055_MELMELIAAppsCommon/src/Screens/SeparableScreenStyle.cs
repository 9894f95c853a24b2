using MELMELIA.Test.Ui;

namespace MELMELIA.AppsCommon.Screens
{
    /// <summary>
    /// Screen style that determines how a screen is presented.
    /// </summary>
    [UiScriptType("SeparableScreenStyle")]
    public enum SeparableScreenStyle
    {
        /// <summary>
        /// Not visible
        /// </summary>
        NotVisible = 0,
        /// <summary>
        /// Screen docked to main window
        /// </summary>
        Docked,

        /// <summary>
        /// Screen separated from main window
        /// </summary>
        Separated
    }
}
