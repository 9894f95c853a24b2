/*
 * Splits a DPack symbol's size into a grid of equal rounded rectangles, Columns across and Rows
 * down, separated by the horizontal and vertical gaps. It returns them as one Direct2D geometry
 * group. The constructor only stores its inputs, and each GetGeometry call builds new geometry.
 */
using System.Collections.Generic;
using MELMELIA.Odb.Features;
using SharpDX;
using SharpDX.Direct2D1;
using MELMELIA.LayoutViewer.Primatives;
using System.Drawing;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class DPackFactory
    {
        private Factory m_d2dFactory;
        private DPackSymbol m_symbol;
        private Vector2 m_centre;

        public DPackFactory(Factory d2dFactory, DPackSymbol symbol, Vector2 centre)
        {
            m_d2dFactory = d2dFactory;
            m_symbol = symbol;
            m_centre = centre;
        }

        public Geometry GetGeometry()
        {
            var geometries = new List<Geometry>();

            //get top left corner of DPack
            Vector2 start = m_centre - new Vector2(m_symbol.Size.Width / 2f, m_symbol.Size.Height / 2f);

            // Each cell's size is what remains after the gaps between cells are removed. For
            // example, width 10 with 3 columns and a gap of 1 gives (10 - 2) / 3 ≈ 2.67.
            float rectWidth = (m_symbol.Size.Width - (m_symbol.HorizontalGap * (m_symbol.Columns - 1))) / m_symbol.Columns;
            float rectHeight = (m_symbol.Size.Height - (m_symbol.VerticalGap * (m_symbol.Rows - 1))) / m_symbol.Rows;

            var sizeRect = new SizeF(rectWidth, rectHeight);
            var rectSymbol = new RoundedRectangleSymbol(sizeRect, m_symbol.CornerRadius, Corner.All);

            float dx = 0;
            for (int i = 0; i < m_symbol.Columns; i++)
            {
                float dy = 0;
                for (int j = 0; j < m_symbol.Rows; j++)
                {
                    // dx and dy are offsets from the symbol's minimum corner. Adding half a cell
                    // puts the first and last cells flush with the symbol edges.
                    float x = dx + (rectWidth / 2);
                    float y = dy +  (rectHeight / 2);
                    Vector2 centre = start + new SharpDX.Vector2(x, y);
                    var factory = new RoundedRectangleFactory(m_d2dFactory, rectSymbol, centre);
                    var geo = factory.GetGeometry();
                    geometries.Add(geo);
                    dy += rectHeight + m_symbol.VerticalGap;
                }
                dx += rectWidth + m_symbol.HorizontalGap;
            }

            // Winding fill unions the cells. Zero columns or rows means the loops add nothing.
            return new GeometryGroup(m_d2dFactory, FillMode.Winding, geometries.ToArray());
        }
    }
}
