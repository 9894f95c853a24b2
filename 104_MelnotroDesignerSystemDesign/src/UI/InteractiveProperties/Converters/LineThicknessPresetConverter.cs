/*
 * Maps a line-thickness preset from the graphics layer to the Rt_SystemDesign preset type. It
 * assigns Id, IsSystem, Name and Thickness to a new instance on each call, and a null preset
 * throws.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Rt_SystemDesign;

#pragma warning disable 1591
namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Converters
{
    public static class LineThicknessPresetConverter
    {
        public static Rt_SystemDesign.LineThicknessPreset ConvertTo(Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineThicknessPreset preset)
        {
            return new Rt_SystemDesign.LineThicknessPreset()
            {
                Id = preset.Id,
                IsSystem = preset.IsSystem,
                Name = preset.Name,
                Thickness = preset.Thickness,
            };
        }
    }
}
