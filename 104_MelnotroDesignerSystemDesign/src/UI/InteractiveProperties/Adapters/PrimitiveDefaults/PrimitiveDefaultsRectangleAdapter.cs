/*
 * Exposes the rectangle defaults of a DocumentDefault to the property editors through the
 * rectangle and line-style interfaces. Line style, line colour, thickness and dash presets and
 * fill colour are read from DocumentDefaults.Rectangle, and each write is followed by SetModified.
 * Position and size are fixed at 0, and their setters ignore input. The line-colour and preset-id
 * setters rebuild the stored line style from the current one plus the preset lists that
 * GetLineStyleSettings builds from the rectangle's own thickness and dash definitions.
 */
using Melnotro.Designer.SystemDesign.UI.Contracts.Messaging;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;
using System.Linq;
using SdFillStyle = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    /// <summary>
    /// Provides a adapter for the default primitives that are represented by rectangles.
    /// </summary>
    public class PrimitiveDefaultsRectangleAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IDrawingObjectRectangle, IDrawingPrimitive, ILineStyleHolder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrimitiveDefaultsRectangleAdapter" /> class.
        /// </summary>
        /// <param name="documentDefaults">The underlying document defaults.</param>
        /// <param name="optionPageParams">The options page param.</param>
        public PrimitiveDefaultsRectangleAdapter(DocumentDefault documentDefaults, RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionPageParams)
            : base(documentDefaults, optionPageParams)
        {
        }

        #region IDrawingPrimitive

        /// <inheritdoc />
        public int GetIdentity()
        {
            // Every instance reports identity 0, because the adapter stands for the rectangle
            // default rather than a placed shape.
            return 0;
        }

        /// <inheritdoc />
        public ObjectType GetPrimitiveType()
        {
            // Lets editors that switch on the primitive type show rectangle-specific properties.
            return ObjectType.RECTANGLE;
        }

        /// <inheritdoc />
        public IDrawingDocument GetGraphicalDocument()
        {
            // No drawing document is attached, so null is returned.
            return null;
        }

        /// <inheritdoc />
        public bool GetSelectedState()
        {
            // Reports selected unconditionally.
            return true;
        }

        #endregion IDrawingPrimitive

        #region IDrawingObjectRectangle

        /// <inheritdoc />
        public double GetStartPointX()
        {
            // Geometry is not stored for the default; every coordinate and size getter returns 0.
            return 0;
        }

        /// <inheritdoc />
        public void SetStartPointX(double value)
        {
            // "x" not relevant here, default value is 0
        }

        /// <inheritdoc />
        public double GetStartPointY()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetStartPointY(double value)
        {
            // "y" not relevant here, default value is 0
        }

        /// <inheritdoc />
        public double GetWidth()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetWidth(double value)
        {
            // "width" not relevant here, default value is 0
        }

        /// <inheritdoc />
        public double GetHeight()
        {
            return 0;
        }

        /// <inheritdoc />
        public void SetHeight(double value)
        {
            // "height" not relevant here, default value is 0
        }

        /// <inheritdoc />
        public LineThicknessPreset[] GetLineThicknessPresets()
        {
            // Converts each stored thickness definition in order; the same list also fills
            // ThicknessPresets in GetLineStyleSettings.
            return this.DocumentDefaults.Rectangle.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray();
        }

        #endregion IDrawingObjectRectangle

        #region ILineStyleHolder

        /// <inheritdoc />
        public LineStyleSettings GetLineStyleSettings()
        {
            // Builds new preset arrays on every call from the rectangle's stored dash patterns and
            // thicknesses; the colour and preset-id setters pass the result to LineStyleConverter.
            return new LineStyleSettings()
            {
                DashPatternPresets = this.DocumentDefaults.Rectangle.LineDashPatterns.Select(LineDashPatternPresetConveter.ConvertTo).ToArray(),
                ThicknessPresets = this.DocumentDefaults.Rectangle.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray()
            };
        }

        /// <inheritdoc />
        public LineStyle GetLineStyle()
        {
            // Converts the stored line style to the editor model; SetLineStyle performs the
            // reverse.
            return LineStyleConverter.ConvertTo(this.DocumentDefaults.Rectangle.LineStyle);
        }

        /// <inheritdoc />
        public void SetLineStyle(LineStyle lineStyle)
        {
            // Replaces the whole stored line style, then flags the change with SetModified.
            this.DocumentDefaults.Rectangle.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);
            this.SetModified();
        }

        /// <inheritdoc />
        public FillStyle GetFillStyle()
        {
            // The default keeps only a fill colour, so it is wrapped in a temporary SdFillStyle to
            // reuse the drawing converter.
            return FillStyleConverter.ConvertTo(new SdFillStyle() { Color = this.DocumentDefaults.Rectangle.FillStyle });
        }

        /// <inheritdoc />
        public void SetFillStyle(FillStyle fillStyle)
        {
            var converted = FillStyleConverter.ConvertFrom(fillStyle);
            // Only the colour of the converted fill is stored; any other part is dropped.
            this.DocumentDefaults.Rectangle.FillStyle = converted.Color;
            this.SetModified();
        }

        /// <inheritdoc />
        public uint GetLineColor()
        {
            // Reads just the colour of the stored line style and converts it to the editor's uint
            // form.
            return ColorConverter.ConvertTo(this.DocumentDefaults.Rectangle.LineStyle.Color);
        }

        /// <inheritdoc />
        public void SetLineColor(uint value)
        {
            // Starts from the current line style and names only the color argument, passing the
            // preset lists along with it.
            var convertedStyle = LineStyleConverter.ConvertFrom(this.DocumentDefaults.Rectangle.LineStyle, this.GetLineStyleSettings(), color: value);
            this.DocumentDefaults.Rectangle.LineStyle = convertedStyle;
            this.SetModified();
        }

        /// <inheritdoc />
        public object GetThicknessPresetId()
        {
            // The stored id is returned boxed as object.
            return this.DocumentDefaults.Rectangle.LineStyle.ThicknessPresetId;
        }

        /// <inheritdoc />
        public void SetThicknessPresetId(object value)
        {
            // The (int?) cast accepts null or a boxed int. Any other boxed type throws
            // InvalidCastException before the style is touched.
            var convertedStyle = LineStyleConverter.ConvertFrom(this.DocumentDefaults.Rectangle.LineStyle, this.GetLineStyleSettings(), thicknessPresetId: (int?)value);
            this.DocumentDefaults.Rectangle.LineStyle = convertedStyle;
            this.SetModified();
        }

        /// <inheritdoc />
        public object GetDashPatternPresetId()
        {
            // Returns the stored dash pattern id boxed as object.
            return this.DocumentDefaults.Rectangle.LineStyle.DashPatternPresetId;
        }

        /// <inheritdoc />
        public void SetDashPatternPresetId(object value)
        {
            // Same pattern as SetThicknessPresetId, but only the dash pattern preset id is named.
            var convertedStyle = LineStyleConverter.ConvertFrom(this.DocumentDefaults.Rectangle.LineStyle, this.GetLineStyleSettings(), dashPatternPresetId: (int?)value);
            this.DocumentDefaults.Rectangle.LineStyle = convertedStyle;
            this.SetModified();
        }

        #endregion ILineStyleHolder
    }
}
