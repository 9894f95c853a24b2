/*
 * Maps a template line style to one of the rendering dash-pattern presets, whose DashPattern the
 * template mapping then reads. DashDotted goes to the center preset and Dotted to the phantom
 * preset. Any value not matched, including undefined enum values, falls back to solid.
 */
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.Templates.Primitives;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Converters
{
	public class LineStyleTemplateConverter
	{
		public static LineDashPatternPreset Convert(TemplateLineStyle style)
		{
			switch (style)
			{
				case TemplateLineStyle.DashDotted:
					return RenderingDefaults.LineStyle.DashPatternPresetCenter;
				case TemplateLineStyle.Dashed:
					return RenderingDefaults.LineStyle.DashPatternPresetDashed;
				case TemplateLineStyle.Dotted:
					return RenderingDefaults.LineStyle.DashPatternPresetPhantom;
				default:
					return RenderingDefaults.LineStyle.DashPatternPresetSolid;
			}
		}
	}
}
