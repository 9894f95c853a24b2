/*
 * Maps a template's quarter-turn rotation to the board's counter-clockwise orthogonal rotation,
 * degree for degree. Unlike the line converters it has no fallback: any value outside the four
 * known rotations throws ArgumentOutOfRangeException carrying that value.
 */
using System;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.Templates.Primitives;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Converters
{
	public class RotationTemplateConverter
	{
		public static OrthogonalRotation Convert(TemplatePrimitiveRotation primitiveRotation)
		{
			switch (primitiveRotation)
			{
				case TemplatePrimitiveRotation.Rotate0:
					return OrthogonalRotation.Ccw0;
				case TemplatePrimitiveRotation.Rotate90:
					return OrthogonalRotation.Ccw90;
				case TemplatePrimitiveRotation.Rotate180:
					return OrthogonalRotation.Ccw180;
				case TemplatePrimitiveRotation.Rotate270:
					return OrthogonalRotation.Ccw270;
				default:
					throw new ArgumentOutOfRangeException(nameof(primitiveRotation), primitiveRotation, null);
			}
		}
	}
}
