/*
 * Converts line styles between the UI LineStyle class and the Rt_SystemDesign.LineStyle messaging
 * form, copying colour, thickness, dash pattern and the two preset ids. A third overload copies an
 * existing style and applies optional colour, thickness-preset and dash-preset overrides, reading
 * the preset values from the given settings.
 */
using System.Linq;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

namespace Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters {
    public static class LineStyleConverter {

        public static Rt_SystemDesign.LineStyle ConvertTo(LineStyle lineStyle) {
            // A null style maps to the default value of the messaging type instead of an error.
            if (lineStyle == null) return default(Rt_SystemDesign.LineStyle);
            return new Rt_SystemDesign.LineStyle {
                Color = ColorConverter.ConvertTo(lineStyle.Color),
                Thickness = lineStyle.Thickness,
                DashPattern = lineStyle.DashPattern,
                DashPatternPresetId = lineStyle.DashPatternPresetId,
                ThicknessPresetId = lineStyle.ThicknessPresetId
            };
        }

        /// <summary>
        /// Preset ids are cast to int?, so the returned style always carries a preset id value.
        /// </summary>
        public static LineStyle ConvertFrom(Rt_SystemDesign.LineStyle lineStyle) {
            return new LineStyle {
                Color = ColorConverter.ConvertFrom(lineStyle.Color),
                Thickness = lineStyle.Thickness,
                DashPattern = lineStyle.DashPattern,
                DashPatternPresetId = (int?)lineStyle.DashPatternPresetId,
                ThicknessPresetId = (int?)lineStyle.ThicknessPresetId                
            };
        }

        public static LineStyle ConvertFrom(LineStyle lineStyle, Rt_SystemDesign.LineStyleSettings lineStyleSettings, uint? color = null, int? thicknessPresetId = null, int? dashPatternPresetId = null) {
            // A null input yields the shared rendering default rather than a copy.
            if (lineStyle == null) {
                return RenderingDefaults.DefaultLineStyle;
            }

            // Works on a copy, so the overrides never change the style that was passed in.
            var convertedLineStyle = new LineStyle(lineStyle, 1);
            if (color.HasValue) {
                convertedLineStyle.Color = ColorConverter.ConvertFrom(color.Value);
            }
            if (thicknessPresetId.HasValue) {
                convertedLineStyle.ThicknessPresetId = thicknessPresetId.Value;
                // Setting a preset id also replaces the thickness with that preset's value from
                // the settings, so the id and the stored thickness stay consistent; the dash
                // preset below works the same way.
                convertedLineStyle.Thickness = lineStyleSettings.ThicknessPresets.FirstOrDefault(x => x.Id == thicknessPresetId.Value).Thickness;
            }
            if (dashPatternPresetId.HasValue) {
                convertedLineStyle.DashPatternPresetId = dashPatternPresetId.Value;
                convertedLineStyle.DashPattern = lineStyleSettings.DashPatternPresets.FirstOrDefault(x => x.Id == dashPatternPresetId.Value).DashPattern;
            }

            return convertedLineStyle;
        }

    }
}
