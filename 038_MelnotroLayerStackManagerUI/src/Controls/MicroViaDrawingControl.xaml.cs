/*
 * Holds the sizes, brushes and icon for a micro via drawing as WPF dependency properties, with two
 * subclasses that each add one property: a brush for the skip kind and a pitch for the staggered
 * kind. A subclass instance carries every base property plus its own, so a value set on a shared
 * property works the same on all three classes. Nothing is computed, validated or linked between
 * properties; unset doubles read as 0.0, and unset brushes and the icon read as null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.Controls
{
    /// <summary>
    /// The class is not sealed and has an implicit public parameterless constructor, so it and both
    /// subclasses can be created in XAML. HoleStartDia and HoleEndDia are independent values; no
    /// rule makes either one the larger.
    /// </summary>
    public class MicroViaDrawingParams : DependencyObject
    {
        /// <summary>
        /// ViaDia, PlatingThickness and the other names shared with DrilledViaDrawingParams are
        /// registered here with this class as owner, so they do not clash: registration is keyed by
        /// name and owner type together.
        /// </summary>
        public static readonly DependencyProperty HoleStartDiaProperty = DependencyProperty.Register("HoleStartDia", typeof(double), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty HoleEndDiaProperty = DependencyProperty.Register("HoleEndDia", typeof(double), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty ViaDiaProperty = DependencyProperty.Register("ViaDia", typeof(double), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty PlatingThicknessProperty = DependencyProperty.Register("PlatingThickness", typeof(double), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty PlatingOutlineThicknessProperty = DependencyProperty.Register("PlatingOutlineThickness", typeof(double), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty OverlapSpacingProperty = DependencyProperty.Register("OverlapSpacing", typeof(double), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty PlatingBrushProperty = DependencyProperty.Register("PlatingBrush", typeof(Brush), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty PlatingOutlineBrushProperty = DependencyProperty.Register("PlatingOutlineBrush", typeof(Brush), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty HoleBrushProperty = DependencyProperty.Register("HoleBrush", typeof(Brush), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty CorruptedOutlineBrushProperty = DependencyProperty.Register("CorruptedOutlineBrush", typeof(Brush), typeof(MicroViaDrawingParams));
        public static readonly DependencyProperty CorruptedViaIconProperty = DependencyProperty.Register("CorruptedViaIcon", typeof(DrawingImage), typeof(MicroViaDrawingParams));

        public double HoleStartDia
        {
            get { return (double)GetValue(HoleStartDiaProperty); }
            set { SetValue(HoleStartDiaProperty, value); }
        }
        public double HoleEndDia
        {
            get { return (double)GetValue(HoleEndDiaProperty); }
            set { SetValue(HoleEndDiaProperty, value); }
        }
        public double ViaDia
        {
            get { return (double)GetValue(ViaDiaProperty); }
            set { SetValue(ViaDiaProperty, value); }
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

    public class SkipMicroViaDrawingParams : MicroViaDrawingParams
    {
        /// <summary>
        /// Registered with SkipMicroViaDrawingParams as owner, so only this subclass has the
        /// property, and a plain MicroViaDrawingParams has no SkipBrush to set.
        /// </summary>
        public static readonly DependencyProperty SkipBrushProperty = DependencyProperty.Register("SkipBrush", typeof(Brush), typeof(SkipMicroViaDrawingParams));

        /// <summary>
        /// The wrapper adds nothing beyond GetValue and SetValue, so a binding that targets
        /// SkipBrush writes straight to the dependency property.
        /// </summary>
        public Brush SkipBrush
        {
            get { return (Brush)GetValue(SkipBrushProperty); }
            set { SetValue(SkipBrushProperty, value); }
        }
    }

    public class StaggeredMicroViaDrawingParams : MicroViaDrawingParams
    {
        /// <summary>
        /// Pitch defaults to 0.0 and, like the other doubles, accepts any value, including negative
        /// numbers or NaN.
        /// </summary>
        public static readonly DependencyProperty PitchProperty = DependencyProperty.Register("Pitch", typeof(double), typeof(StaggeredMicroViaDrawingParams));

        public double Pitch
        {
            get { return (double)GetValue(PitchProperty); }
            set { SetValue(PitchProperty, value); }
        }
    }
}
