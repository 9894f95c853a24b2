/*
 * Lets the property panel edit the document-wide default line style for arcs, held in the Arc
 * section of DocumentDefault, rather than a drawn arc. Identity and geometry getters return 0,
 * geometry setters ignore their values, no graphical document is returned, and the object reports
 * itself as selected. Only the line properties carry data. Each line setter builds a new style
 * with LineStyleConverter, resolving preset Ids against the Arc preset lists from
 * GetLineStyleSettings. It then stores that style in Arc.LineStyle and calls SetModified.
 */
using System.Linq;
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
    using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults.PrimitiveDefaultsOptions;

    public class PrimitiveDefaultsArcAdapter : PrimitiveDefaultsAdapter<DocumentDefault>, IDrawingObjectArc
    {
        public PrimitiveDefaultsArcAdapter(DocumentDefault documentDefaults, IDefaultPrimitivesOptionsPageParams
            optionPageParams) : base(documentDefaults, optionPageParams)
        {
        }

        /// <summary>
        /// Fixed 0, because the object stands for defaults and not for a placed primitive.
        /// </summary>
        public int GetIdentity()
        {
            return 0;
        }

        public ObjectType GetPrimitiveType()
        {
            return ObjectType.Arc;
        }

        public IDrawingDocument GetGraphicalDocument()
        {
            return null;
        }

        /// <summary>
        /// Always reports selected.
        /// </summary>
        public bool GetSelectedState()
        {
            return true;
        }

        /// <summary>
        /// The centre, radius and angle members below hold no state: getters return 0 and setters
        /// discard the value.
        /// </summary>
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

        public double GetStartAngle()
        {
            return 0;
        }

        public void SetStartAngle(double value)
        {
        }

        public double GetEndAngle()
        {
            return 0;
        }

        public void SetEndAngle(double value)
        {
        }

        public LineThicknessPreset[] GetLineThicknessPresets()
        {
            // Thickness presets are converted from Arc.LineThicknesses in stored order.
            return DocumentDefaults.Arc.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray();
        }

        public LineStyleSettings GetLineStyleSettings()
        {
            // Rebuilt on each call from the Arc dash-pattern and thickness lists; every line
            // setter passes it so that preset Ids resolve against these lists.
            return new LineStyleSettings
            {
                DashPatternPresets = DocumentDefaults.Arc.LineDashPatterns
                    .Select(LineDashPatternPresetConveter.ConvertTo).ToArray(),
                ThicknessPresets = DocumentDefaults.Arc.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo)
                    .ToArray()
            };
        }

        public LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(DocumentDefaults.Arc.LineStyle);
        }

        public void SetLineStyle(LineStyle lineStyle)
        {
            // Replaces the whole stored arc style with the converted one.
            DocumentDefaults.Arc.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);
            SetModified();
        }

        public uint GetLineColor()
        {
            return ColorConverter.ConvertTo(DocumentDefaults.Arc.LineStyle.Color);
        }

        public void SetLineColor(uint value)
        {
            // The colour is passed third, with no preset Ids, and the converted style replaces
            // Arc.LineStyle.
            var color = LineStyleConverter.ConvertFrom(DocumentDefaults.Arc.LineStyle, GetLineStyleSettings(), value);
            DocumentDefaults.Arc.LineStyle = color;
            SetModified();
        }

        public object GetThicknessPresetId()
        {
            // Returns the stored thickness preset Id boxed as object.
            return DocumentDefaults.Arc.LineStyle.ThicknessPresetId;
        }

        public void SetThicknessPresetId(object value)
        {
            // The thickness preset Id goes fourth with colour null; the cast to int? lets null
            // through and throws on a boxed value of another type.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Arc.LineStyle, GetLineStyleSettings(),
                null,
                (int?) value);
            DocumentDefaults.Arc.LineStyle = lineStyle;
            SetModified();
        }

        public object GetDashPatternPresetId()
        {
            return DocumentDefaults.Arc.LineStyle.DashPatternPresetId;
        }

        public void SetDashPatternPresetId(object value)
        {
            // The dash-pattern preset Id goes fifth, with colour and thickness null.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.Arc.LineStyle, GetLineStyleSettings(),
                null, null,
                (int?) value);
            DocumentDefaults.Arc.LineStyle = lineStyle;
            SetModified();
        }
    }
}
