/*
 * Presents the line defaults in DocumentDefault.Line as an IDrawingObjectLine, so the line
 * property editors can edit default line styling. Start and end coordinates read 0 and their
 * setters discard the value. Identity is 0, there is no graphical document, and selection reads
 * false. Each style setter converts or rebuilds the LineStyle, stores it back into
 * DocumentDefaults.Line and calls SetModified, which raises the flag shared through the options
 * page params.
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

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public class PrimitiveDefaultsLineAdapter : PrimitiveDefaultsAdapter<DocumentDefault>,
        IDrawingObjectLine, ILineStyleHolder
    {
        public PrimitiveDefaultsLineAdapter(DocumentDefault documentDefaults,
            IDefaultPrimitivesOptionsPageParams optionPageParams) : base(documentDefaults, optionPageParams)
        {
        }

        public int GetIdentity()
        {
            return 0;
        }

        public ObjectType GetPrimitiveType()
        {
            return ObjectType.Line;
        }

        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        public bool GetSelectedState()
        {
            return false;
        }

        public double GetStartPointX()
        {
            return 0;
        }

        public void SetStartPointX(double value)
        {
            
        }

        public double GetStartPointY()
        {
            return 0;
        }

        public void SetStartPointY(double value)
        {
            
        }

        public double GetEndPointX()
        {
            return 0;
        }

        public void SetEndPointX(double value)
        {
            
        }

        public double GetEndPointY()
        {
            return 0;
        }

        public void SetEndPointY(double value)
        {
            
        }

        public LineThicknessPreset[] GetLineThicknessPresets()
        {
            return
                DocumentDefaults.Line.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray();
        }

        public LineStyleSettings GetLineStyleSettings()
        {
            // Converts the stored dash patterns and thicknesses into new preset arrays on each
            // call. The color and preset id setters pass these to LineStyleConverter together with
            // the current style.
            return new LineStyleSettings
            {
                DashPatternPresets = DocumentDefaults.Line.LineDashPatterns.Select(LineDashPatternPresetConveter.ConvertTo).ToArray(),
                ThicknessPresets = DocumentDefaults.Line.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray()
            };
        }

        public LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(DocumentDefaults.Line.LineStyle);
        }

        public void SetLineStyle(LineStyle lineStyle)
        {
            // Replaces the whole stored style with the converted one, so every field comes from
            // the incoming LineStyle.
            DocumentDefaults.Line.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);
            SetModified();
        }




        public uint GetLineColor()
        {
            return ColorConverter.ConvertTo(DocumentDefaults.Line.LineStyle.Color);
        }

        public void SetLineColor(uint value)
        {
            // The current style and preset lists go in with the new color, and the result replaces
            // the stored style.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Line.LineStyle, GetLineStyleSettings(),
                value);
            DocumentDefaults.Line.LineStyle = lineStyle;
            SetModified();
        }

        public object GetThicknessPresetId()
        {
            return DocumentDefaults.Line.LineStyle.ThicknessPresetId;
        }

        public void SetThicknessPresetId(object value)
        {
            // Unboxes value to int?, so only a boxed int or null is accepted. For example, a boxed
            // 2 works, but a boxed 2u throws InvalidCastException.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Line.LineStyle, GetLineStyleSettings(),
                thicknessPresetId: (int?)value);
            DocumentDefaults.Line.LineStyle = lineStyle;
            SetModified();
        }

        public object GetDashPatternPresetId()
        {
            // Returns the stored id without the ?? 0 fallback used by the direct connection
            // adapter.
            return DocumentDefaults.Line.LineStyle.DashPatternPresetId;
        }

        public void SetDashPatternPresetId(object value)
        {
            // Same rebuild pattern as SetThicknessPresetId, passing only the dash pattern id.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Line.LineStyle, GetLineStyleSettings(),
                dashPatternPresetId: (int?)value);
            DocumentDefaults.Line.LineStyle = lineStyle;

            SetModified();
        }
    }
}
