/*
 * Supplies the default look of module entries: fixed sizes, a font, line and fill styles, inactive
 * variants and a designator color, plus a nested set of styles for an entry's open end. The class
 * is exported as an IDefaultStyleProvider. A caller first asks CanApply with an item type. For
 * ModuleEntry it then calls Apply, which copies the system flag, entry type, line style and fill
 * color from the document's DocumentDefault onto the item. OpenEndDefaults groups the normal and
 * accepting styles, the sizes and a margin for the open end.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using DrawingDocumentItemType = Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.DrawingDocumentItemType;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles
{
    /// <summary>
    /// Exported through MEF under the IDefaultStyleProvider contract, so it is found by that
    /// contract rather than built by name; CanApply decides which items it handles.
    /// </summary>
    [Export( typeof ( IDefaultStyleProvider ) )]
    public class ModuleEntryDefaults : IDefaultStyleProvider
    {
        /// <summary>
        /// The horizontal and vertical sizes are the same box with width and height swapped: 20 by
        /// 16 against 16 by 20.
        /// </summary>
        public Size HorizontalSize { get; } = new Size( 20, 16 );
        public Size VerticalSize { get; } = new Size( 16, 20 );

        public FontStyle FontStyle { get; } = new FontStyle
                                                  {
                                                      FamilyName = "Times New Roman",
                                                      Size = 14,
                                                      Color = Color.FromRgb( 128, 0, 0 )
                                                  };

        public LineStyle LineStyle { get; } = new LineStyle
                                                  {
                                                      Color = RenderingDefaults.DefaultGeometryColor,
                                                      ThicknessPresetId = 0,
                                                      DashPatternPresetId = 0
                                                  };

        /// <summary>
        /// The inactive variant keeps the same preset ids as LineStyle and changes only the color,
        /// to dark gray.
        /// </summary>
        public LineStyle InactiveStyle { get; } = new LineStyle
                                                       {
                                                            Color = Colors.DarkGray,
                                                            ThicknessPresetId = 0,
                                                            DashPatternPresetId = 0
                                                       };

        public FillStyle FillStyle { get; } = new FillStyle
                                                   {
                                                       Color = RenderingDefaults.DefaultGeometryColor
                                                   };

        public FillStyle InactiveFillStyle { get; } = new FillStyle
                                                   {
                                                       Color = Colors.DarkGray
                                                   };

        public Color DesignatorColor { get; } = Color.FromRgb( 128, 0, 0 );

        /// <summary>
        /// OpenEnd is built once per instance here, so every read of the property returns the same
        /// OpenEndDefaults object.
        /// </summary>
        public ModuleEntryDefaults()
        {
            OpenEnd = new OpenEndDefaults();
        }

        public OpenEndDefaults OpenEnd { get; }

        public bool CanApply( DrawingDocumentItemType type )
        {
            return type == DrawingDocumentItemType.ModuleEntry;
        }

        /// <summary>
        /// Callers must check CanApply first, because the cast throws InvalidCastException for any
        /// item that is not a ModuleEntryDocumentItem. The values come from the document's
        /// defaults, not from the properties of this class.
        /// </summary>
        public void Apply( DrawingDocumentItem item, DocumentDefault defaults )
        {
            var entry = ((ModuleEntryDocumentItem)item);
            entry.IsSystem = defaults.ModuleEntry.IsSystem;
            entry.EntryType = defaults.ModuleEntry.EntryType;
            entry.LineStyle = defaults.ModuleEntry.LineStyle;
            // The document default holds only a color for the fill, so a new FillStyle is wrapped
            // around it on each call rather than shared between items.
            entry.FillStyle = new FillStyle
                              {
                                  Color = defaults.ModuleEntry.FillStyle
                              };
        }
    }

    /// <summary>
    /// Styles for an entry's open end. There is a normal set and an accepting set; the accepting
    /// set uses lime and a larger size, 12 by 12 against 10 by 10.
    /// </summary>
    public class OpenEndDefaults
    {
        /// <summary>
        /// One color feeds both the fill and the outline of the normal state, so changing it here
        /// changes both.
        /// </summary>
        private static readonly Color FillColor = Color.FromRgb( 227, 108, 9 );

        public FillStyle FillStyle { get; } = new FillStyle
                                            {
                                                Color = FillColor
                                            };

        public LineStyle LineStyle { get; } = new LineStyle
                                                  {
                                                      Color = FillColor,
                                                      Thickness = 1.1338582677165354
                                                  };

        public FillStyle AcceptingFillStyle { get; } = new FillStyle
                                               {
                                                   Color = Colors.Lime
                                               };

        public LineStyle AcceptingLineStyle { get; } = new LineStyle
                                                  {
                                                      Color = Colors.Lime,
                                                      Thickness = 1.1338582677165354
                                                  };

        public Size Size { get; } = new Size { Width = 10, Height = 10 };

        public Size AcceptingSize { get; } = new Size { Width = 12, Height = 12 };

        public double Marging { get; } = 3.7;
    }
}
