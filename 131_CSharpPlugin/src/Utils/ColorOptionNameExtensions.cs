/*
 * Maps each configuration color option to its legacy MBAColorID. Options without a case here get
 * clidUnknown.
 */
using CSharpPlugin.PCBLoad.Legacy;

namespace CSharpPlugin.Utils
{
    public static class ColorOptionNameExtensions
    {
		public static MBAColorID ToLegacyColorID(this ColorConfiguration.ColorOptionName me)
		{
			switch (me)
			{
				// Background maps only to the starting color of the workspace gradient.
				case ColorConfiguration.ColorOptionName.Background:
					return MBAColorID.clidWorkspaceGradientFrom;
				case ColorConfiguration.ColorOptionName.GizmoXAxis:
					return MBAColorID.clidGizmoAxisX;
				case ColorConfiguration.ColorOptionName.GizmoYAxis:
					return MBAColorID.clidGizmoAxisY;
				case ColorConfiguration.ColorOptionName.GizmoZAxis:
					return MBAColorID.clidGizmoAxisZ;
				case ColorConfiguration.ColorOptionName.Violations:
					return MBAColorID.clidViolation;
				case ColorConfiguration.ColorOptionName.Selection:
					return MBAColorID.clidSelection;
				// Persistent highlight maps to clidHighlight, while under-cursor highlighting
				// below maps to clidHotPart.
				case ColorConfiguration.ColorOptionName.PersistentHighlight:
					return MBAColorID.clidHighlight;
				case ColorConfiguration.ColorOptionName.UnderCursorHighlighting:
					return MBAColorID.clidHotPart;
				case ColorConfiguration.ColorOptionName.MeasureDistanceLine:
					return MBAColorID.clidDimensionLine;
				case ColorConfiguration.ColorOptionName.SectionPlaneX:
					return MBAColorID.clidSectionPlaneX;
				case ColorConfiguration.ColorOptionName.SectionPlaneY:
					return MBAColorID.clidSectionPlaneY;
				case ColorConfiguration.ColorOptionName.SectionPlaneZ:
					return MBAColorID.clidSectionPlaneZ;
			}

			// Reached by any option that has no case above.
			return MBAColorID.clidUnknown;
		}
    }
}
