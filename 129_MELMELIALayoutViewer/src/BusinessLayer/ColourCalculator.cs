/*
 * Chooses the render colour for a fadable item: its own colour, or the layer colour when the
 * item's colour is Color.Empty.
 */
using System.Drawing;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class ColourCalculator
	{
		public ColourCalculator(SharpDX.Color layerColour)
		{
			m_layerColour = layerColour;
		}

		public SharpDX.Color GetColour(IFadable item)
		{
			return item.Colour == Color.Empty ? m_layerColour : item.Colour.ToSharpDXColor();
		}

		private readonly SharpDX.Color m_layerColour;
	}

}
