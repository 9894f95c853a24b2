/*
 * Lists the layer types and maps ODB++ type names to them: Parse matches each exact,
 * case-sensitive name to its value and returns None for anything else, while ToOutputString takes
 * the name from each value's EnumString attribute.
 */
using MELMELIA.Common;

namespace MELMELIA.Odb
{
    public enum LayerType
    {
        /// <summary>
        /// Carries no name attribute and is what Parse returns for an unknown name.
        /// </summary>
        None,

        [EnumString("SIGNAL")]
        Signal,

        [EnumString("POWER_GROUND")]
        Power_Ground,

        [EnumString("DIELECTRIC")]
        Dielectric,

        [EnumString("MIXED")]
        Mixed,
        
        [EnumString("SOLDER_MASK")]
        SolderMask,

        [EnumString("SOLDER_PASTE")]
        SolderPaste,

        [EnumString("SILK_SCREEN")]
        SilkScreen,

        [EnumString("DRILL")]
        Drill,

        [EnumString("ROUT")]
        Rout,

        [EnumString("DOCUMENT")]
        Document,

        [EnumString("COMPONENT")]
        Component,

        [EnumString("MASK")]
        Mask,

        [EnumString("CONDUCTIVE_PASTE")]
        ConductivePaste,

        // The layout viewer (129) lists power-ground layers under this type.
        Power,
    }

    internal static class LayerTypeExtensions
    {
        /// <summary>
        /// No string here maps to Power, which also has no EnumString name.
        /// </summary>
        public static LayerType Parse(string value)
        {
            switch (value)
            {
                case "SIGNAL":
                    return LayerType.Signal;

                case "POWER_GROUND":
                    return LayerType.Power_Ground;

                case "DIELECTRIC":
                    return LayerType.Dielectric;

                case "MIXED":
                    return LayerType.Mixed;

                case "SOLDER_MASK":
                    return LayerType.SolderMask;

                case "SOLDER_PASTE":
                    return LayerType.SolderPaste;

                case "SILK_SCREEN":
                    return LayerType.SilkScreen;

                case "DRILL":
                    return LayerType.Drill;

                case "ROUT":
                    return LayerType.Rout;

                case "DOCUMENT":
                    return LayerType.Document;

                case "COMPONENT":
                    return LayerType.Component;

                case "MASK":
                    return LayerType.Mask;

                case "CONDUCTIVE_PASTE":
                    return LayerType.ConductivePaste;

                // Unknown, lower-case or null names all land here, for example "signal" gives None
                // while "SIGNAL" gives Signal.
                default:
                    return LayerType.None;
            }
        }

        public static string ToOutputString(this LayerType context)
        {
            return EnumStringAttribute.ToString(context);
        }

    }
}
