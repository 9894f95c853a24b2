/*
 * Applies a user-chosen colour to shapes and lines, and hides objects that were never coloured.
 * Color.Empty marks "no colour set", so only those objects are switched to transparent. Objects
 * already given any other colour, including Transparent, are left alone.
 */
using System.Collections.Generic;
using System.Drawing;
using MELMELIA.LayoutViewer.Shapes;
using Line = MELMELIA.LayoutViewer.BusinessLayer.Line;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	[Lifetime(Lifetime.LifetimeScope, LifetimeScope.MatchingScope)]
	class ColouringManager : IColouringManager
	{

		public ColouringManager(ILayerCollection layers)
		{
			m_layers = layers;
		}

		public void SetObjectColours(Color colour, IEnumerable<Shape> shapes, IEnumerable<Line> lines)
		{
			foreach (Shape shape in shapes)
			{
				shape.Colour = colour;
			}

			foreach (Line line in lines)
			{
				line.Colour = colour;
			}
		}

		public void HideUncolouredObjects(IEnumerable<string> selectedLayers)
		{
			foreach (string layerName in selectedLayers)
			{
				// Names with no matching geometry layer give null and are skipped silently.
				IGeometryLayer layer = m_layers.TryGetGeometryLayer(layerName);
				if (layer != null)
				{
					foreach (Line line in layer.Lines)
					{
						// Empty is replaced by Transparent, so a second call finds nothing left to
						// change.
						if (line.Colour == Color.Empty)
						{
							line.Colour = Color.Transparent;
						}
					}
					foreach (Shape shape in layer.Shapes)
					{
						if (shape.Colour == Color.Empty)
						{
							shape.Colour = Color.Transparent;
						}
					}
				}
			}
		}

		private readonly ILayerCollection m_layers;
	}
}
