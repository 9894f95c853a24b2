/*
 * Presents the circle defaults in DocumentDefault.Circle as an IDrawingObjectCircle, so the circle
 * property editors can edit default line and fill styles rather than a real circle. Geometry is
 * inert: centre and radius read 0 and their setters discard the value, and identity, document and
 * selection return fixed values. Every style setter writes the converted value back into
 * DocumentDefaults.Circle and then calls SetModified, so any edit marks the options page modified.
 */
using System.Linq;
using Melnotro.Designer.SdDrawing.Modules.Drawing;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using RT_ClientServerInterface;
using Rt_SystemDesign;
using ColorConverter = Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters.ColorConverter;
using FillStyle = Rt_SystemDesign.FillStyle;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public class PrimitiveDefaultsCircleAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IDrawingObjectCircle, ILineStyleHolder
    {
        public PrimitiveDefaultsCircleAdapter(DocumentDefault documentDefaults,
            IDefaultPrimitivesOptionsPageParams optionPageParams) : base(documentDefaults, optionPageParams)
        {
        }

        public int GetIdentity()
        {
            return 0;
        }

        public ObjectType GetPrimitiveType()
        {
            return ObjectType.Circle;
        }

        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        public bool GetSelectedState()
        {
            // Always reports selected, whereas the line and connection adapters report false.
            return true;
        }

        public double GetCenterPointX()
        {
            return 0;
        }

        public void SetCenterPointX(double value)
        {
            
        }

        public double GetCenterPointY()
        {
            return 0;
        }

        public void SetCenterPointY(double value)
        {
            
        }

        public double GetRadius()
        {
            return 0;
        }

        public void SetRadius(double value)
        {
            
        }

        public LineThicknessPreset[] GetLineThicknessPresets()
        {
            return
                DocumentDefaults.Circle.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray();
        }

        public LineStyleSettings GetLineStyleSettings()
        {
            // Builds fresh preset arrays from the stored dash patterns and thicknesses on each
            // call. The line setters below call this to pass the converter the current preset
            // lists.
            return new LineStyleSettings
            {
                DashPatternPresets = DocumentDefaults.Circle.LineDashPatterns.Select(LineDashPatternPresetConveter.ConvertTo).ToArray(),
                ThicknessPresets = DocumentDefaults.Circle.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray()
            };
        }

        public LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(DocumentDefaults.Circle.LineStyle);
        }

        public void SetLineStyle(LineStyle lineStyle)
        {
            DocumentDefaults.Circle.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);
            SetModified();
        }

        public FillStyle GetFillStyle()
        {
            // Circles store only a fill color, so it is wrapped in a drawing-model FillStyle in
            // order to reuse FillStyleConverter.
            return FillStyleConverter.ConvertTo(
                new Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle { Color = DocumentDefaults.Circle.FillStyle });
        }

        public void SetFillStyle(FillStyle fillStyle)
        {
            // Only the Color of the converted fill is kept; any other fill settings are dropped.
            var converted = FillStyleConverter.ConvertFrom(fillStyle);
            DocumentDefaults.Circle.FillStyle = converted.Color;
            SetModified();
        }

        public uint GetLineColor()
        {
            return ColorConverter.ConvertTo(DocumentDefaults.Circle.LineStyle.Color);
        }

        public void SetLineColor(uint value)
        {
            // Rebuilds the whole LineStyle from the current style, the preset lists and the new
            // color, then replaces the stored style rather than editing it in place.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Circle.LineStyle, GetLineStyleSettings(),
                value);
            DocumentDefaults.Circle.LineStyle = lineStyle;
            SetModified();
        }

        public object GetThicknessPresetId()
        {
            return DocumentDefaults.Circle.LineStyle.ThicknessPresetId;
        }

        public void SetThicknessPresetId(object value)
        {
            // The value is unboxed to int?, so it must be a boxed int or null; a boxed uint or any
            // other type throws InvalidCastException.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Circle.LineStyle, GetLineStyleSettings(),
                thicknessPresetId: (int?)value);
            DocumentDefaults.Circle.LineStyle = lineStyle;
            SetModified();
        }

        public object GetDashPatternPresetId()
        {
            return DocumentDefaults.Circle.LineStyle.DashPatternPresetId;
        }

        public void SetDashPatternPresetId(object value)
        {
            // Same rebuild as SetLineColor, passing only the dash pattern preset id. The same int?
            // unboxing rule applies.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Circle.LineStyle, GetLineStyleSettings(),
                dashPatternPresetId: (int?)value);
            DocumentDefaults.Circle.LineStyle = lineStyle;

            SetModified();
        }
    }
}
