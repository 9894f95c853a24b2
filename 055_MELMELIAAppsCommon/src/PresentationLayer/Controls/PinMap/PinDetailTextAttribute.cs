using System;
using MELMELIA.Common;
using MELMELIA.Reflection;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Defines the text associated with a PinDetailsItem value.
    /// </summary>
    /// 
    /// <remarks>
    /// Typically this is the display text that will appear in the <see cref="PinDetailsTable"/>'s displayed 
    /// properties.
    /// </remarks>
    public sealed class PinDetailTextAttribute : Attribute
    {
        /// <summary>
        /// Shown as the row label in PinDetailsTable, with a colon appended.
        /// </summary>
        public string LabelText { get; }

        public string ToolTipText { get; }

        /// <summary>
        /// The tooltip text is optional; when it is null, the row has no tooltip text.
        /// </summary>
        public PinDetailTextAttribute(string labelText, string toolTipText = null)
        {
            LabelText = labelText;
            ToolTipText = toolTipText;
        }
    }

    /// <summary>
    /// Methods for extracting extra text associated with enums with [<see cref="PinDetailTextAttribute"/>].
    /// </summary>
    public static class PinDetailTextEnumExtensions
    {
        /// <summary>
        /// Returns null when the enum value has no PinDetailTextAttribute, so callers can fall back
        /// to the value's name.
        /// </summary>
        public static string GetPinDetailTextLabel(this Enum enumValue)
            => enumValue.GetAttribute<PinDetailTextAttribute>()?.LabelText;
         

        public static string GetPinDetailTextToolTip(this Enum enumValue)
            => enumValue.GetAttribute<PinDetailTextAttribute>()?.ToolTipText;

    }
}
