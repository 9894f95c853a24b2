namespace Melnotro.Designer.SystemDesign.UI.ViewModels.PrimitiveDefaults
{
    /// <summary>
    /// Masks for Groups and Properties names in PrimitiveDefaultsViewModel
    /// </summary>
    public static class PrimitiveDefaultsResources
    {
        /// <summary>
        /// Masks for Groups in PrimitiveDefaultsViewModel
        /// </summary>
        public static readonly PrimitiveDefaultsGroupsNames Groups = new PrimitiveDefaultsGroupsNames();

        /// <summary>
        /// Masks for Properties in PrimitiveDefaultsViewModel
        /// </summary>
        public static readonly PrimitiveDefaultsPropertiesNames Properties = new PrimitiveDefaultsPropertiesNames();
    }

    /// <summary>
    /// Class containing names for all possible primitive default properties' groups
    /// </summary>
    public class PrimitiveDefaultsGroupsNames
    {
        /// <summary>
        /// Group for proprieties which displays designator
        /// </summary>
        public readonly string Designator = "Designator";
        /// <summary>
        /// Def name: VisibleGroup
        /// Gets the name for visualization group
        /// </summary>
        public readonly string Visualization = "Visualization";

    }

    /// <summary>
    /// Class containing names for all possible primitive default properties
    /// </summary>
    public class PrimitiveDefaultsPropertiesNames
    {
        /// <summary>
        /// Def Name: Border 
        /// Gets the name for the "Border" property
        /// </summary>
        public readonly string Border = "Border";
        /// <summary>
        /// Def name: Fill
        /// Gets the name for the "Fill" property
        /// </summary>
        public readonly string Fill = "Fill";
        /// <summary>
        /// Def name: Font
        /// Gets the name for the "Font" property
        /// </summary>
        public readonly string Font = "Font";
        /// <summary>
        /// Def name: Line Style
        /// Gets the name for the "Line Style" property
        /// </summary>
        public readonly string LineStyle = "Line Style";
        /// <summary>
        /// Def name: Pattern
        /// Gets the name for the "Pattern" property
        /// </summary>
        public readonly string Pattern = "Pattern";
    }
}
