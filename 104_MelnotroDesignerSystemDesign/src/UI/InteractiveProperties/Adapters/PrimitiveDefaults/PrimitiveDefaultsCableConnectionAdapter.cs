/*
 * Reads and writes the cable connection defaults held in DocumentDefaults.CableConnection,
 * converting between the stored forms and the interactive property types. Every setter replaces
 * the whole LineStyle with a newly converted one and then calls SetModified. The color and preset
 * setters rebuild the preset lists first, so ids are resolved against the current defaults. The
 * designator is reached through a linked property source that is built once, in the constructor.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public class PrimitiveDefaultsCableConnectionAdapter : PrimitiveDefaultsConnectionBaseAdapter
    {
        private ILinkedPropertySource designatorSource;

        public PrimitiveDefaultsCableConnectionAdapter(DocumentDefault documentDefault,
            RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionsPageParams)
            : base(documentDefault, optionsPageParams, RT_SystemDesign.ECO.TSdConnectionType.Cable)
        {
            // The source wraps the designator object that exists at construction; if
            // CableConnection.Designator is replaced later, this source is not rebuilt.
            designatorSource = new PrimitiveDefaultsLinkedPropertySource(DocumentDefaults.CableConnection.Designator,
                optionsPageParams);
        }

        protected override ILinkedPropertySource DesignatorSource
        {
            get { return designatorSource; }
        }

        public override LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(DocumentDefaults.CableConnection.LineStyle);
        }

        public override void SetLineStyle(LineStyle lineStyle)
        {
            DocumentDefaults.CableConnection.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);
            SetModified();
        }

        public override LineThicknessPreset[] GetLineThicknessPresets()
        {
            // Converts the stored thickness list on every call and returns a new array, so changes
            // made by callers do not reach the defaults.
            return DocumentDefaults.CableConnection.LineThicknesses
                .Select(LineThicknessPresetConverter.ConvertTo)
                .ToArray();
        }

        /// <summary>
        /// Built fresh on each call from the current dash-pattern and thickness lists; the setters
        /// below pass it to ConvertFrom so it can look up preset ids.
        /// </summary>
        public override LineStyleSettings GetLineStyleSettings()
        {
            return new LineStyleSettings
            {
                DashPatternPresets = DocumentDefaults.CableConnection.LineDashPatterns
                .Select(LineDashPatternPresetConveter.ConvertTo)
                .ToArray(),
                ThicknessPresets = DocumentDefaults.CableConnection.LineThicknesses
                .Select(LineThicknessPresetConverter.ConvertTo)
                .ToArray()
            };
        }

        public override uint GetLineColor()
        {
            return ColorConverter.ConvertTo(DocumentDefaults.CableConnection.LineStyle.Color);
        }

        public override void SetLineColor(uint value)
        {
            // ConvertFrom receives the current style and the preset lists along with the new
            // color, and its result replaces the stored style as a whole.
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.CableConnection.LineStyle, GetLineStyleSettings(), value
            );

            DocumentDefaults.CableConnection.LineStyle = lineStyle;
            SetModified();
        }

        public override object GetThicknessPresetId()
        {
            return DocumentDefaults.CableConnection.LineStyle.ThicknessPresetId;
        }

        public override void SetThicknessPresetId(object value)
        {
            // Casting the boxed value to int? accepts null or a boxed int; any other boxed type
            // throws InvalidCastException before the style changes.
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.CableConnection.LineStyle, GetLineStyleSettings(), thicknessPresetId: (int?)value
            );

            DocumentDefaults.CableConnection.LineStyle = lineStyle;
            SetModified();
        }

        public override object GetDashPatternPresetId()
        {
            // A style with no dash-pattern preset is reported as id 0.
            return DocumentDefaults.CableConnection.LineStyle.DashPatternPresetId ?? 0;
        }

        public override void SetDashPatternPresetId(object value)
        {
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.CableConnection.LineStyle, GetLineStyleSettings(), dashPatternPresetId: (int?)value
            );

            DocumentDefaults.CableConnection.LineStyle = lineStyle;
            SetModified();
        }
    }
}
