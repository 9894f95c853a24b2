/*
 * Moves a module entry along the edge of its parent module while keeping it clear of the other
 * entries docked on the same side. Execute splits the work by side: horizontal sides move along Y
 * and the others along X. Each path first pushes the entry past any overlapping neighbours in the
 * drag direction. Near a corner the CorrectBy methods may turn the entry onto the adjacent side.
 * If no spot fits there within the parent, the parent grows one grid step at a time and the entry
 * stays on its own side. DragItemImpl is the only method that writes the dragged entry's side and
 * offset.
 */
using System;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Implementation.Editing;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Special
{
	public class ModuleEntryDragBehaviour : BehaviourBase<ModuleEntryDocumentItem>
	{
		/// <summary>
		/// Snaps each new parent corner to the grid while the module grows.
		/// </summary>
		readonly IGridSnappingSevice gridSnappingSevice = new GridSnappingSevice();


		/// <summary>
		/// location is the proposed top-left corner of the entry, and dock is the side it is
		/// dragged along.
		/// </summary>
		public void Execute(Point location, Dock dock)
		{
			DragItem(Container, Container.Parent as ModuleDocumentItem, location, dock);
		}


		/// <summary>
		/// Slides bounds by (deltaX, deltaY) until no neighbour overlaps it, then returns the moved
		/// copy. If both deltas are zero and there is an overlap, the loop never ends, so both drag
		/// paths return early on a zero delta. Example: bounds that overlap a neighbour by 12 with
		/// deltaY 5 move to 5, then 10, then 15, and stop once clear.
		/// </summary>
		static Rect CorrectBoundsByNeighborhood(ModuleEntryDocumentItem[] neighborhood, Rect bounds, double deltaX, double deltaY)
		{
			while (neighborhood.Any(i => i.GetBounds().IntersectsWith(bounds)))
			{
				bounds.Offset(deltaX, deltaY);
			}

			return bounds;
		}


		/// <summary>
		/// Turns a bottom-docked entry to the right side when location.X is within half a vertical
		/// entry width of the parent's right edge or past it. It turns the entry to the left side
		/// when location.X lies at least that far beyond the left edge. In both cases the new spot
		/// is one horizontal entry height plus delta above the parent's bottom.
		/// </summary>
		CorrectionResult CorrectByBottomDockCorners(ModuleEntryDocumentItem item, Point location, Dock dock,
			double delta)
		{
			var result = new CorrectionResult(location, dock);

			var parentBounds = item.Parent.GetBounds();

			var itemWidth = RenderingDefaults.ModuleEntry.HorizontalSize.Width;
			var itemHeight = RenderingDefaults.ModuleEntry.HorizontalSize.Height;

			if ((parentBounds.BottomRight - location).X <= RenderingDefaults.ModuleEntry.VerticalSize.Width / 2.0)
			{
				var correctedLocation = new Point(parentBounds.BottomRight.X, parentBounds.BottomRight.Y - itemHeight - delta);
				result = new CorrectionResult(correctedLocation, Dock.Right);
			}

			if ((location - parentBounds.BottomLeft).X <= -RenderingDefaults.ModuleEntry.VerticalSize.Width / 2.0)
			{
				var correctedLocation = new Point(parentBounds.BottomLeft.X - itemWidth,
					parentBounds.BottomLeft.Y - itemHeight - delta);
				result = new CorrectionResult(correctedLocation, Dock.Left);
			}

			return result;
		}


		/// <summary>
		/// delta is the inset from the parent's corner where an entry lands after turning: the grid
		/// size minus half a vertical entry width, rounded to two decimals. Example: grid 10 and
		/// width 6 give delta 7. The grid size comes from the entry's document, or from the
		/// parent's document when the entry has none. Any side other than Right, Bottom or Top is
		/// handled as Left.
		/// </summary>
		CorrectionResult CorrectByCorner(ModuleEntryDocumentItem item, Point location, Dock dockSide)
		{
			var widthOffset = RenderingDefaults.ModuleEntry.VerticalSize.Width;
			var delta = Math.Round((item.Document?.DocumentOptions.GridSize ?? item.Parent.Document.DocumentOptions.GridSize) - widthOffset / 2.0, 2);
			switch (dockSide)
			{
				case Dock.Right:
					return CorrectByRightDockCorners(item, location, dockSide,delta);
				case Dock.Bottom:
					return CorrectByBottomDockCorners(item, location, dockSide, delta);
				case Dock.Top:
					return CorrectByTopDockCorners(item, location, dockSide, delta);
				default:
					return CorrectByLeftDockCorners(item, location, dockSide, delta);
			}
		}


		/// <summary>
		/// Turns a left-docked entry to the bottom when location.Y is within half a horizontal
		/// entry height of the parent's bottom or below it. It turns the entry to the top when
		/// location.Y is at least that far above the top edge. The new X is delta to the right of
		/// the parent's left edge.
		/// </summary>
		CorrectionResult CorrectByLeftDockCorners(ModuleEntryDocumentItem item, Point location, Dock dock, double delta)
		{
			var result = new CorrectionResult(location, dock);

			var parentBounds = item.Parent.GetBounds();

			if ((parentBounds.BottomLeft - location).Y <= RenderingDefaults.ModuleEntry.HorizontalSize.Height / 2.0)
			{
				var correctedLocation = new Point(parentBounds.BottomLeft.X + delta, parentBounds.BottomLeft.Y);
				result = new CorrectionResult(correctedLocation, Dock.Bottom);
			}

			if ((location - parentBounds.TopLeft).Y <= -RenderingDefaults.ModuleEntry.HorizontalSize.Height / 2.0)
			{
				var correctedLocation = new Point(parentBounds.TopLeft.X + delta,
					parentBounds.TopLeft.Y - RenderingDefaults.ModuleEntry.HorizontalSize.Width);
				result = new CorrectionResult(correctedLocation, Dock.Top);
			}

			return result;
		}


		/// <summary>
		/// This is the right-side mirror: the new X is one vertical entry width plus delta left of
		/// the parent's right edge. A turn to the top also lifts the entry by its height.
		/// </summary>
		CorrectionResult CorrectByRightDockCorners(ModuleEntryDocumentItem item, Point location, Dock dock, double delta)
		{
			var result = new CorrectionResult(location, dock);

			var parentBounds = item.Parent.GetBounds();

			var itemWidth = RenderingDefaults.ModuleEntry.VerticalSize.Width;
			var itemHeight = RenderingDefaults.ModuleEntry.VerticalSize.Height;

			if ((parentBounds.BottomRight - location).Y <= RenderingDefaults.ModuleEntry.HorizontalSize.Height / 2.0)
			{
				var correctedLocation = new Point(parentBounds.BottomRight.X - itemWidth - delta, parentBounds.BottomRight.Y);
				result = new CorrectionResult(correctedLocation, Dock.Bottom);
			}

			if ((location - parentBounds.TopRight).Y <= -RenderingDefaults.ModuleEntry.HorizontalSize.Height / 2.0)
			{
				var correctedLocation = new Point(parentBounds.TopRight.X - itemWidth - delta, parentBounds.TopRight.Y - itemHeight);
				result = new CorrectionResult(correctedLocation, Dock.Top);
			}

			return result;
		}


		/// <summary>
		/// This is the top-side mirror: the entry turns to the right or left side delta below the
		/// parent's top edge. On the left side it is placed one horizontal entry width outside the
		/// edge.
		/// </summary>
		CorrectionResult CorrectByTopDockCorners(ModuleEntryDocumentItem item, Point location, Dock dock, double delta)
		{
			var widthOffset = RenderingDefaults.ModuleEntry.HorizontalSize.Width;
			var result = new CorrectionResult(location, dock);

			var parentBounds = item.Parent.GetBounds();

			if ((parentBounds.TopRight - location).X <= RenderingDefaults.ModuleEntry.VerticalSize.Width / 2.0)
			{
				var correctedLocation = new Point(parentBounds.TopRight.X, parentBounds.TopRight.Y + delta);
				result = new CorrectionResult(correctedLocation, Dock.Right);
			}

			if ((location - parentBounds.TopLeft).X <= -RenderingDefaults.ModuleEntry.VerticalSize.Width / 2.0)
			{
				var correctedLocation = new Point(parentBounds.TopLeft.X - widthOffset, parentBounds.TopLeft.Y + delta);
				result = new CorrectionResult(correctedLocation, Dock.Left);
			}

			return result;
		}


		/// <summary>
		/// Adds the same amount to every given entry's stored Offset, to make up for a parent
		/// corner that has moved.
		/// </summary>
		void CorrectNeighborhoodOffset(ModuleEntryDocumentItem[] neighborhood, double deltaX, double deltaY)
		{
			foreach (var i in neighborhood)
			{
				i.Offset = new Vector(i.Offset.X + deltaX, i.Offset.Y + deltaY);
			}
		}


		/// <summary>
		/// Handles drags along a left or right side, where only the Y part of the move counts.
		/// </summary>
		void DragHorizontalItem(ModuleEntryDocumentItem item, ModuleDocumentItem parent, Point location, Dock dock)
		{
			var locationDelta = location - item.Location;

			var deltaY = Math.Round(locationDelta.Y, 2);

			// A move that rounds to zero at two decimals is ignored, which also keeps
			// CorrectBoundsByNeighborhood from looping with a zero step.
			if (Math.Abs(deltaY) < double.Epsilon)
				return;

			var resultBounds = new Rect(location, RenderingDefaults.ModuleEntry.HorizontalSize);
			var parentBounds = parent.GetBounds();

			// Only other entries on the same side can block the move.
			var neighborhood = parent.Children.OfType<ModuleEntryDocumentItem>().Where(i => i != item && i.DockedToModuleSide == dock).ToArray();
			// Pushing by deltaY follows the drag direction, so a downward drag jumps below a
			// blocking neighbour and an upward drag jumps above it.
			resultBounds = CorrectBoundsByNeighborhood(neighborhood, resultBounds, 0.0, deltaY);

			// The corner test uses the pushed position, so an entry shoved past the last neighbour
			// may turn the corner.
			var correctionResult = CorrectByCorner(item, resultBounds.TopLeft, dock);
			if (correctionResult.Dock == dock)
			{
				DragItemImpl(resultBounds.TopLeft, dock);
				return;
			}

			var dockNeighborhood =
				parent.Children.OfType<ModuleEntryDocumentItem>().Where(i => i.DockedToModuleSide == correctionResult.Dock)
					.ToArray();

			// An empty new side takes the corrected location unchanged.
			if (dockNeighborhood.Length == 0)
			{
				DragItemImpl(correctionResult.Location, correctionResult.Dock);
				return;
			}

			var fitBounds = new Rect(correctionResult.Location, RenderingDefaults.ModuleEntry.VerticalSize);
			// On the new side the entry is pushed inward from the corner by the drag distance at
			// each step. For a Right dock it moves away from the right edge, otherwise away from
			// the left edge.
			fitBounds = CorrectBoundsByNeighborhood(dockNeighborhood, fitBounds,
				dock == Dock.Right
					? -Math.Abs(deltaY)
					: Math.Abs(deltaY), 0.0);

			// The fitted spot is accepted only if it has not run past the parent's far edge.
			if ((dock == Dock.Right && fitBounds.Left > parentBounds.Left) ||
			    (dock == Dock.Left && fitBounds.Right < parentBounds.Right))
			{
				DragItemImpl(fitBounds.TopLeft, correctionResult.Dock);
				return;
			}

			// Otherwise the entry stays on its side and the parent grows toward the drag.
			// DragItemImpl measures Right offsets from the bottom-right corner and Left offsets
			// from the top-left corner. So growing the bottom shifts Right neighbours back by one
			// grid step, and growing the top shifts Left neighbours forward. Example: with grid
			// 10, the bottom moves from 100 to 110, and a Right neighbour's offset Y of -30
			// becomes -40, which is still at 70.
			var gridSize = item.Document?.DocumentOptions.GridSize ?? item.Parent.Document.DocumentOptions.GridSize;
			if (deltaY > 0)
			{
				ExpandParentBottom(parent, neighborhood, resultBounds,
					dock == Dock.Right ? -Math.Abs(gridSize) : 0.0, Math.Abs(gridSize));
			}
			else
			{
				ExpandParentTop(parent, neighborhood, resultBounds, dock == Dock.Right ? 0.0 : Math.Abs(gridSize),
					-Math.Abs(gridSize));
			}

			// The growth leaves resultBounds unchanged, so the entry keeps its pushed position on
			// its original side.
			DragItemImpl(resultBounds.TopLeft, dock);
		}


		void DragItem(ModuleEntryDocumentItem item, ModuleDocumentItem parent, Point location, Dock dock)
		{
			if (dock.IsHorizontal())
			{
				DragHorizontalItem(item, parent, location, dock);
			}
			else
			{
				DragVerticalItem(item, parent, location, dock);
			}
		}


		/// <summary>
		/// For Bottom and Right docks the offset is measured from the parent's bottom-right corner,
		/// and otherwise from its top-left corner. Example: with parent bounds (0,0)-(200,100),
		/// location (200,70) on Right gives offset (0,-30).
		/// </summary>
		void DragItemImpl(Point location, Dock dock)
		{
			var offset = dock == Dock.Bottom || dock == Dock.Right
				? location - Container.Parent.GetBounds().BottomRight
				: location - Container.Parent.GetBounds().TopLeft;

			Container.DockedToModuleSide = dock;
			Container.Offset = offset;
		}


		/// <summary>
		/// Mirror of the horizontal case for top and bottom sides; growth steps here use the
		/// grid size.
		/// </summary>
		void DragVerticalItem(ModuleEntryDocumentItem item, ModuleDocumentItem parent, Point location, Dock dock)
		{
			var locationDelta = location - item.Location;

			var deltaX = Math.Round(locationDelta.X, 2);

			if (Math.Abs(deltaX) < double.Epsilon)
				return;

			var resultBounds = new Rect(location, RenderingDefaults.ModuleEntry.VerticalSize);
			var parentBounds = parent.GetBounds();

			var neighborhood = parent.Children.OfType<ModuleEntryDocumentItem>().Where(i => i != item && i.DockedToModuleSide == dock).ToArray();
			resultBounds = CorrectBoundsByNeighborhood(neighborhood, resultBounds, deltaX, 0.0);

			var correctionResult = CorrectByCorner(item, resultBounds.TopLeft, dock);
			if (correctionResult.Dock == dock)
			{
				DragItemImpl(resultBounds.TopLeft, dock);
				return;
			}

			var dockNeighborhood =
				parent.Children.OfType<ModuleEntryDocumentItem>().Where(i => i.DockedToModuleSide == correctionResult.Dock).ToArray();

			if (dockNeighborhood.Length == 0)
			{
				DragItemImpl(correctionResult.Location, correctionResult.Dock);
				return;
			}

			// A turn from top or bottom lands on a side, so the fit uses the horizontal size and
			// pushes along Y. It moves up from the corner for a Bottom dock and down otherwise.
			var fitBounds = new Rect(correctionResult.Location, RenderingDefaults.ModuleEntry.HorizontalSize);
			fitBounds = CorrectBoundsByNeighborhood(dockNeighborhood, fitBounds,
				0.0, dock == Dock.Bottom
					? -Math.Abs(deltaX)
					: Math.Abs(deltaX));

			if ((dock == Dock.Bottom && fitBounds.Top > parentBounds.Top) ||
			    (dock == Dock.Top && fitBounds.Bottom < parentBounds.Bottom))
			{
				DragItemImpl(fitBounds.TopLeft, correctionResult.Dock);
				return;
			}

			var gridSize = item.Document?.DocumentOptions.GridSize ?? item.Parent.Document.DocumentOptions.GridSize;
			if (deltaX > 0)
			{
				// For the bottom dock the neighbours shift back by one grid step to keep their place as
				// the bottom-right corner moves.
				ExpandParentRight(parent, neighborhood, resultBounds,
					dock == Dock.Bottom ? -Math.Abs(gridSize) : 0.0, Math.Abs(gridSize));
			}
			else
			{
				// Growing the left edge moves the top-left corner, so Top neighbours, which are
				// measured from it, shift forward by one grid step. Bottom neighbours do not move.
				ExpandParentLeft(parent, neighborhood, resultBounds, dock == Dock.Bottom ? 0.0 : Math.Abs(gridSize),
					-Math.Abs(gridSize));
			}

			DragItemImpl(resultBounds.TopLeft, dock);
		}


		/// <summary>
		/// Moves the parent's bottom edge by delta, snapped to the grid, until bounds fits above it
		/// and clears every neighbour. The neighbours' offsets are shifted by neighborhoodDelta on
		/// each step. Example: with bottom 100, grid 10 and a bounds bottom of 115, the edge goes
		/// to 110, then to 120, and stops.
		/// </summary>
		void ExpandParentBottom(ModuleDocumentItem parent, ModuleEntryDocumentItem[] neighborhood, Rect bounds, double neighborhoodDelta, double delta)
		{
			while (bounds.Bottom > parent.GetBounds().Bottom || neighborhood.Any(i => i.GetBounds().IntersectsWith(bounds)))
			{
                var gridSize = parent.Document.DocumentOptions.GridSize;
				var newBottomRightPoint = new Point(parent.Rect.BottomRight.X, parent.Rect.BottomRight.Y + delta);
				newBottomRightPoint = gridSnappingSevice.GetPointOnGrid(newBottomRightPoint, gridSize, parent.Page.SheetProperties);
				parent.Rect = new Rect(parent.Rect.TopLeft, newBottomRightPoint);
				CorrectNeighborhoodOffset(neighborhood, 0.0, neighborhoodDelta);
			}
		}


		/// <summary>
		/// Moves the parent's left edge by delta, which callers pass as negative, snapped to the
		/// grid, until bounds starts inside it and clears every neighbour.
		/// </summary>
		void ExpandParentLeft(ModuleDocumentItem parent, ModuleEntryDocumentItem[] neighborhood, Rect bounds, double neighborhoodDelta, double delta)
		{
			while (bounds.Left < parent.GetBounds().Left || neighborhood.Any(i => i.GetBounds().IntersectsWith(bounds)))
			{
                var gridSize = parent.Document.DocumentOptions.GridSize;
				var newTopLeftPoint = new Point(parent.Rect.TopLeft.X + delta, parent.Rect.TopLeft.Y);
				newTopLeftPoint = gridSnappingSevice.GetPointOnGrid(newTopLeftPoint, gridSize, parent.Page.SheetProperties);
				parent.Rect = new Rect(newTopLeftPoint, parent.Rect.BottomRight);
				CorrectNeighborhoodOffset(neighborhood, neighborhoodDelta, 0.0);
			}
		}


		/// <summary>
		/// Right-edge mirror of ExpandParentBottom that moves the bottom-right corner along X.
		/// </summary>
		void ExpandParentRight(ModuleDocumentItem parent, ModuleEntryDocumentItem[] neighborhood, Rect bounds, double neighborhoodDelta, double delta)
		{
			while (bounds.Right > parent.GetBounds().Right || neighborhood.Any(i => i.GetBounds().IntersectsWith(bounds)))
			{
                var gridSize = parent.Document.DocumentOptions.GridSize;
				var newBottomRightPoint = new Point(parent.Rect.BottomRight.X + delta, parent.Rect.BottomRight.Y);
				newBottomRightPoint = gridSnappingSevice.GetPointOnGrid(newBottomRightPoint, gridSize, parent.Page.SheetProperties);
				parent.Rect = new Rect(parent.Rect.TopLeft, newBottomRightPoint);
				CorrectNeighborhoodOffset(neighborhood, neighborhoodDelta, 0.0);
			}
		}


		/// <summary>
		/// Top-edge mirror of ExpandParentLeft that moves the top-left corner along Y.
		/// </summary>
		void ExpandParentTop(ModuleDocumentItem parent, ModuleEntryDocumentItem[] neighborhood, Rect bounds, double neighborhoodDelta, double delta)
		{
			while (bounds.Top < parent.GetBounds().Top || neighborhood.Any(i => i.GetBounds().IntersectsWith(bounds)))
			{
                var gridSize = parent.Document.DocumentOptions.GridSize;
				var newTopLeftPoint = new Point(parent.Rect.TopLeft.X, parent.Rect.TopLeft.Y + delta);
				newTopLeftPoint = gridSnappingSevice.GetPointOnGrid(newTopLeftPoint, gridSize, parent.Page.SheetProperties);
				parent.Rect = new Rect(newTopLeftPoint, parent.Rect.BottomRight);
				CorrectNeighborhoodOffset(neighborhood, 0.0, neighborhoodDelta);
			}
		}


		/// <summary>
		/// The location and side chosen by a corner test. When no turn applies, it carries the
		/// input unchanged.
		/// </summary>
		struct CorrectionResult
		{
			public CorrectionResult(Point location, Dock dock)
			{
				Dock = dock;
				Location = location;
			}


			public Dock Dock { get; }

			public Point Location { get; }
		}
	}
}
