namespace Melnotro.Edp.UI.Controls
{
    /// <summary>
    /// Specifies the fill style of pin nodes in the component pin graphic
    /// </summary>
    public enum PinSelectionFillStyle
    {
        /// <summary>
        /// Use fill style from sch editor settings (Tools/Preferences/Schematic/Graphical Editing)
        /// </summary>
        Default,

        /// <summary>
        /// Force solid fill style for pins
        /// </summary>
        Solid
    }
}
