/*
 * Binds the connection base adapter to the direct connection defaults in
 * DocumentDefault.DirectConnection, with the connection type fixed to DirectConnection. Each line
 * style, color or preset id edit rebuilds the stored LineStyle through LineStyleConverter and then
 * raises the shared modified flag. The designator is edited through a linked property source that
 * reports to the same options page params.
 */
using System.Linq;
using RT_SystemDesign.ECO;
using Rt_SystemDesign;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using RT_ClientServerInterface;
using ColorConverter = Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters.ColorConverter;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public class PrimitiveDefaultsDirectConnectionAdapter : PrimitiveDefaultsConnectionBaseAdapter
    {
        private ILinkedPropertySource designatorSource;

        public PrimitiveDefaultsDirectConnectionAdapter(DocumentDefault documentDefault,
            IDefaultPrimitivesOptionsPageParams optionsPageParams) : base(documentDefault,
            optionsPageParams,
            TSdConnectionType.DirectConnection)
        {
            // Created once over the Designator object present at construction; if
            // DirectConnection.Designator is later replaced, this source keeps editing the earlier
            // object. It receives the same params, so designator edits also mark the page
            // modified.
            designatorSource = new PrimitiveDefaultsLinkedPropertySource(DocumentDefaults.DirectConnection.Designator, optionsPageParams);

        }

        protected override ILinkedPropertySource DesignatorSource => designatorSource;

        public override LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(DocumentDefaults.DirectConnection.LineStyle);
        }

        public override void SetLineStyle(LineStyle lineStyle)
        {
            DocumentDefaults.DirectConnection.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);

            SetModified();
        }

        public override LineThicknessPreset[] GetLineThicknessPresets()
        {
            return
                DocumentDefaults.DirectConnection.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo)
                    .ToArray();
        }

        public override LineStyleSettings GetLineStyleSettings()
        {
            // New preset arrays are built on each call, and the setters below pass them to the
            // converter.
            return new LineStyleSettings
            {
                DashPatternPresets = DocumentDefaults.DirectConnection.LineDashPatterns.Select(LineDashPatternPresetConveter.ConvertTo).ToArray(),
                ThicknessPresets = DocumentDefaults.DirectConnection.LineThicknesses.Select(LineThicknessPresetConverter.ConvertTo).ToArray()
            };
        }

        public override uint GetLineColor()
        {
            return ColorConverter.ConvertTo(DocumentDefaults.DirectConnection.LineStyle.Color);
        }

        public override void SetLineColor(uint value)
        {
            // Replaces the stored style with one rebuilt from the current style, the preset lists
            // and the new color.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.DirectConnection.LineStyle, GetLineStyleSettings(), value);
            DocumentDefaults.DirectConnection.LineStyle = lineStyle;
            SetModified();
        }

        public override object GetThicknessPresetId()
        {
            return DocumentDefaults.DirectConnection.LineStyle.ThicknessPresetId;
        }

        public override void SetThicknessPresetId(object value)
        {
            // Because of the int? unboxing, value must be a boxed int or null; any other boxed
            // type throws InvalidCastException.
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.DirectConnection.LineStyle, GetLineStyleSettings(), thicknessPresetId: (int?)value);
            DocumentDefaults.DirectConnection.LineStyle = lineStyle;
            SetModified();
        }

        public override object GetDashPatternPresetId()
        {
            // A null dash pattern id is reported as boxed int 0, so a style with no dash preset
            // yields 0. The circle and line adapters return the stored value without this
            // fallback.
            return DocumentDefaults.DirectConnection.LineStyle.DashPatternPresetId ?? 0;
        }

        public override void SetDashPatternPresetId(object value)
        {
            var lineStyle = LineStyleConverter.ConvertFrom(DocumentDefaults.DirectConnection.LineStyle, GetLineStyleSettings(), dashPatternPresetId: (int?)value);
            DocumentDefaults.DirectConnection.LineStyle = lineStyle;
            SetModified();
        }
    }
}
