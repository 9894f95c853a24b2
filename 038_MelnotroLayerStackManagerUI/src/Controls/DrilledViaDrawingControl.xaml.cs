/*
 * Holds the sizes, brushes and an image for a drilled via drawing as WPF dependency properties, so
 * each can be set in XAML, styled or bound instead of kept in a plain field. The class only stores
 * values: it computes nothing, keeps no other state and ties no property to another, so the order
 * of assignment does not matter. Every property is registered without metadata, so an unset double
 * reads as 0.0, an unset brush or image reads as null, and no change callback, coercion or
 * validation runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.Controls
{
    /// <summary>
    /// Deriving from DependencyObject is what lets these properties take bound and styled values;
    /// like any DependencyObject, its values must be read and written on the thread that created
    /// it.
    /// </summary>
    public class DrilledViaDrawingParams : DependencyObject
    {
        /// <summary>
        /// Each Register call keys the property by its name and this owner type, and registering
        /// the same name twice for the same owner throws, so a new property needs a name not yet
        /// used here. The string must match the wrapper property's name for XAML and bindings to
        /// resolve it.
        /// </summary>
        public static readonly DependencyProperty HoleDiaProperty = DependencyProperty.Register("HoleDia", typeof(double), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty ViaDiaProperty = DependencyProperty.Register("ViaDia", typeof(double), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty BackDrillDiaProperty = DependencyProperty.Register("BackDrillDia", typeof(double), typeof(DrilledViaDrawingParams));
        /// <summary>
        /// No range is enforced on the doubles: a negative or NaN thickness, diameter, height or
        /// spacing is stored as given, so any limits must be kept by whoever sets or reads them.
        /// </summary>
        public static readonly DependencyProperty BackDrillOutlineThicknessProperty = DependencyProperty.Register("BackDrillOutlineThickness", typeof(double), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty BackDrillStubHeightProperty = DependencyProperty.Register("BackDrillStubHeight", typeof(double), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty PlatingThicknessProperty = DependencyProperty.Register("PlatingThickness", typeof(double), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty PlatingOutlineThicknessProperty = DependencyProperty.Register("PlatingOutlineThickness", typeof(double), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty OverlapSpacingProperty = DependencyProperty.Register("OverlapSpacing", typeof(double), typeof(DrilledViaDrawingParams));
        /// <summary>
        /// Brush properties default to null, so reading one before it is set yields null rather
        /// than a fallback brush.
        /// </summary>
        public static readonly DependencyProperty PlatingBrushProperty = DependencyProperty.Register("PlatingBrush", typeof(Brush), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty PlatingOutlineBrushProperty = DependencyProperty.Register("PlatingOutlineBrush", typeof(Brush), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty HoleBrushProperty = DependencyProperty.Register("HoleBrush", typeof(Brush), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty DrillBiteOutlineBrushProperty = DependencyProperty.Register("DrillBiteOutlineBrush", typeof(Brush), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty DrillBiteBrushProperty = DependencyProperty.Register("DrillBiteBrush", typeof(Brush), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty DrillBiteConeBrushProperty = DependencyProperty.Register("DrillBiteConeBrush", typeof(Brush), typeof(DrilledViaDrawingParams));
        public static readonly DependencyProperty CorruptedOutlineBrushProperty = DependencyProperty.Register("CorruptedOutlineBrush", typeof(Brush), typeof(DrilledViaDrawingParams));
        /// <summary>
        /// The icon is typed as DrawingImage, so SetValue rejects any other ImageSource with an
        /// exception instead of storing it.
        /// </summary>
        public static readonly DependencyProperty CorruptedViaIconProperty = DependencyProperty.Register("CorruptedViaIcon", typeof(DrawingImage), typeof(DrilledViaDrawingParams));

        /// <summary>
        /// The CLR wrappers only forward to GetValue and SetValue; bindings and styles write
        /// through the dependency property directly and bypass these setters, so logic added to a
        /// setter would not run for bound values.
        /// </summary>
        public double HoleDia
        {
            // The cast to double cannot fail on an unset property, because a double registered
            // without metadata defaults to 0.0, not null.
            get { return (double)GetValue(HoleDiaProperty); }
            set { SetValue(HoleDiaProperty, value); }
        }
        public double ViaDia
        {
            get { return (double)GetValue(ViaDiaProperty); }
            set { SetValue(ViaDiaProperty, value); }
        }
        public double BackDrillDia
        {
            get { return (double)GetValue(BackDrillDiaProperty); }
            set { SetValue(BackDrillDiaProperty, value); }
        }
        public double BackDrillOutlineThickness
        {
            get { return (double)GetValue(BackDrillOutlineThicknessProperty); }
            set { SetValue(BackDrillOutlineThicknessProperty, value); }
        }
        public double BackDrillStubHeight
        {
            get { return (double)GetValue(BackDrillStubHeightProperty); }
            set { SetValue(BackDrillStubHeightProperty, value); }
        }
        public double PlatingThickness
        {
            get { return (double)GetValue(PlatingThicknessProperty); }
            set { SetValue(PlatingThicknessProperty, value); }
        }
        public double PlatingOutlineThickness
        {
            get { return (double)GetValue(PlatingOutlineThicknessProperty); }
            set { SetValue(PlatingOutlineThicknessProperty, value); }
        }
        public double OverlapSpacing
        {
            get { return (double)GetValue(OverlapSpacingProperty); }
            set { SetValue(OverlapSpacingProperty, value); }
        }
        public Brush PlatingBrush
        {
            get { return (Brush)GetValue(PlatingBrushProperty); }
            set { SetValue(PlatingBrushProperty, value); }
        }
        public Brush PlatingOutlineBrush
        {
            get { return (Brush)GetValue(PlatingOutlineBrushProperty); }
            set { SetValue(PlatingOutlineBrushProperty, value); }
        }
        public Brush HoleBrush
        {
            get { return (Brush)GetValue(HoleBrushProperty); }
            set { SetValue(HoleBrushProperty, value); }
        }
        public Brush DrillBiteOutlineBrush
        {
            get { return (Brush)GetValue(DrillBiteOutlineBrushProperty); }
            set { SetValue(DrillBiteOutlineBrushProperty, value); }
        }
        public Brush DrillBiteBrush
        {
            get { return (Brush)GetValue(DrillBiteBrushProperty); }
            set { SetValue(DrillBiteBrushProperty, value); }
        }
        public Brush DrillBiteConeBrush
        {
            get { return (Brush)GetValue(DrillBiteConeBrushProperty); }
            set { SetValue(DrillBiteConeBrushProperty, value); }
        }
        public Brush CorruptedOutlineBrush
        {
            get { return (Brush)GetValue(CorruptedOutlineBrushProperty); }
            set { SetValue(CorruptedOutlineBrushProperty, value); }
        }
        public DrawingImage CorruptedViaIcon
        {
            get { return (DrawingImage)GetValue(CorruptedViaIconProperty); }
            set { SetValue(CorruptedViaIconProperty, value); }
        }
    }
}
