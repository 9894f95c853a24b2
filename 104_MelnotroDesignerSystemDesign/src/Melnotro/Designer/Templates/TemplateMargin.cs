/*
 * An immutable four-sided margin. The constructors set all sides to one value, set vertical and
 * horizontal pairs, or set each side individually. The default value has every side at zero.
 */
namespace Melnotro.Designer.Templates
{
	public struct TemplateMargin
	{
		public TemplateMargin(double margin)
		{
			Top = margin;
			Left = margin;
			Bottom = margin;
			Right = margin;
		}

		public TemplateMargin(double vertical, double horizontal)
		{
			Top = vertical;
			Bottom = vertical;
			Left = horizontal;
			Right = horizontal;
		}

		public TemplateMargin(double top, double left, double bottom, double right)
		{
			Top = top;
			Left = left;
			Bottom = bottom;
			Right = right;
		}

		public double Top { get; }

		public double Left { get; }

		public double Right { get; }

		public double Bottom { get; }
	}
}
