/*
 * Maps a template line size to a rendering thickness preset, whose Thickness the template mapping
 * reads. ZeroSize yields the thin preset rather than no line, Small the normal one, Large the
 * second thick preset, and every other value the plain thick preset.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.Templates.Primitives;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Converters
{
	public class LineThicknessTemplateConverter
	{
		public static LineThicknessPreset Convert(TemplateLineSize size)
		{
			switch (size)
			{
				case TemplateLineSize.ZeroSize:
					return RenderingDefaults.LineStyle.ThicknessPresetThin;
				case TemplateLineSize.Small:
					return RenderingDefaults.LineStyle.ThicknessPresetNormal;
				case TemplateLineSize.Large:
					return RenderingDefaults.LineStyle.ThicknessPresetThick2;
				default:
					return RenderingDefaults.LineStyle.ThicknessPresetThick;
			}
		}
	}
}
