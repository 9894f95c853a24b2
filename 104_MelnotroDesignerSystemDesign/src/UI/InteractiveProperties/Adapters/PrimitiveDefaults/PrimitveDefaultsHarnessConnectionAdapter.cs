/*
 * Maps the harness connection defaults in DocumentDefaults.HarnessConnection to the connection
 * property interface used by the defaults page. The base class receives the Cable connection type,
 * the same one the cable adapter passes, while every read and write here targets
 * HarnessConnection. Setters convert the interactive value, replace the whole stored LineStyle,
 * and call SetModified. The designator is served by a linked property source built in the
 * constructor.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public class PrimitveDefaultsHarnessConnectionAdapter : PrimitiveDefaultsConnectionBaseAdapter
    {
        private ILinkedPropertySource designatorSource;

        public PrimitveDefaultsHarnessConnectionAdapter(DocumentDefault documentDefault,
            RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionsPageParams)
            : base(documentDefault, optionsPageParams, RT_SystemDesign.ECO.TSdConnectionType.Cable)
        {
            // The source is created once, around the harness designator present at construction.
            designatorSource = new PrimitiveDefaultsLinkedPropertySource(DocumentDefaults.HarnessConnection.Designator,
                optionsPageParams);
        }

        protected override ILinkedPropertySource DesignatorSource
        {
            get { return designatorSource; }
        }

        public override LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(DocumentDefaults.HarnessConnection.LineStyle);
        }

        public override void SetLineStyle(LineStyle lineStyle)
        {
            DocumentDefaults.HarnessConnection.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);
            SetModified();
        }

        /// <summary>
        /// The stored harness thickness list is converted into a new array on every call.
        /// </summary>
        public override LineThicknessPreset[] GetLineThicknessPresets()
        {
            return DocumentDefaults.HarnessConnection.LineThicknesses
                .Select(LineThicknessPresetConverter.ConvertTo)
                .ToArray();
        }

        /// <summary>
        /// The preset lists are rebuilt from the harness defaults each time; the color and preset
        /// setters depend on them to resolve ids.
        /// </summary>
        public override LineStyleSettings GetLineStyleSettings()
        {
            return new LineStyleSettings
            {
                DashPatternPresets = DocumentDefaults.HarnessConnection.LineDashPatterns
                .Select(LineDashPatternPresetConveter.ConvertTo)
                .ToArray(),
                ThicknessPresets = DocumentDefaults.HarnessConnection.LineThicknesses
                .Select(LineThicknessPresetConverter.ConvertTo)
                .ToArray()
            };
        }

        public override uint GetLineColor()
        {
            return ColorConverter.ConvertTo(DocumentDefaults.HarnessConnection.LineStyle.Color);
        }

        /// <summary>
        /// ConvertFrom gets the current harness style, the preset lists and the new color, and its
        /// result overwrites the stored style before SetModified is called.
        /// </summary>
        public override void SetLineColor(uint value)
        {
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.HarnessConnection.LineStyle, GetLineStyleSettings(), value
            );

            DocumentDefaults.HarnessConnection.LineStyle = lineStyle;
            SetModified();
        }

        public override object GetThicknessPresetId()
        {
            return DocumentDefaults.HarnessConnection.LineStyle.ThicknessPresetId;
        }

        /// <summary>
        /// The object is cast to int?, so null clears the thickness id, and a non-int value throws
        /// before anything is stored.
        /// </summary>
        public override void SetThicknessPresetId(object value)
        {
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.HarnessConnection.LineStyle, GetLineStyleSettings(), thicknessPresetId: (int?)value
            );

            DocumentDefaults.HarnessConnection.LineStyle = lineStyle;
            SetModified();
        }

        public override object GetDashPatternPresetId()
        {
            // A null dash-pattern id on the harness style is reported as 0.
            return DocumentDefaults.HarnessConnection.LineStyle.DashPatternPresetId ?? 0;
        }

        /// <summary>
        /// The same pattern as the thickness setter applies, but the dash-pattern id is passed as
        /// the named argument.
        /// </summary>
        public override void SetDashPatternPresetId(object value)
        {
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.HarnessConnection.LineStyle, GetLineStyleSettings(), dashPatternPresetId: (int?)value
            );

            DocumentDefaults.HarnessConnection.LineStyle = lineStyle;
            SetModified();
        }
    }
}
