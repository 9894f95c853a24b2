/*
 * Measures text through a shared GDI+ screen Graphics, trimming the trailing glyph's right side
 * bearing with WPF glyph metrics when asked. It also builds black alpha-gradient bitmaps for a
 * drop shadow around a rectangle. The bottom and right edges get a wide shadow and the top and
 * left a narrow one, and each edge is split into a fading corner, a middle run and a second fading
 * corner. Group creation, lookup, clearing, transparency, bounds and drawing are forwarded to a
 * single GeometryStorage. Groups created here receive the current WorldTransform.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker
{
	public class GeometryMaker : I2DGeometryMaker, IDisposable
	{
		/// <summary>
		/// Chooses the corner fade applied in GetAlphaStep. Normal adds no fade, Light fades the
		/// start of a strip and Heavy fades its end.
		/// </summary>
		private enum ShadowType
		{
			Normal,
			Light,
			Heavy
		}


		private GeometryStorage storage;
		/// <summary>
		/// Upper bound on the number of characters measured; MeasureString uses the same value,
		/// 8192, as a literal.
		/// </summary>
		private const int MaxLongChar = 8192;

		/// <summary>
		/// Thickness in pixels of the bottom and right shadow strips; the top and left strips use
		/// LightDocShadowSize instead.
		/// </summary>
		private const int HeavyDocShadowSize = 14;

		private const int LightDocShadowSize = 4;

		/// <summary>
		/// Graphics for the screen, used only for measuring text. Because one instance is shared,
		/// MeasureString locks on it.
		/// </summary>
		private Graphics measure = Graphics.FromHwnd(IntPtr.Zero);

		/// <summary>
		/// Length of the fading corner segments: round(14 × 1.2) = 17 for the heavy strips and
		/// round(4 × 1.2) = 5 for the light ones.
		/// </summary>
		private double heavyCornerThreshold = (int)Math.Round(HeavyDocShadowSize * 1.2000000476837158);

		private double lightCornerThreshold = (int)Math.Round(LightDocShadowSize * 1.2000000476837158);

		/// <summary>
		/// Passed to each group context created afterwards. A context keeps the transform object it
		/// received, so assigning a new one affects only later calls.
		/// </summary>
		public IDrawTransform WorldTransform
		{
			get;
			set;
		} = new ScaleTransform(0, 0, 1, 1);

		public GeometryMaker()
		{
			this.storage = new GeometryStorage();
		}

		/// <summary>
		/// Measures with the GDI+ font from FontInfo, then scales the size by fontInfo.Size / 100.
		/// When includeExtent is false, the right side bearing of the last non-space character is
		/// removed from the width.
		/// </summary>
		private RawVector2 InternalMeasureString(FontInfo fontInfo, string text, bool includeExtent)
		{
			System.Drawing.Font gdiMeasureFont = fontInfo.ToGdiMeasureFont();
			// A maximum width of int.MaxValue stops line wrapping. GenericTypographic drops the
			// padding GDI+ adds by default.
			System.Drawing.SizeF sizeF = this.measure.MeasureString(text, gdiMeasureFont, 2147483647, StringFormat.GenericTypographic);
			bool flag = !includeExtent;
			if (flag)
			{
				int i;
				// Walks back past trailing spaces; i ends at -1 when the text is all spaces, and
				// then no bearing adjustment is made.
				for (i = text.Length - 1; i >= 0; i--)
				{
					bool flag2 = text[i] != ' ';
					if (flag2)
					{
						break;
					}
				}
				bool flag3 = i >= 0;
				if (flag3)
				{
					System.Windows.FontWeight fontWeight = fontInfo.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Regular;
					System.Windows.FontStyle fontStyle = fontInfo.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
					System.Windows.Media.Typeface typeface = new System.Windows.Media.Typeface(new System.Windows.Media.FontFamily(gdiMeasureFont.FontFamily.Name), fontStyle, fontWeight, System.Windows.FontStretches.Normal);
					System.Windows.Media.GlyphTypeface glyphTypeface;
					ushort num = 0;
					// If the WPF typeface or the glyph for the character cannot be found, the GDI+
					// width is kept as measured.
					bool flag4 = typeface.TryGetGlyphTypeface(out glyphTypeface) && glyphTypeface.CharacterToGlyphMap.TryGetValue((int)text[i], out num);
					if (flag4)
					{
						// GlyphTypeface metrics are fractions of the em, so the bearing is
						// multiplied by the font size to match the GDI+ width units.
						sizeF.Width -= ((float)glyphTypeface.RightSideBearings[num] * gdiMeasureFont.Size);
					}
				}
			}
			// For example, Size 12 gives a factor of 0.12, so a measured width of 500 becomes 60.
			float metricsScaleFactor = (float)fontInfo.Size / 100f;
			return new RawVector2(sizeF.Width * metricsScaleFactor, sizeF.Height * metricsScaleFactor);
		}

		public RawVector2 MeasureString(string text, FontInfo fontInfo, bool includeExtent)
		{
			// Null or empty text returns (0, 0) without touching GDI+.
			bool flag = string.IsNullOrEmpty(text);
			RawVector2 result;
			if (flag)
			{
				result = new RawVector2(0f, 0f);
			}
			else
			{
				lock (this.measure)
				{
					// Text longer than 8192 characters is measured only up to that length, so the
					// result covers only its start.
					bool flag3 = text.Length > 8192;
					if (flag3)
					{
						result = this.InternalMeasureString(fontInfo, text.Substring(0, 8192), includeExtent);
					}
					else
					{
						result = this.InternalMeasureString(fontInfo, text, includeExtent);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Row-major index y * width + x. Mirroring flips the gradient axis: rows for horizontal
		/// strips, columns for vertical ones. For example, height 4 maps row 0 to row 3.
		/// </summary>
		private int GetAlphaIndex(int height, int width, int x, int y, bool isHorizontal, bool mirrorImage)
		{
			bool flag = mirrorImage;
			if (flag)
			{
				bool flag2 = isHorizontal;
				if (flag2)
				{
					y = height - y - 1;
				}
				else
				{
					x = width - x - 1;
				}
			}
			return y * width + x;
		}

		/// <summary>
		/// n is the position along the gradient out of m pixels, and p is the position along the
		/// strip out of its length q. The base alpha (1 − (n+1)/m)² × 128 falls from the row
		/// nearest the rectangle to 0 at the outer edge.
		/// </summary>
		private double GetAlphaStep(int n, double m, int p, int q, ShadowType shadowType)
		{
			// Example: n = 0 and m = 4 give 0.75² × 128 = 72; the last row, n = 3, gives 0.
			double num = 1.0 - (n + 1) / m;
			double num2 = num * num * 128.0;
			switch (shadowType)
			{
			case ShadowType.Light:
				// The light corner fades toward p = 0 by (p/5)². For p below 4 it is also
				// multiplied by 0.6, so p = 2 turns 72 into 72 × 0.16 × 0.6 ≈ 6.9, stored as 7.
				bool flag = (double)p <= this.lightCornerThreshold;
				if (flag)
				{
					double num3 = (double)p / (this.lightCornerThreshold * 1.0);
					num2 *= num3 * num3;
					bool flag2 = p < 4;
					if (flag2)
					{
						num2 *= 0.6;
					}
				}
				break;
			case ShadowType.Heavy:
			{
				// The heavy corner fades by the distance from the far end, q − p, against 17. When
				// that distance is 14 or less it is also multiplied by 0.6.
				bool flag3 = (double)(q - p) <= this.heavyCornerThreshold;
				if (flag3)
				{
					double num4 = (double)(q - p) / (this.heavyCornerThreshold * 1.0);
					num2 *= num4 * num4;
					bool flag4 = q - p <= 14;
					if (flag4)
					{
						num2 *= 0.6;
					}
				}
				break;
			}
			}
			return num2;
		}

		/// <summary>
		/// For horizontal strips the gradient runs down the rows (j over height) and the corner
		/// position is the column (i over width). Vertical strips swap the two.
		/// </summary>
		private byte[] UpdateShadowAlpha(int width, int height, bool isHorizontal, bool mirrorImage, ShadowType shadowType)
		{
			byte[] array = new byte[width * height];
			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
				{
					byte b;
					bool flag = isHorizontal;
					if (flag)
					{
						b = (byte)Math.Round(this.GetAlphaStep(j, (double)height, i, width, shadowType));
					}
					else
					{
						b = (byte)Math.Round(this.GetAlphaStep(i, (double)width, j, height, shadowType));
					}
					int alphaIndex = this.GetAlphaIndex(height, width, i, j, isHorizontal, mirrorImage);
					array[alphaIndex] = b;
				}
			}
			return array;
		}

		private void UpdateShadowImage(Bitmap bitmap, bool isHorizontal, bool mirrorImage, ShadowType shadowType)
		{
			int width = bitmap.Width;
			int height = bitmap.Height;
			byte[] array = this.UpdateShadowAlpha(width, height, isHorizontal, mirrorImage, shadowType);
			for (int i = 0; i < width; i++)
			{
				for (int j = 0; j < height; j++)
				{
					// Read unmirrored, because any mirroring is already built into where
					// UpdateShadowAlpha stored each value.
					int num = i + width * j;
					// Every pixel is black; only its alpha varies.
					bitmap.SetPixel(i, j, Color.FromArgb((int)array[num], Color.Black));
				}
			}
		}

		private void DrawShadow(Rectangle rect, int width, int height, bool isHorizontal, bool mirrorImage, ShadowType shadowType)
		{
			int num = width * height;
			// A zero-area strip is skipped, because a Bitmap cannot be created with a zero
			// dimension.
			bool flag = num == 0;
			if (!flag)
			{
				Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
				this.UpdateShadowImage(bitmap, isHorizontal, mirrorImage, shadowType);
				for (int i = rect.Left; i < rect.Right; i = i + bitmap.Width)
				{
					for (int j = rect.Top; j < rect.Bottom; j = j + bitmap.Height)
					{
					}
				}
			}
		}

		private void DrawHorizontalShadow(Rectangle rect, bool top)
		{
			// The top strip is 4 pixels tall just above the rectangle, and the bottom strip is 14
			// pixels tall just below it.
			Rectangle rectangle = top ? new Rectangle(0, rect.Top - LightDocShadowSize, 0, LightDocShadowSize) : new Rectangle(0, rect.Bottom, 0, HeavyDocShadowSize);
			// The left corner starts 4 pixels left of the rectangle and is 5 pixels wide.
			rectangle = new Rectangle(rect.Left - LightDocShadowSize, rectangle.Top, (int)Math.Round(this.lightCornerThreshold), rectangle.Height);
			// The top strip is mirrored so that its strongest row touches the rectangle, as row 0
			// does for the bottom strip.
			DrawShadow(rectangle, rectangle.Width, rectangle.Height, true, top, ShadowType.Light);
			int num = (int)Math.Round(this.lightCornerThreshold) - LightDocShadowSize;
			int num2 = (int)Math.Round(this.heavyCornerThreshold) - HeavyDocShadowSize;
			// The middle run is rect.Width − (5 − 4) − (17 − 14) wide. Width 100 gives 96, so 5 +
			// 96 + 17 spans from Left − 4 to Right + 14. A 1-pixel-wide bitmap suffices because
			// alpha does not change along this run.
			rectangle = new Rectangle(rectangle.Right, rectangle.Top, rect.Width - num - num2, rectangle.Height);
			this.DrawShadow(rectangle, 1, rectangle.Height, true, top, ShadowType.Normal);
			rectangle = new Rectangle(rectangle.Right, rectangle.Top, (int)Math.Round(this.heavyCornerThreshold), rectangle.Height);
			this.DrawShadow(rectangle, rectangle.Width, rectangle.Height, true, top, ShadowType.Heavy);
		}

		private void DrawVerticalShadow(Rectangle rect, bool right)
		{
			// The right strip is 14 pixels wide just past the rectangle, and the left strip is 4
			// pixels wide just before it. The segments then run from Top − 4 to Bottom + 14, as in
			// DrawHorizontalShadow.
			Rectangle rectangle = right ? new Rectangle(rect.Right, rect.Top, HeavyDocShadowSize, rect.Height) : new Rectangle(rect.Left - LightDocShadowSize, rect.Top, LightDocShadowSize, rect.Height);
			rectangle = new Rectangle(rectangle.Left, rect.Top - LightDocShadowSize, rectangle.Width, (int)Math.Round(this.lightCornerThreshold));
			// The left strip is mirrored so that its strongest column touches the rectangle.
			this.DrawShadow(rectangle, rectangle.Width, rectangle.Height, false, !right, ShadowType.Light);
			int num = (int)Math.Round(this.lightCornerThreshold) - LightDocShadowSize;
			int num2 = (int)Math.Round(this.heavyCornerThreshold) - HeavyDocShadowSize;
			rectangle = new Rectangle(rectangle.Left, rectangle.Bottom, rectangle.Width, rect.Height - num - num2);
			this.DrawShadow(rectangle, rectangle.Width, 1, false, !right, ShadowType.Normal);
			rectangle = new Rectangle(rectangle.Left, rectangle.Bottom, rectangle.Width, (int)Math.Round(this.heavyCornerThreshold));
			this.DrawShadow(rectangle, rectangle.Width, rectangle.Height, false, !right, ShadowType.Heavy);
		}

		/// <summary>
		/// Draws the bottom, right, top and left strips in that order.
		/// </summary>
		public void DrawShadowAroundRectangle(int x1, int y1, int width, int height)
		{
			Rectangle rect = new Rectangle(x1, y1, width, height);
			this.DrawHorizontalShadow(rect, false);
			this.DrawVerticalShadow(rect, true);
			this.DrawHorizontalShadow(rect, true);
			this.DrawVerticalShadow(rect, false);
		}

		/// <summary>
		/// Clears the storage caches before releasing the measuring Graphics.
		/// </summary>
		public void Dispose()
		{
			this.ClearCache();
			this.measure.Dispose();
		}

		public void ClearGroup(string parent, string id)
		{
			this.storage.ClearGroup(parent, id);
		}

		public void ClearCache()
		{
			this.storage.ClearCache();
		}

		/// <summary>
		/// An empty groupId makes the check apply to the parent group itself.
		/// </summary>
		public bool HasGroup(string parentId, string groupId = "", bool iterateAllLevels = false)
		{
			return this.storage.HasGroup(parentId, groupId, iterateAllLevels);
		}

		public void DeleteGroup(string parentId, string groupId)
		{
			this.storage.DeleteGroup(parentId, groupId);
		}

		public IGeometryGroupContext CreateOrFindGroup(IGeometryGroupContext parent, string id)
		{
			return this.storage.CreateOrFindGroup(parent, id, WorldTransform);
		}

		/// <summary>
		/// Returns false with a null context when the group already has content, so the caller can
		/// skip rebuilding it.
		/// </summary>
		public bool CreateOrFindEmptyGroup(IGeometryGroupContext parent, string id, out IGeometryGroupContext context)
		{
			return this.storage.CreateOrFindEmptyGroup(parent, id, out context, WorldTransform);
		}

		public void Present(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
		{
			// EndDraw sits in finally, so a draw that was started is always ended, even when
			// Storage.Draw throws.
			graphics.StartDraw();
			try
			{
				this.storage.Draw(graphics, drawRect, zoom);
			}
			finally
			{
				graphics.EndDraw();
			}
		}

		public void MakeGroupTransparent(string name, byte alpha)
		{
			this.storage.MakeGroupTransparent(name, alpha);
		}

		public RawRectangleF GetBounds()
		{
			return this.storage.GetBounds();
		}
	}
}
