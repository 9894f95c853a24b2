/*
 * Describes a stroke and builds cached GDI+ pens and Direct2D brushes from it. The drawn width
 * comes from Width scaled by a transform's zoom, then adjusted for the view zoom and MinWidth.
 * Transform reuses this instance unless the scaled width changes by 0.1 or more. UpdateZoom must
 * run whenever the view zoom changes, because it recomputes ZoomedWidth and drops the GDI+ pen,
 * which has that width built in.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SharpDX.Direct2D1;
using LineJoin = SharpDX.Direct2D1.LineJoin;

namespace Melnotro.GeometryMaker
{
	public class PenInfo : IDisposable
	{
		/// <summary>
		/// Scaled widths that differ by less than this reuse the existing pen.
		/// </summary>
		private const float PenEpsilon = 0.1f;

		private System.Drawing.Pen gdiPen;

		private SharpDX.Direct2D1.SolidColorBrush dxbrush;
		/// <summary>
		/// Width after the transform's zoom; 0 means Transform has not yet set it.
		/// </summary>
		private float transformedWidth;
		public Color Color { get; set; }

		public DashStyleInfo DashStyle { get; set; }

		public double Width { get; set; }

		public float MinWidth { get; set; }

		public void ClearCache()
		{
			this.dxbrush?.Dispose();
			this.dxbrush = null;
			this.gdiPen?.Dispose();
			this.gdiPen = null;
		}

		public void Dispose()
		{
			this.ClearCache();
		}

		public float ZoomedWidth { get; private set; }

		/// <summary>
		/// Keeps the on-screen width at least MinWidth pixels. Without anti-aliasing the width is
		/// also snapped to whole screen pixels, at least 1. Example: zoom 2, MinWidth 1 and
		/// transformedWidth 0.8 give max(0.5, 0.8) = 0.8, then round(1.6) = 2 pixels, stored as 2 /
		/// 2 = 1.
		/// </summary>
		private void UpdateZoomedWidth()
		{
			if (RenderingSettings.UseAntiAliasing)
			{
				this.ZoomedWidth = Math.Max(this.MinWidth / this.zoom, this.transformedWidth);
			}
			else
			{
				double floatZoomedWidth = Math.Max(this.MinWidth / this.zoom, this.transformedWidth);

				var scaledWidth = (float)Math.Round(this.zoom * floatZoomedWidth);

				if (scaledWidth <= 0)
					scaledWidth = 1;

				this.ZoomedWidth = scaledWidth / this.zoom;
			}
		}

		public LineJoin LineJoin { get; set; } = LineJoin.Round;
		private float zoom = 1;

		private PenInfo(Color color, double width, DashStyleInfo style, LineJoin lineJoin, float minWidth, float transformedWidth)
		{
			this.Color = color;
			this.Width = width;
			this.DashStyle = style;
			this.MinWidth = minWidth;
			this.LineJoin = lineJoin;
			this.transformedWidth = transformedWidth;
			this.UpdateZoomedWidth();
		}

		/// <summary>
		/// transformedWidth starts at 0, so the first Transform call sets it on this instance.
		/// </summary>
		/// <summary>
		/// A pen of the given colour; without a width it draws the thinnest line, without a style
		/// a solid one, and it is never thinner than one pixel.
		/// </summary>
		public PenInfo(Color color, double width = 0, DashStyleInfo dash = DashStyleInfo.Solid)
			: this(color, width, dash, 1f)
		{
		}

		/// <summary>
		/// This constructor does not compute ZoomedWidth, so it stays 0 until Transform or
		/// UpdateZoom runs.
		/// </summary>
		public PenInfo(Color color, double width, DashStyleInfo style, float minWidth)
		{
			this.Color = color;
			this.Width = width;
			this.DashStyle = style;
			this.MinWidth = minWidth;
		}

		public PenInfo Transform(IDrawTransform transform)
		{
			var tw = (float)transform.ApplyZoom(this.Width);

			if (this.transformedWidth == 0)
			{
				this.transformedWidth = tw;
				this.UpdateZoomedWidth();
				return this;
			}
			// A width within 0.1 of the current one keeps this instance and its cached pen and
			// brush.
			if (Math.Abs(transformedWidth - tw) < PenInfo.PenEpsilon)
				return this;

			// The new instance starts at zoom 1 with empty caches until UpdateZoom is called on
			// it.
			return new PenInfo(this.Color, this.Width, this.DashStyle, this.LineJoin, this.MinWidth, tw);
		}

		public void UpdateZoom(float zoom)
		{
			this.zoom = zoom;
			this.UpdateZoomedWidth();
			// Only the GDI+ pen is dropped; the brush depends on colour alone.
			this.gdiPen?.Dispose();
			this.gdiPen = null;
		}

		private System.Drawing.Drawing2D.LineJoin GetGdiLineJoin()
		{
			switch (this.LineJoin)
			{
				case LineJoin.Round:
					return System.Drawing.Drawing2D.LineJoin.Round;
				case LineJoin.Bevel:
					return System.Drawing.Drawing2D.LineJoin.Bevel;
				case LineJoin.Miter:
					return System.Drawing.Drawing2D.LineJoin.Miter;
				// Direct2D's MiterOrBevel maps to GDI+ MiterClipped; any unlisted join becomes
				// Round.
				case LineJoin.MiterOrBevel:
					return System.Drawing.Drawing2D.LineJoin.MiterClipped;
				default:
					return System.Drawing.Drawing2D.LineJoin.Round;
			}
		}

		#region GDI Rendering

		/// <summary>
		/// Built once and reused until ClearCache, UpdateZoom or MakeTransparent drops it.
		/// </summary>
		public System.Drawing.Pen ToGDIPen()
		{
			if (this.gdiPen == null)
			{
				this.gdiPen = new System.Drawing.Pen(this.Color)
				{
					Width = this.ZoomedWidth,
					DashStyle = DashStyleInfoHelper.ToGdiDashStyle(this.DashStyle),
					LineJoin = this.GetGdiLineJoin(),
					EndCap = System.Drawing.Drawing2D.LineCap.Round,
					StartCap = System.Drawing.Drawing2D.LineCap.Round
				};
			}

			return this.gdiPen;
		}

		#endregion

		#region DirectX rendering

		/// <summary>
		/// Created against the first render target passed in. Later calls return that brush
		/// whatever target they pass, until the cache is cleared.
		/// </summary>
		public SharpDX.Direct2D1.SolidColorBrush ToDirectXBrush(RenderTarget d2dRenderTarget)
		{
			if (this.dxbrush == null)
			{
				this.dxbrush = new SharpDX.Direct2D1.SolidColorBrush(d2dRenderTarget, ColorUtils.ToDirectXColor(this.Color));
			}
			return this.dxbrush;
		}

		public StrokeStyleProperties GetDirectXProperties()
		{
			return new StrokeStyleProperties()
			{
				DashCap = CapStyle.Round,
				DashOffset = 10,
				DashStyle = DashStyleInfoHelper.ToDirectXDashStyle(this.DashStyle),
				EndCap = CapStyle.Round,
				LineJoin = this.LineJoin,
				MiterLimit = 1000,
				StartCap = CapStyle.Round
			};
		}
		#endregion


		/// <summary>
		/// Only lowers alpha, never raises it. The cached pen and brush are dropped so they are
		/// rebuilt with the new colour.
		/// </summary>
		public void MakeTransparent(byte alpha)
		{
			if (this.Color.A > alpha)
			{
				this.Color = Color.FromArgb(alpha, this.Color);
				this.ClearCache();
			}
		}
	}
}
