using MELMELIA.Common;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Sub-type of the layer, more narrowly defining LayerType
    /// </summary>
    public enum LayerSubType
    {
        /// <summary>
        /// Returned by Parse for any unknown sub-type text.
        /// </summary>
        None,
        
        // Possible values for LayerType.Rout
        [EnumString("BACKDRILL")] BackDrill,
        [EnumString("DUAL_DIAMETER")] DualDiameter,
        [EnumString("PUNCH")] Punch,

        // Possible values for LayerType.Mixed
        [EnumString("AREA")] Area,
        [EnumString("DRAWING")] Drawing,
        
        // Possible values for LayerType.Component
        [EnumString("EMBEDDED_C")] EmbeddedCapacitors,
        [EnumString("EMBEDDED_R")] EmbeddedResistors,
        
        // Possible values for LayerType.Document
        [EnumString("BEND_AREA")] BendArea,
        [EnumString("PSA")] PressureSensitiveAdhesive,
        [EnumString("STIFFENER")] Stiffener,

        // Possible values for LayerType.Dielectric and LayerType.Signal
        [EnumString("COVERLAY")] Coverlay,
        [EnumString("COVERCOAT")] Covercoat,
        [EnumString("MIXED_FLEX")] MixedFlex,
        [EnumString("PG_FLEX")] PowerGroundFlex,
        [EnumString("SIGNAL_FLEX")] SignalFlex,

        // Possible values for LayerType.Mask
        [EnumString("CARBON_MASK")] CarbonMask,
        [EnumString("SILVER_MASK")] SilverMask,

        // Possible values for LayerType.SolderMask
        [EnumString("IMMERSION_MASK")] ImmersionMask,
        [EnumString("OSP_MASK")] OspMask,
        [EnumString("PLATING_MASK")] PlatingMask,
    }

    /// <summary>
    /// Helpful extension methods
    /// </summary>
    internal static class LayerSubTypeExtensions
    {
        /// <summary>
        /// Matching is exact and case-sensitive. Unknown, empty or differently cased text maps to
        /// None rather than failing.
        /// </summary>
        public static LayerSubType Parse(string value)
        {
            switch (value)
            {
                // Possible values for LayerType.Rout
                case "PUNCH": return LayerSubType.Punch;
                case "BACKDRILL": return LayerSubType.BackDrill;
                case "DUAL_DIAMETER": return LayerSubType.DualDiameter;

                // Possible values for LayerType.Component
                case "EMBEDDED_C": return LayerSubType.EmbeddedCapacitors;
                case "EMBEDDED_R": return LayerSubType.EmbeddedResistors;

                // Possible values for LayerType.Document
                case "STIFFENER": return LayerSubType.Stiffener;
                case "BEND_AREA": return LayerSubType.BendArea;
                case "PSA": return LayerSubType.PressureSensitiveAdhesive;

                // Possible values for LayerType.SolderMask
                case "PLATING_MASK": return LayerSubType.PlatingMask;
                case "IMMERSION_MASK": return LayerSubType.ImmersionMask;
                case "OSP_MASK": return LayerSubType.OspMask;

                // Possible values for LayerType.Dielectric and LayerType.Signal
                case "COVERLAY": return LayerSubType.Coverlay;
                case "COVERCOAT": return LayerSubType.Covercoat;

                // Possible values for LayerType.Mixed
                case "AREA": return LayerSubType.Area;
                case "DRAWING": return LayerSubType.Drawing;

                // Possible values for LayerType.Signal
                case "SIGNAL_FLEX": return LayerSubType.SignalFlex;
                
                // Possible values for LayerType.Power_Ground
                case "PG_FLEX": return LayerSubType.PowerGroundFlex;
                
                // Possible values for LayerType.Mixed
                case "MIXED_FLEX": return LayerSubType.MixedFlex;

                // Possible values for LayerType.Mask
                case "SILVER_MASK": return LayerSubType.SilverMask;
                case "CARBON_MASK": return LayerSubType.CarbonMask;

                default:
                    return LayerSubType.None;
            }
        }

        /// <summary>
        /// For None, the result depends on EnumStringAttribute, since None has no EnumString.
        /// </summary>
        public static string ToOutputString(this LayerSubType context)
        {
            return EnumStringAttribute.ToString(context);
        }
    }
}
