/*
 * Works out the rectangles the viewer zooms to: the home bounds stored on the renderer, and the
 * bounds of whatever is currently highlighted across the geometry layers. SetHomeBounds must run
 * after the renderer profile is set. It uses the profile's bounds, or, when the profile is an
 * EmptyShape, the union of component package bounds from a component layer. GetSelectionBounds
 * falls back to those home bounds when nothing is highlighted, so SetHomeBounds should have run
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using SharpDX;
using MELMELIA.LayoutViewer.Shapes;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	[Lifetime(Lifetime.LifetimeScope, LifetimeScope.MatchingScope)]
	class BoundsService : IBoundsService
	{
		public BoundsService(IRenderer renderer, ILayerCollection layers)
		{
			m_renderer = renderer;
			m_layers   = layers;
		}

		public void SetHomeBounds()
		{
			// A missing profile is treated as a call-order error, not as an empty board.
			if (m_renderer.Profile == null)
			{
				throw new System.InvalidOperationException("The renderer profile should be initialised before using this method");
			}
			else if (m_renderer.Profile is Shapes.EmptyShape)
			{
				GetBoundsFromComponentLayers();
			}
			else
			{
				m_renderer.HomeBounds = m_renderer.Profile.Bounds;
			}
		}

		public RectangleF GetSelectionBounds()
		{
			IEnumerable<IGeometryLayer> geometryLayers = m_layers.GeometryLayers;

			IEnumerable<RectangleF> selectedComponentBounds = geometryLayers
				.SelectMany(l => l.Components)
				.Where(c => c.IsAnythingHighlighted)
				.Select(c => c.PackageBounds);

			IEnumerable<RectangleF> highlightedNets = geometryLayers
				.SelectMany(l => l.Lines)
				.Where(l => l.IsHighlighted)
				.Select(l => l.Bounds);

			IEnumerable<RectangleF> selectedShape = geometryLayers
				.SelectMany(l => l.Shapes)
				.Where(s => s.IsHighlighted)
				.Select(s => s.Bounds);

			// The query is lazy, so Any, First and Skip below each rerun it over all layers.
			IEnumerable<RectangleF> allSelectionBounds = selectedComponentBounds.Concat(highlightedNets)
				.Concat(selectedShape);

			if (!allSelectionBounds.Any())
			{
				return m_renderer.HomeBounds;
			}
			else
			{
				// The union of all selected rectangles is the smallest rectangle holding them all.
				// For example, (0,0,2,2) and (5,5,1,1) give (0,0,6,6).
				RectangleF union = allSelectionBounds.First();

				foreach (RectangleF bounds in allSelectionBounds.Skip(1))
				{
					union = RectangleF.Union(union, bounds);
				}

				return union;
			}
		}

		private void GetBoundsFromComponentLayers()
		{
			var componentLayers = m_layers.ComponentLayerDictionary;
			// The top component layer wins when both exist. If neither key is present, HomeBounds
			// is left unchanged.
			if (componentLayers.TryGetValue("comp_+_top", out IGeometryLayer topComponents))
			{
				FindComponentLayerBounds(topComponents);
			}
			else if (componentLayers.TryGetValue("comp_+_bot", out IGeometryLayer bottomComponents))
			{
				FindComponentLayerBounds(bottomComponents);
			}
		}

		private void FindComponentLayerBounds(IGeometryLayer layer)
		{
			Component first = layer.Components.FirstOrDefault();
			// An empty layer leaves HomeBounds as it was rather than setting a zero rectangle.
			if (first == null)
			{
				return;
			}
			RectangleF bounds = first.PackageBounds;
			foreach (var component in layer.Components.Skip(1))
			{
				bounds = RectangleF.Union(bounds, component.PackageBounds);
			}

			m_renderer.HomeBounds = bounds;
		}

		private readonly IRenderer        m_renderer;
		private readonly ILayerCollection m_layers;
	}
}
