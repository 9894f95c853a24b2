using System;
using System.Collections.Generic;
using System.Drawing;
using Melnotro.GeometryMaker.GeometryItem;
using SharpDX.Mathematics.Interop;
using Point = System.Windows.Point;

namespace Melnotro.GeometryMaker
{
	/// <summary>
	/// Records drawing calls as geometry items of one group. Coordinates pass through the group's
	/// world transform and the transforms pushed on top of it; items added while a clip is pushed
	/// carry that clip (in output coordinates).
	/// </summary>
	public class GeometryGroupContext : IGeometryGroupContext
	{
		private readonly StackTransform transform = new StackTransform();
		private RawRectangleF? clip;

		public GeometryGroupContext(GeometryItemsGroup group, IDrawTransform worldTransform)
		{
			Group = group;
			if (worldTransform != null)
				transform.Add(worldTransform);
		}

		public GeometryItemsGroup Group { get; }

		public IDrawTransform WorldTransform => transform;

		private void Add(GeometryItemBase item)
		{
			item.Clip = clip;
			Group.AddItem(item);
		}

		public void DrawArc(PenInfo pen, double x, double y, double width, double height, double startAngle, double endAngle)
		{
			Add(new ArcGeometryItem(pen, x, y, width, height, startAngle, endAngle, transform));
		}

		/// <summary>
		/// (x, y) is the centre; width and height are the full sizes.
		/// </summary>
		public void DrawEllipse(PenInfo pen, double x, double y, double width, double height)
		{
			Add(new RoundedRectangleGeometryItem(pen, null, x, y, width, height, width / 2, height / 2, false, transform));
		}

		public void FillEllipse(BrushInfo brush, double x, double y, double width, double height)
		{
			Add(new RoundedRectangleGeometryItem(null, brush, x, y, width, height, width / 2, height / 2, false, transform));
		}

		public void DrawImage(Image image, double x1, double y1, double x2, double y2, double alpha, bool ownImage)
		{
			Add(new ImageGeometryItem(image, x1, y1, x2, y2, alpha, transform, ownImage));
		}

		public void DrawImage(Image image, List<RectangleD> source, List<RectangleD> dest, double alpha, bool ownImage)
		{
			var coords = new ImageGeometryCoords();
			for (int i = 0; i < source.Count && i < dest.Count; i++)
				coords.Add(source[i], dest[i], transform);
			Add(new ImageGeometryItem((Bitmap)image, coords, alpha, ownImage));
		}

		public void DrawLine(PenInfo pen, double x1, double y1, double x2, double y2)
		{
			Add(new LinesGeometryItem(pen, x1, y1, x2, y2, transform));
		}

		public void DrawLines(PenInfo pen, Point[] points)
		{
			Add(new LinesGeometryItem(pen, points, transform));
		}

		public void DrawPolygon(PenInfo pen, Point[] points)
		{
			Add(new PolyGeometryItem(pen, null, points, transform));
		}

		public void FillPolygon(BrushInfo brush, Point[] points)
		{
			Add(new PolyGeometryItem(null, brush, points, transform));
		}

		public void DrawRectangle(PenInfo pen, double x1, double y1, double x2, double y2)
		{
			DrawRoundedRectangle(pen, x1, y1, x2, y2, 0, 0);
		}

		public void FillRectangle(BrushInfo brush, double x1, double y1, double x2, double y2)
		{
			FillRoundedRectangle(brush, x1, y1, x2, y2, 0, 0);
		}

		public void DrawRoundedRectangle(PenInfo pen, double x1, double y1, double x2, double y2, double cornerXRadius, double cornerYRadius)
		{
			Add(new RoundedRectangleGeometryItem(pen, null, (x1 + x2) / 2, (y1 + y2) / 2, x2 - x1, y2 - y1,
				cornerXRadius, cornerYRadius, false, transform));
		}

		public void FillRoundedRectangle(BrushInfo brush, double x1, double y1, double x2, double y2, double cornerXRadius, double cornerYRadius)
		{
			Add(new RoundedRectangleGeometryItem(null, brush, (x1 + x2) / 2, (y1 + y2) / 2, x2 - x1, y2 - y1,
				cornerXRadius, cornerYRadius, false, transform));
		}

		public void FillFixedRectangle(BrushInfo brush, double xc, double yc, double width, double height)
		{
			Add(new RoundedRectangleGeometryItem(null, brush, xc, yc, width, height, 0, 0, true, transform));
		}

		public void DrawFixedRectangle(PenInfo pen, double xc, double yc, double width, double height)
		{
			Add(new RoundedRectangleGeometryItem(pen, null, xc, yc, width, height, 0, 0, true, transform));
		}

		public void DrawString(string s, FontInfo font, BrushInfo brush, double x, double y)
		{
			Add(new TextGeometryItem(s, font, brush, x, y, transform));
		}

		public void DrawGeometryItem(GeometryItemBase item)
		{
			Add(item);
		}

		/// <summary>
		/// The clip is given in world coordinates; a nested clip is intersected with the outer one.
		/// </summary>
		public IDisposable PushClip(int x1, int y1, int x2, int y2)
		{
			var p1 = transform.ApplyCoord(x1, y1);
			var p2 = transform.ApplyCoord(x2, y2);
			var rect = new RawRectangleF((float)Math.Min(p1.X, p2.X), (float)Math.Min(p1.Y, p2.Y),
				(float)Math.Max(p1.X, p2.X), (float)Math.Max(p1.Y, p2.Y));
			var previous = clip;
			clip = previous.HasValue ? RawRectangleFHelper.Intersect(previous.Value, rect) : rect;
			return new EventDisposible(() => clip = previous);
		}

		public IDisposable PushTransform(IDrawTransform drawTransform)
		{
			return transform.Push(drawTransform);
		}
	}
}
