/*
 * Maps the wire connection defaults in DocumentDefaults.WireConnection to the connection property
 * interface used by the defaults page. The base class is given the Wire connection type. Getters
 * convert stored line style, color and presets into interactive types, and setters convert back,
 * replace the stored LineStyle as a whole, and flag the defaults as modified. A linked property
 * source created in the constructor serves the designator.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters;
using Melnotro.Designer.SystemDesign.UI.Models;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Rt_SystemDesign;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public class PrimitiveDefaultsWireConnectionAdapter : PrimitiveDefaultsConnectionBaseAdapter
    {
        private ILinkedPropertySource designatorSource;

        public PrimitiveDefaultsWireConnectionAdapter(DocumentDefault documentDefault,
            RT_ClientServerInterface.IDefaultPrimitivesOptionsPageParams optionsPageParams)
            : base(documentDefault, optionsPageParams, RT_SystemDesign.ECO.TSdConnectionType.Wire)
        {
            // Bound to the designator object present when the adapter is created, using the same
            // options-page parameters as the base class.
            designatorSource = new PrimitiveDefaultsLinkedPropertySource(DocumentDefaults.WireConnection.Designator,
                optionsPageParams);
        }

        protected override ILinkedPropertySource DesignatorSource
        {
            get { return designatorSource; }
        }

        public override LineStyle GetLineStyle()
        {
            return LineStyleConverter.ConvertTo(DocumentDefaults.WireConnection.LineStyle);
        }

        public override void SetLineStyle(LineStyle lineStyle)
        {
            DocumentDefaults.WireConnection.LineStyle = LineStyleConverter.ConvertFrom(lineStyle);
            SetModified();
        }

        /// <summary>
        /// Each call converts the wire thickness list into a new array.
        /// </summary>
        public override LineThicknessPreset[] GetLineThicknessPresets()
        {
            return DocumentDefaults.WireConnection.LineThicknesses
                .Select(LineThicknessPresetConverter.ConvertTo)
                .ToArray();
        }

        /// <summary>
        /// The preset lists are gathered on every call, so a color or id change is checked against
        /// whatever dash patterns and thicknesses the wire defaults hold at that moment.
        /// </summary>
        public override LineStyleSettings GetLineStyleSettings()
        {
            return new LineStyleSettings
            {
                DashPatternPresets = DocumentDefaults.WireConnection.LineDashPatterns
                .Select(LineDashPatternPresetConveter.ConvertTo)
                .ToArray(),
                ThicknessPresets = DocumentDefaults.WireConnection.LineThicknesses
                .Select(LineThicknessPresetConverter.ConvertTo)
                .ToArray()
            };
        }

        public override uint GetLineColor()
        {
            return ColorConverter.ConvertTo(DocumentDefaults.WireConnection.LineStyle.Color);
        }

        /// <summary>
        /// The new color and the current preset lists go to ConvertFrom together with the existing
        /// style; the returned style is stored and SetModified follows.
        /// </summary>
        public override void SetLineColor(uint value)
        {
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.WireConnection.LineStyle, GetLineStyleSettings(), value
            );

            DocumentDefaults.WireConnection.LineStyle = lineStyle;
            SetModified();
        }

        public override object GetThicknessPresetId()
        {
            return DocumentDefaults.WireConnection.LineStyle.ThicknessPresetId;
        }

        /// <summary>
        /// A null value passes through as a null thickness id; a value that is not a boxed int
        /// fails the cast and leaves the stored style unchanged.
        /// </summary>
        public override void SetThicknessPresetId(object value)
        {
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.WireConnection.LineStyle, GetLineStyleSettings(), thicknessPresetId: (int?)value
            );

            DocumentDefaults.WireConnection.LineStyle = lineStyle;
            SetModified();
        }

        /// <summary>
        /// Unlike the thickness id, a missing dash-pattern id comes back as 0, not null.
        /// </summary>
        public override object GetDashPatternPresetId()
        {
            return DocumentDefaults.WireConnection.LineStyle.DashPatternPresetId ?? 0;
        }

        /// <summary>
        /// The dash-pattern id is given by name, so ConvertFrom's other optional arguments keep
        /// their defaults.
        /// </summary>
        public override void SetDashPatternPresetId(object value)
        {
            var lineStyle = LineStyleConverter.ConvertFrom(
                DocumentDefaults.WireConnection.LineStyle, GetLineStyleSettings(), dashPatternPresetId: (int?)value
            );

            DocumentDefaults.WireConnection.LineStyle = lineStyle;
            SetModified();
        }
    }
}
