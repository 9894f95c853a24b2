/*
 * Draws one schematic sheet entry as a filled, outlined polygon plus its text label. DoDraw takes
 * the entry's stored arrow style and, when the show-direction preference is on, replaces it based
 * on the IO type and side; DrawEntry then picks one of four shape builders by arrow kind. Each
 * builder lays out its points in local coordinates, with the entry's location at x = 0 and the
 * shape running along +x for the symbol width. For right and bottom sides the shape is shifted
 * left, for top and bottom sides it is rotated by 90, and then it is moved to the location.
 * Harness entries get a shadowed, harness-coloured fill; all others are filled and outlined in the
 * entry's own colours, after which the label is drawn unless the context is optimized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
	public class SheetEntryDrawGraphObject : BasicEntryDrawGraphObject
	{
		/// <summary>
		/// Reduces any arrow style to one of the four values the shape builders test: Unspecified,
		/// Input, Output, and BusInput, which marks a shape that points at both ends. For top and
		/// bottom sides, Input and Output are swapped before that reduction. Because the swap comes
		/// first, styles reached through the second switch are never swapped: HiZ on the top side
		/// becomes Input, and OpenEmitterIn becomes Output on any side.
		/// </summary>
		private Rt_Schematic.TPortArrowStyle ConvertStyleToLeftRight(Rt_Schematic.TPortArrowStyle value, Rt_Schematic.TLeftRightSide side)
		{
			var style = value;
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom || side == Rt_Schematic.TLeftRightSide.eLeftRightSideTop)
			{
				switch (style)
				{
					case Rt_Schematic.TPortArrowStyle.ef_PortIsInput:
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsOutput;
						break;
					case Rt_Schematic.TPortArrowStyle.ef_PortIsOutput:
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsInput;
						break;
				}
			}
			switch (style)
			{
				case Rt_Schematic.TPortArrowStyle.ef_PortIsOpenEmitterOut:
					style = Rt_Schematic.TPortArrowStyle.ef_PortIsUnspecified;
					break;
				case Rt_Schematic.TPortArrowStyle.ef_PortIsOpenEmitterIn:
					style = Rt_Schematic.TPortArrowStyle.ef_PortIsOutput;
					break;
				case Rt_Schematic.TPortArrowStyle.ef_PortIsHiZ:
					style = Rt_Schematic.TPortArrowStyle.ef_PortIsInput;
					break;
				case Rt_Schematic.TPortArrowStyle.ef_PortIsBidirectional:
					style = Rt_Schematic.TPortArrowStyle.f_PortIsBusInput;
					break;
			}
			return style;
		}

		/// <summary>
		/// Draws a shadow copy of the polygon first and the real polygon second, so the real shape
		/// paints over the shadow. With the harness-colour preference on, the fill is the harness
		/// colour lightened by 40 and the border is that fill darkened by 100. When the entry has
		/// an owner sheet symbol, both colours are passed through GetDrawingColorForObject against
		/// the owner's area colour. Without the preference, the entry's own area and line colours
		/// are used.
		/// </summary>
		private void DrawPolyWithHarnessStyle(ISchPainterContext context, DrawObjectInfo drawObject, ISchSheetEntry entry, List<Point> poly)
		{
			System.Drawing.Color background;
			System.Drawing.Color borderColor;
			if (context.Preferences.Get_UseHarnessColor())
			{
				background = ColorManager.ApplyLight(ColorManager.FromDelphiColor(entry.GetState_HarnessColor()), 40);
				borderColor = ColorManager.ApplyDark(background, 100);
				var ownerSheetSymbol = entry.GetState_OwnerSheetSymbol();
				if (ownerSheetSymbol != null)
				{
					var ownerAreaColor = ColorManager.FromDelphiColor(ownerSheetSymbol.GetState_AreaColor());
					background = GetDrawingColorForObject(drawObject, context, background, ownerAreaColor);
					borderColor = GetDrawingColorForObject(drawObject, context, borderColor, ownerAreaColor);
				}
			}
			else
			{
				background = ColorManager.FromDelphiColor(entry.GetState_AreaColor());
				borderColor = ColorManager.FromDelphiColor(entry.GetState_Color());
			}
			// The shadow tints are derived from the fill mixed with the shadow base at 60; both
			// tints use alpha 125, so whatever lies below shows through them.
			System.Drawing.Color color = ColorManager.ModifyColor(60, background, GetDrawingColorForObject(drawObject, context, ColorManager.ShadowBase));
			System.Drawing.Color transColor = System.Drawing.Color.FromArgb(125, ColorManager.ApplyLight(color, 80));
			System.Drawing.Color transBackground = System.Drawing.Color.FromArgb(125, ColorManager.ApplyLight(color, 100));
			var transBorderPen = GetPenInfo(context, transColor);
			var transBackgroundBrush = GetBrushInfo(context, transBackground);
			// The caller's list is shifted in place to make the shadow. It must be shifted back
			// before the second ToArray, or the real shape would be drawn at the shadow's offset.
			poly.PointListMoveBy(50000, -100000);
			Point[] transInfo = poly.ToArray();
			FillPolygon(context, transBackgroundBrush, transInfo);
			DrawPolygon(context, transBorderPen, transInfo);
			poly.PointListMoveBy(-50000, 100000);
			var borderPen = GetPenInfo(context, borderColor);
			var backgroundBrush = GetBrushInfo(context, background);
			Point[] drawingInfo = poly.ToArray();
			FillPolygon(context, backgroundBrush, drawingInfo);
			DrawPolygon(context, borderPen, drawingInfo);
		}

		/// <summary>
		/// The shape is 2 × 400000 tall, and each pointed end is half the symbol width long. Traced
		/// with a symbol width of 1000000 (h = 500000): Output gives a triangle from x = 0 with its
		/// tip at 500000. Input gives a tip at 0 with its base at 500000. BusInput gives two tips,
		/// at 0 and 1000000. Unspecified gives a rectangle 1000000 long. sizeCorr tracks the extent
		/// along x: 500000, 500000, 1000000 and 1000000 in these cases.
		/// </summary>
		private void DrawEntryTriangle(ISchPainterContext context, DrawObjectInfo drawObject, ISchSheetEntry entry, Rt_Schematic.TPortArrowStyle style, Rt_Schematic.TLeftRightSide side)
		{
			const int width = 400000;
			var halfSize = entry.GetState_SymbolWidth() / 2;
			var actualStyle = ConvertStyleToLeftRight(style, side);
			var location = entry.GetState_Location();
			List<Point> poly = new List<Point>();
			int sizeCorr;
			// Output and bus start with a closed right-pointing triangle whose base is at x = 0;
			// other styles start with just a flat edge.
			if (actualStyle == Rt_Schematic.TPortArrowStyle.f_PortIsBusInput || actualStyle == Rt_Schematic.TPortArrowStyle.ef_PortIsOutput)
			{
				poly.Add(new Point(0, -width));
				poly.Add(new Point(0, width));
				poly.Add(new Point(halfSize, 0));
				poly.Add(new Point(0, -width));
				sizeCorr = halfSize;
			}
			else
			{
				poly.Add(new Point(0, width));
				poly.Add(new Point(0, -width));
				sizeCorr = 0;
			}
			// Input and bus push the points built so far right by h and then add a left-pointing
			// tip at the origin.
			if (actualStyle == Rt_Schematic.TPortArrowStyle.f_PortIsBusInput || actualStyle == Rt_Schematic.TPortArrowStyle.ef_PortIsInput)
			{
				poly.PointListMoveBy(halfSize, 0);
				poly.Add(new Point(halfSize, -width));
				poly.Add(new Point(0, 0));
				poly.Add(new Point(halfSize, width));
				sizeCorr += halfSize;
			}
			else
			{
				// Only Unspecified reaches this branch with neither end pointed; it is stretched
				// to 2h so it keeps the same length as a bus shape.
				if (actualStyle != Rt_Schematic.TPortArrowStyle.f_PortIsBusInput && actualStyle != Rt_Schematic.TPortArrowStyle.ef_PortIsOutput)
				{
					poly.PointListMoveBy(halfSize * 2, 0);
					sizeCorr += halfSize * 2;
				}
				poly.Add(new Point(0, -width));
				poly.Add(new Point(0, width));
			}
			// For right and bottom sides the shape is shifted left by its own length, so it ends
			// at the location instead of starting there.
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideRight || side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
			{
				poly.PointListMoveBy(-sizeCorr, 0);
			}
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideTop || side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
			{
				poly.PointListRotate(0, 0, Rt_Schematic.TRotationBy90.eRotate90);
			}
			poly.PointListMoveBy(location.X, location.Y);
			if (entry.GetState_IsHarnessObject())
			{
				DrawPolyWithHarnessStyle(context, drawObject, entry, poly);
				return;
			}
			Point[] drawingInfo = poly.ToArray();
			FillPolygon(context, GetBrushInfo(context, entry.GetState_AreaColor()), drawingInfo);
			DrawPolygon(context, GetPenInfo(context, entry.GetState_Color()), drawingInfo);
		}

		/// <summary>
		/// Builds the outline of an open arrowhead (two strokes meeting at a tip) with its tip at
		/// (width, 0), total spread height and stroke thickness. arrowAngle is the slope of the
		/// upper stroke. The first point sits on the inner edge of that stroke at y = thickness /
		/// 2. The end of the stroke is rounded by 181 points on a half circle of radius thickness /
		/// 2. The upper half is then mirrored across the x axis in reverse order, so the outline
		/// carries on around the lower stroke, and the list ends with twice the upper count. For
		/// example, with height 800000, width 400000 and thickness 200000, the angle is 45°,
		/// offsetTopCap is 282842 and the first point is (17158, 100000).
		/// </summary>
		private List<Point> CreateArrow(int height, int width, int thickness)
		{
			var arrow = new List<Point>();
			var halfHeight = height / 2;
			var halfThickness = thickness / 2;

			double arrowAngle = Math.Atan2((double)halfHeight, width);
			int offsetTopCap = (int)(thickness / Math.Sin(arrowAngle));
			arrow.Add(new Point(width - offsetTopCap - (int)(halfThickness / Math.Tan(arrowAngle)), halfThickness));

			var arcCenterY = halfHeight - halfThickness;
			var arcStartX = width - offsetTopCap / 2 - (int)(arcCenterY / Math.Tan(arrowAngle));

			int i, count;
			for (i = 180; i >= 0; i--)
			{
				double phi = 1.0 * i / 180 * Math.PI + Math.PI / 2 - arrowAngle;
				arrow.Add(new Point(arcStartX + (int)(halfThickness * Math.Cos(phi)), arcCenterY + (int)(halfThickness * Math.Sin(phi))));
			}

			// The tip is appended last in the upper half, so after mirroring it appears twice in a
			// row.
			arrow.Add(new Point(width, 0));
			count = arrow.Count;
			for (i = 0; i < count; ++i)
			{
				var point = arrow[count - i - 1];
				arrow.Add(new Point(point.X, -point.Y));
			}

			return arrow;
		}

		/// <summary>
		/// Each arrowhead is a third of the symbol width long, and the whole shape spans 0 to 3 ×
		/// width. A flat end uses a half-height of 100000, matching half of the 200000 stroke
		/// thickness given to CreateArrow, so flat ends line up with the edges of the arrow
		/// strokes.
		/// </summary>
		private void DrawEntryArrow(ISchPainterContext context, DrawObjectInfo drawObject, ISchSheetEntry entry, Rt_Schematic.TPortArrowStyle style, Rt_Schematic.TLeftRightSide side)
		{
			var width = entry.GetState_SymbolWidth() / 3;
			const int height = 100000;
			var actualStyle = ConvertStyleToLeftRight(style, side);
			var location = entry.GetState_Location();
			var poly = new List<Point>();
			if (actualStyle == Rt_Schematic.TPortArrowStyle.f_PortIsBusInput || actualStyle == Rt_Schematic.TPortArrowStyle.ef_PortIsOutput)
			{
				var arrow = CreateArrow(800000, width, 200000);
				arrow.PointListMoveBy(width*2, 0);
				poly.AddRange(arrow);
			}
			else
			{
				poly.Add(new Point(width * 3, height));
				poly.Add(new Point(width * 3, -height));
			}
			if (actualStyle == Rt_Schematic.TPortArrowStyle.f_PortIsBusInput || actualStyle == Rt_Schematic.TPortArrowStyle.ef_PortIsInput)
			{
				var arrow = CreateArrow(800000, width, 200000);
				// The second arrowhead is mirrored, shifted by one width, and appended back to
				// front. This keeps the outline running in one direction instead of crossing
				// itself.
				arrow.PointListMirrorVert(0);
				arrow.PointListMoveBy(width, 0);
				for (int i = arrow.Count - 1; i >= 0; --i)
				{
					poly.Add(arrow[i]);
				}
			}
			else
			{
				poly.Add(new Point(0, -height));
				poly.Add(new Point(0, height));
			}

			// Unlike the triangle shape, this always shifts by the full symbol width, whatever the
			// style.
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideRight || side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
			{
				poly.PointListMoveBy(-entry.GetState_SymbolWidth(), 0);
			}
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideTop || side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
			{
				poly.PointListRotate(0, 0, Rt_Schematic.TRotationBy90.eRotate90);
			}
			poly.PointListMoveBy(location.X, location.Y);

			if (entry.GetState_IsHarnessObject())
			{
				DrawPolyWithHarnessStyle(context, drawObject, entry, poly);
				return;
			}
			Point[] drawingInfo = poly.ToArray();
			FillPolygon(context, GetBrushInfo(context, entry.GetState_AreaColor()), drawingInfo);
			DrawPolygon(context, GetPenInfo(context, entry.GetState_Color()), drawingInfo);
		}

		/// <summary>
		/// Every end is drawn as a V whose arms run 400000 along x and 400000 up and down. A
		/// pointing end puts the tip at the outer edge: x = symbolWidth for Output and bus, x = 0
		/// for Input and bus. A non-pointing end instead gets a notch cut 400000 inward.
		/// </summary>
		private void DrawEntryArrowTail(ISchPainterContext context, DrawObjectInfo drawObject, ISchSheetEntry entry, Rt_Schematic.TPortArrowStyle style, Rt_Schematic.TLeftRightSide side)
		{
			const int height = 400000;
			const int width = 400000;
			var symbolWidth = entry.GetState_SymbolWidth();
			var actualStyle = ConvertStyleToLeftRight(style, side);
			var location = entry.GetState_Location();
			var poly = new List<Point>();

			if (actualStyle == Rt_Schematic.TPortArrowStyle.f_PortIsBusInput || actualStyle == Rt_Schematic.TPortArrowStyle.ef_PortIsOutput)
			{
				poly.Add(new Point(symbolWidth - width, height));
				poly.Add(new Point(symbolWidth, 0));
				poly.Add(new Point(symbolWidth - width, -height));
			}
			else
			{
				poly.Add(new Point(symbolWidth, height));
				poly.Add(new Point(symbolWidth - width, 0));
				poly.Add(new Point(symbolWidth, -height));
			}
			if (actualStyle == Rt_Schematic.TPortArrowStyle.f_PortIsBusInput || actualStyle == Rt_Schematic.TPortArrowStyle.ef_PortIsInput)
			{
				poly.Add(new Point(width, -height));
				poly.Add(new Point(0, 0));
				poly.Add(new Point(width, height));
			}
			else
			{
				poly.Add(new Point(0, -height));
				poly.Add(new Point(width, 0));
				poly.Add(new Point(0, height));
			}
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideRight || side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
			{
				poly.PointListMoveBy(-symbolWidth, 0);
			}
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideTop || side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
			{
				poly.PointListRotate(0, 0, Rt_Schematic.TRotationBy90.eRotate90);
			}
			poly.PointListMoveBy(location.X, location.Y);

			if (entry.GetState_IsHarnessObject())
			{
				DrawPolyWithHarnessStyle(context, drawObject, entry, poly);
				return;
			}
			Point[] drawingInfo = poly.ToArray();
			FillPolygon(context, GetBrushInfo(context, entry.GetState_AreaColor()), drawingInfo);
			DrawPolygon(context, GetPenInfo(context, entry.GetState_Color()), drawingInfo);
		}

		/// <summary>
		/// Same point layout as the tail shape, except that ends which do not point are flat edges
		/// instead of notches.
		/// </summary>
		private void DrawEntryRectAndTri(ISchPainterContext context, DrawObjectInfo drawObject, ISchSheetEntry entry, Rt_Schematic.TPortArrowStyle style, Rt_Schematic.TLeftRightSide side)
		{
			const int height = 400000;
			const int width = 400000;
			var symbolWidth = entry.GetState_SymbolWidth();
			var actualStyle = ConvertStyleToLeftRight(style, side);
			var location = entry.GetState_Location();
			var poly = new List<Point>();

			if (actualStyle == Rt_Schematic.TPortArrowStyle.f_PortIsBusInput || actualStyle == Rt_Schematic.TPortArrowStyle.ef_PortIsOutput)
			{
				poly.Add(new Point(symbolWidth - width, height));
				poly.Add(new Point(symbolWidth, 0));
				poly.Add(new Point(symbolWidth - width, -height));
			}
			else
			{
				poly.Add(new Point(symbolWidth, height));
				poly.Add(new Point(symbolWidth, -height));
			}
			if (actualStyle == Rt_Schematic.TPortArrowStyle.f_PortIsBusInput || actualStyle == Rt_Schematic.TPortArrowStyle.ef_PortIsInput)
			{
				poly.Add(new Point(width, -height));
				poly.Add(new Point(0, 0));
				poly.Add(new Point(width, height));
			}
			else
			{
				poly.Add(new Point(0, -height));
				poly.Add(new Point(0, height));
			}
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideRight || side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
			{
				poly.PointListMoveBy(-symbolWidth, 0);
			}
			if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideTop || side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
			{
				poly.PointListRotate(0, 0, Rt_Schematic.TRotationBy90.eRotate90);
			}
			poly.PointListMoveBy(location.X, location.Y);

			if (entry.GetState_IsHarnessObject())
			{
				DrawPolyWithHarnessStyle(context, drawObject, entry, poly);
				return;
			}
			Point[] drawingInfo = poly.ToArray();
			FillPolygon(context, GetBrushInfo(context, entry.GetState_AreaColor()), drawingInfo);
			DrawPolygon(context, GetPenInfo(context, entry.GetState_Color()), drawingInfo);
		}

		/// <summary>
		/// Harness entries are always drawn as BusInput, which overrides any direction chosen in
		/// DoDraw. Any arrow kind other than the three listed falls through to the
		/// rectangle-and-triangle shape.
		/// </summary>
		private void DrawEntry(ISchPainterContext context, DrawObjectInfo drawObject, ISchSheetEntry entry, Rt_Schematic.TPortArrowStyle style, Rt_Schematic.TLeftRightSide side)
		{
			var arrowKind = entry.GetState_ArrowKind();
			var actualStyle = style;
			if (entry.GetState_IsHarnessObject())
			{
				actualStyle = Rt_Schematic.TPortArrowStyle.f_PortIsBusInput;
			}
			switch (arrowKind)
			{
				case Rt_Schematic.TArrowKind.eArrowTriangle:
					DrawEntryTriangle(context, drawObject, entry, actualStyle, side);
					break;
				case Rt_Schematic.TArrowKind.eArrowClassic:
					DrawEntryArrow(context, drawObject, entry, actualStyle, side);
					break;
				case Rt_Schematic.TArrowKind.eArrowTail:
					DrawEntryArrowTail(context, drawObject, entry, actualStyle, side);
					break;
				default:
					DrawEntryRectAndTri(context, drawObject, entry, actualStyle, side);
					break;
			}

			// In optimized mode only the shape is drawn and the label is skipped.
			if (context.Settings.Optimized)
			{
				return;
			}

			// Vertical entries draw text rotated by 90. It is placed symbolWidth + 500000 from the
			// location along y, and moved by half the text height along x. For example, with
			// location.Y = 1000000 and symbolWidth = 2000000 on the top side, positionY is
			// 3500000; on the bottom side it is -1500000, with right alignment.
			if (entry.IsVertical())
			{
				var location = entry.GetState_Location();
				var symbolWidth = entry.GetState_SymbolWidth();
				var fontId = entry.GetState_TextFontID();
				var font = GetFontInfo(context, fontId);
				var text = entry.GetState_DisplayString();
				var size = MeasureString(context, text, font, false);

				var halfHeight = size.Height/2;
				int positionY;
				TextAlignment alignment;
				if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideTop)
				{
					positionY = location.Y + (symbolWidth + 500000);
					alignment = TextAlignment.NoUpdateCp;
				}
				else
				{
					positionY = location.Y - (symbolWidth + 500000);
					alignment = TextAlignment.Right;
				}
				var positionX = location.X + halfHeight;

				var color = GetDrawingColorForObject(drawObject, context,
					ColorManager.FromDelphiColor(entry.GetState_TextColor()),
					ColorManager.FromDelphiColor(entry.GetState_AreaColor()));
				DrawTextWithOverline(context, positionX, positionY, text, font, color,
					alignment.Or(TextAlignment.Bottom), Rt_Schematic.TRotationBy90.eRotate90);
			}
			else
			{
				var location = entry.GetState_Location();
				var symbolWidth = entry.GetState_SymbolWidth();
				var fontId = entry.GetState_TextFontID();
				var font = GetFontInfo(context, fontId);
				// A font not already marked vertical by the font manager is replaced with its
				// eRotate0 rotation before measuring, so the measured size matches the drawn text.
				if (!context.FontManager.IsFontVertical(fontId))
				{
					font = font.GetRotated(SchematicConstants.RotateBy90Angle[Rt_Schematic.TRotationBy90.eRotate0]);
				}
				var text = entry.GetState_DisplayString();
				var size = MeasureString(context, text, font, false);
				
				var halfHeight = size.Height / 2;
				int positionX;
				TextAlignment alignment;
				// On the right side the label sits left of the entry, right-aligned so that it
				// ends symbolWidth + 500000 from the location; on other sides it starts that far
				// to the right.
				if (side == Rt_Schematic.TLeftRightSide.eLeftRightSideRight)
				{
					positionX = location.X - (symbolWidth + 500000);
					alignment = TextAlignment.Right;
				}
				else
				{
					positionX = location.X + (symbolWidth + 500000);
					alignment = TextAlignment.NoUpdateCp;
				}
				var positionY = location.Y - halfHeight;
				
				var color = GetDrawingColorForObject(drawObject, context,
					ColorManager.FromDelphiColor(entry.GetState_TextColor()),
					ColorManager.FromDelphiColor(entry.GetState_AreaColor()));
				DrawTextWithOverline(context, positionX, positionY, text, font, color,
					alignment.Or(TextAlignment.Bottom), Rt_Schematic.TRotationBy90.eRotate0);
			}
		}

		/// <summary>
		/// Objects that are not sheet entries are skipped without drawing.
		/// </summary>
		public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
		{
			var sheetEntry = graphicalObject.DrawObj as ISchSheetEntry;
			if (sheetEntry == null)
			{
				return;
			}

			var style = sheetEntry.GetState_Style();
			var entryType = sheetEntry.GetState_IOType();
			var side = sheetEntry.GetState_Side();
			// With direction display on, the stored style is replaced from the IO type and side;
			// any other IO type or side keeps the stored style. This runs before
			// ConvertStyleToLeftRight, which swaps Input and Output again for top and bottom. So
			// an Input entry on the top side is set to Output here and becomes Input inside the
			// shape builders.
			if (context.Preferences.Get_ShowSheetEntryDirection())
			{
				if (!sheetEntry.IsVertical())
				{
					if (entryType == Rt_Schematic.TPortIO.ePortBidirect)
					{
						style = Rt_Schematic.TPortArrowStyle.f_PortIsBusInput;
					}
					else if (entryType == Rt_Schematic.TPortIO.ePortInput && side == Rt_Schematic.TLeftRightSide.eLeftRightSideRight)
					{
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsOutput;
					}
					else if (entryType == Rt_Schematic.TPortIO.ePortOutput && side == Rt_Schematic.TLeftRightSide.eLeftRightSideLeft)
					{
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsOutput;
					}
					else if (entryType == Rt_Schematic.TPortIO.ePortOutput && side == Rt_Schematic.TLeftRightSide.eLeftRightSideRight)
					{
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsInput;
					}
					else if (entryType == Rt_Schematic.TPortIO.ePortInput && side == Rt_Schematic.TLeftRightSide.eLeftRightSideLeft)
					{
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsInput;
					}
				}
				else
				{
					if (entryType == Rt_Schematic.TPortIO.ePortBidirect)
					{
						style = Rt_Schematic.TPortArrowStyle.f_PortIsBusInput;
					}
					else if (entryType == Rt_Schematic.TPortIO.ePortInput && side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
					{
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsInput;
					}
					else if (entryType == Rt_Schematic.TPortIO.ePortOutput && side == Rt_Schematic.TLeftRightSide.eLeftRightSideTop)
					{
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsInput;
					}
					else if (entryType == Rt_Schematic.TPortIO.ePortOutput && side == Rt_Schematic.TLeftRightSide.eLeftRightSideBottom)
					{
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsOutput;
					}
					else if (entryType == Rt_Schematic.TPortIO.ePortInput && side == Rt_Schematic.TLeftRightSide.eLeftRightSideTop)
					{
						style = Rt_Schematic.TPortArrowStyle.ef_PortIsOutput;
					}
				}
			}

			DrawEntry(context, graphicalObject, sheetEntry, style, side);
		}
	}
}
