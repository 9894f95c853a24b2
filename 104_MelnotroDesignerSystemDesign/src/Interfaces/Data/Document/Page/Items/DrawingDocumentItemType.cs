/*
 * Enumerates the document item types, each tagged with a Description attribute. The members have
 * no explicit values, so their numbers follow declaration order, and inserting a member anywhere
 * but the end shifts every later value.
 */
using System.ComponentModel;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items
{
    /// <summary>
    /// Represents the type of document item.
    /// </summary>
    public enum DrawingDocumentItemType
    {
        [Description("Line")]
        Line,

        [Description("Callout")]
        Callout,

        [Description("Note")]
        Note,

        [Description("Rectangle")]
        Rectangle,

        [Description("Circle")]
        Circle,

        [Description("Text")]
        Text,

        /// <summary>
        /// The description reads "Graphic" even though the member is named Picture.
        /// </summary>
        [Description("Graphic")]
        Picture,

        [Description("Module")]
        Module,

        [Description("Module Entry")]
        ModuleEntry,

        [Description("Connection")]
        Connection,

        /// <summary>
        /// Described as "Connection Entry" while the member is named ConnectionPoint.
        /// </summary>
        [Description("Connection Entry")]
        ConnectionPoint,

        [Description("Power Port")]
        PowerPort,

        [Description("Linked Property")]
        LinkedProperty,

        [Description("Functional Block")]
        FunctionalBlock,

        [Description("ItemsGroup")]
        ItemsGroup,

        [Description("ConnectionGroup")]
        ConnectionGroup,

        [Description("Arc")]
        Arc,

        [Description("Arc In 3 Points")]
        Arc3, // 3 Points arc

        [Description("Region")]
        Region,
    }
}
