using System;
using System.Drawing;

namespace Melnotro.GeometryMaker
{
	/// <summary>
	/// Font description in world units (Size) with its values after the world transform
	/// (TransformedSize, TransformedRotation); keeps one lazily built GDI+ font for measuring.
	/// </summary>
	public class FontInfo : IDisposable
	{
		/// <summary>
		/// Em size of the measuring font; measured sizes are scaled by Size / MeasureEmSize.
		/// </summary>
		private const float MeasureEmSize = 100f;

		private Font gdiMeasureFont;

		public FontInfo(float size, float rotation, bool bold, bool italic, bool underline, bool strikout, string fontName)
		{
			Size = size;
			Rotation = rotation;
			Bold = bold;
			Italic = italic;
			Underline = underline;
			Strikout = strikout;
			FontName = fontName;
			TransformedSize = size;
			TransformedRotation = rotation;
		}

		public float Size { get; }
		public float Rotation { get; }
		public bool Bold { get; }
		public bool Italic { get; }
		public bool Underline { get; }
		public bool Strikout { get; }
		public string FontName { get; }

		public float TransformedSize { get; private set; }
		public float TransformedRotation { get; private set; }

		/// <summary>
		/// Returns a new font whose transformed size and rotation are this font's values mapped to
		/// output space; this font is left unchanged.
		/// </summary>
		public FontInfo Transform(IDrawTransform transform)
		{
			double angle = Rotation;
			transform.ApplyRotation(ref angle);
			return new FontInfo(Size, Rotation, Bold, Italic, Underline, Strikout, FontName)
			{
				TransformedSize = (float)transform.ApplyZoom(Size),
				TransformedRotation = (float)angle
			};
		}

		public FontInfo GetRotated(float rotation)
		{
			return new FontInfo(Size, rotation, Bold, Italic, Underline, Strikout, FontName);
		}

		public FontStyle GetGdiFontStyle()
		{
			var style = FontStyle.Regular;
			if (Bold)
				style |= FontStyle.Bold;
			if (Italic)
				style |= FontStyle.Italic;
			if (Underline)
				style |= FontStyle.Underline;
			if (Strikout)
				style |= FontStyle.Strikeout;
			return style;
		}

		/// <summary>
		/// The measuring font has the fixed em size MeasureEmSize in pixels, whatever Size is.
		/// </summary>
		public Font ToGdiMeasureFont()
		{
			if (gdiMeasureFont == null)
			{
				gdiMeasureFont = new Font(FontName, MeasureEmSize, GetGdiFontStyle(), GraphicsUnit.Pixel);
			}
			return gdiMeasureFont;
		}

		public void ClearCache()
		{
			gdiMeasureFont?.Dispose();
			gdiMeasureFont = null;
		}

		public void Dispose()
		{
			ClearCache();
		}
	}
}
