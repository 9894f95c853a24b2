/*
 * Holds the application-wide rendering constants: colors, line and fill styles, pens and brushes,
 * font and arrow settings, and unit conversions. It also holds one shared instance of each item
 * type's default-style provider. Static readonly fields and static property initializers run in
 * textual order. So entries that read others depend on sitting below what they read:
 * DefaultLineStyle, DefaultFontStyle, and the providers, whose own initializers read
 * DefaultGeometryColor. Const values are exempt because they are fixed at compile time.
 */
using System.Windows.Media;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Point = System.Windows.Point;
using PointF = System.Drawing.PointF;
using Rect = System.Windows.Rect;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    /// <summary>
    /// Defines rendering default values and style settings.
    /// </summary>
    public static class RenderingDefaults
    {
        public static readonly Color DefaultBrushHatchBackColor = Colors.White;
        public static readonly Color DefaultFontColor = Colors.Black;
        public static readonly Color DefaultGeometryColor = Color.FromRgb(112, 48, 160);

        /// <summary>
        /// Thickness comes from SelectedLineWidth, a const, so its place further down does not
        /// matter. The same holds for TransparentLinePen and PageBorderLineStyle.
        /// </summary>
        public static readonly LineStyle DefaultLineStyle = new LineStyle {Color = DefaultGeometryColor, Thickness = SelectedLineWidth};

        public static readonly FillStyle DefaultFillStyle = new FillStyle()
        {
            Color = Color.FromRgb(146, 205, 220)
        };

        public static readonly FillStyle TransparentFill = new FillStyle() { Color = Colors.Transparent };

        public static readonly Color DefaultObjectSelectedFillColor = Colors.LawnGreen;

        public static readonly Pen TransparentLinePen = new Pen(new SolidColorBrush { Color = Colors.Transparent }, SelectedLineWidth);

        public static readonly Brush TransparentBrush = new SolidColorBrush { Color = Colors.Transparent };

        /// <summary>
        /// The grid spacing is 100 mils, converted to points by MeasurementUnitsHelper.
        /// </summary>
        public static readonly double DefaultGridSize = Helpers.MeasurementUnitsHelper.MilsToPoints(100);

        public static readonly LineStyle PageBorderLineStyle = new LineStyle {Color = Colors.Black, Thickness = BorderThickness};

        /// <summary>
        /// The selection span is fully transparent, and its line has zero thickness. This matches
        /// DefaultLineSelectionSpan, which is also 0.
        /// </summary>
        public static readonly FillStyle SelectionSpanFillStyle = new FillStyle { Color = Colors.Transparent };
        public static readonly LineStyle SelectionSpanLineStyle = new LineStyle {Color = Colors.Transparent, Thickness = 0};

        // Fonts.
        public static readonly FontStyle DefaultFontStyle = new FontStyle
        {
            FamilyName = DefaultFontFamily,
            Size = DefaultFontSize,
            Color = DefaultFontColor
        };

        public static readonly FillStyle DefaultConnectionPointFillStyle = new FillStyle {Color = Colors.Blue };
        /// <summary>
        /// Alpha 50 of 255 gives a faint red tint, about 20 percent opacity.
        /// DefaultValidPositionFillStyle is the green counterpart.
        /// </summary>
        public static readonly FillStyle DefaultInvalidPositionFillStyle = new FillStyle { Color = Color.FromArgb(50, 255, 0, 0) };
        public static readonly LineStyle DefaultInvalidPositionLineStyle = new LineStyle { Color = Colors.Transparent };

        public static readonly FillStyle DefaultValidPositionFillStyle = new FillStyle { Color = Color.FromArgb(50, 00, 255, 0) };
        public static readonly LineStyle DefaultValidPositionLineStyle = new LineStyle { Color = Colors.Transparent };

        /// <summary>
        /// Alpha 1 of 255 is almost invisible, but unlike Colors.Transparent it is not fully
        /// transparent.
        /// </summary>
        public static readonly LineStyle DefaultTransparentLineStyle = new LineStyle { Color = Color.FromArgb(1, 255, 255, 255), Thickness = 0 };
        public static readonly FillStyle DefaultTransparentFillStyle = new FillStyle { Color = Color.FromArgb(1, 255, 255, 255) };

        /// <summary>
        /// Device-independent pixels per millimetre: 96 per inch divided by 25.4 millimetres per
        /// inch, about 3.78.
        /// </summary>
        public const double MmToPx = 96 / 25.4d;

        public const double BorderThickness = 0.6;

        public const double DefaultArrowFullLength = 30;
        public const double DefaultArrowLength = 12;
        public const double DefaultArrowWidth = 5;

        /// <summary>
        /// This arrow style uses its own numbers rather than the DefaultArrow constants above; for
        /// example, its FullLength is 24, not 30.
        /// </summary>
        public static readonly ArrowStyle DefaultArrowStyle = new ArrowStyle
        {
            FullLength = 24,
            Length = 12.47244094488189d,
            Width = 4.1574803149606305d,
            HeadStyle = ArrowHeadStyle.FilledArrow
        };

        public const FillPattern DefaultBrushFillPattern = FillPattern.Solid;

        public const double DefaultBrushHatchLineThickness = 0.3779527559055118;
        public const double DefaultBrushHatchRotation = 0;
        public const double DefaultBrushHatchSpacing = 5;

        /// <summary>
        /// Both font sizes are 14, and DefaultFontStyle reads DefaultFontSize, not
        /// DefaultDocumentFontSize.
        /// </summary>
        public const double DefaultDocumentFontSize = 14; // In logical pixels.
        public const string DefaultFontFamily = "Times New Roman";
        public const double DefaultFontSize = 14; // In logical pixels.

        public const double DefaultLineSelectionSpan = 0;

        public const string DefaultZoneFontFamily = "Century Gothic";

        public const double PenLineJoinMilterLimit = 10.0;

        public const double SelectedLineWidth = 1.1338582677165354;

        /// <summary>
        /// The providers below are single shared instances created during static initialization.
        /// ModuleDefaults and FunctionalBlockDefaults are also MEF exports. Any instance a
        /// composition container creates for them is a separate object from these.
        /// </summary>
        public static LineStyleDefaults LineStyle { get; } = new LineStyleDefaults();

        public static ModuleDefaults Module { get; } = new ModuleDefaults();

        public static ModuleEntryDefaults ModuleEntry { get; } = new ModuleEntryDefaults();

        public static ConnectionDefaults Connection { get; } = new ConnectionDefaults();

        public static FunctionalBlockDefaults FunctionalBlock { get; } = new FunctionalBlockDefaults();

        public static LinkedPropertyDefaults LinkedProperty { get; } = new LinkedPropertyDefaults();

        public static CircleDefaults Circle { get; } = new CircleDefaults();

        public static RectangleDefaults Rectangle { get; } = new RectangleDefaults();

        public static ArcDefaults Arc { get; } = new ArcDefaults();

        public static RegionDefaults Region { get; } = new RegionDefaults();

        public static LineDefaults Line { get; } = new LineDefaults();

        public static PictureDefaults Picture { get; } = new PictureDefaults();

        public static TextDefaults Text { get; } = new TextDefaults();

        public static NoteDefaults Note { get; } = new NoteDefaults();

        public static PowerPortDefaults PowerPort { get; } = new PowerPortDefaults();
    }
}
