/*
 * Draws one layer of a transmission line cross-section as a filled outline. The shape is a closed
 * contour made from a top line and a bottom line, both cached on first access, and the
 * DrawingGroup built from them is cached too. Every property setter that changes a value calls
 * ResetDrawing, so the next read rebuilds all three. Subclasses reshape the layer by overriding
 * GetTopLine and GetBottomLine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.ImpedanceCalculator;

namespace Melnotro.LayerStackManager.UI.TraceLineImages
{
    internal class TLLayerDrawing
    {
        private double width;
        private double height;
        private Color fillColor;
        private Color outlineColor;
        private double outlineWidth;
        private DrawingGroup drawing;
        private List<Point> topLine;
        private List<Point> bottomLine;

        /// <summary>
        /// The defaults give a 100 by 10 yellow layer with a black outline one unit wide.
        /// </summary>
        public TLLayerDrawing()
        {
            width = 100;
            height = 10;
            fillColor =	Colors.Yellow;
            outlineColor = Colors.Black;
            outlineWidth = 1;
        }

        public double Width
        {
            get { return width; }
            set
            {
                // Setting an equal value keeps the caches; only an actual change clears them.
                if (width != value)
                {
                    width = value;
                    ResetDrawing();
                }
            }
        }

        public double Height
        {
            get { return height; }
            set
            {
                if (height != value)
                {
                    height = value;
                    ResetDrawing();
                }
            }
        }

        public Color FillColor
        {
            get { return fillColor; }
            set
            {
                if (fillColor != value)
                {
                    fillColor = value;
                    ResetDrawing();
                }
            }
        }

        public Color OutlineColor
        {
            get { return outlineColor; }
            set
            {
                if (outlineColor != value)
                {
                    outlineColor = value;
                    ResetDrawing();
                }
            }
        }

        public double OutlineWidth
        {
            get { return outlineWidth; }
            set
            {
                if (outlineWidth != value)
                {
                    outlineWidth = value;
                    ResetDrawing();
                }
            }
        }

        /// <summary>
        /// Built on the first read, then the same DrawingGroup is returned until a setter or
        /// subclass calls ResetDrawing.
        /// </summary>
        public DrawingGroup Drawing
        {
            get
            {
                if (drawing == null)
                {
                    drawing = GenerateDrawing();
                }

                return drawing;
            }
        }

        /// <summary>
        /// Cached on first access and cleared by ResetDrawing, so later changes to Width, Height or
        /// subclass properties rebuild it.
        /// </summary>
        public List<Point> TopLine
        {
            get
            {
                if (topLine == null)
                {
                    topLine = GetTopLine();
                }

                return topLine;
            }
        }

        /// <summary>
        /// Mirrors TopLine: it is cached from GetBottomLine and cleared by ResetDrawing.
        /// </summary>
        public List<Point> BottomLine
        {
            get
            {
                if (bottomLine == null)
                {
                    bottomLine = GetBottomLine();
                }

                return bottomLine;
            }
        }

        /// <summary>
        /// A flat edge across the full width, drawn 0.01 above Y=0. The bottom line sits 0.01 below
        /// Height, so the outline spans -0.01 to Height+0.01.
        /// </summary>
        protected virtual List<Point> GetTopLine()
        {
            return new List<Point>
            {
                new Point(0, -0.01),
                new Point(Width, -0.01)
            };
        }

        protected virtual List<Point> GetBottomLine()
        {
            return new List<Point>
            {
                new Point(0, Height + 0.01),
                new Point(Width, Height + 0.01)
            };
        }

        /// <summary>
        /// The top line runs left to right and the bottom line is reversed to run right to left, so
        /// the points go once around the layer.
        /// </summary>
        protected virtual List<Point> GetLayerContour()
        {
            var result = new List<Point>();
            result.AddRange(TopLine);
            result.AddRange(BottomLine.AsEnumerable().Reverse());
            return result;
        }

        /// <summary>
        /// Returns the bounding box of the contour. Example: the default 100 by 10 layer gives a
        /// rect at (0, -0.01) sized 100 by 10.02.
        /// </summary>
        public Rect GetLayerRect()
        {
            var rectLeft = double.MaxValue;
            var rectTop = double.MaxValue;
            var rectRight = double.MinValue;
            var rectBottom = double.MinValue;
            foreach (var point in GetLayerContour())
            {
                rectLeft = Math.Min(rectLeft, point.X);
                rectTop = Math.Min(rectTop, point.Y);
                rectRight = Math.Max(rectRight, point.X);
                rectBottom = Math.Max(rectBottom, point.Y);
            }

            return new Rect(rectLeft, rectTop, rectRight - rectLeft, rectBottom - rectTop);
        }

        /// <summary>
        /// Clears all three caches together, because the drawing is built from the lines.
        /// </summary>
        protected void ResetDrawing()
        {
            drawing = null;
            topLine = null;
            bottomLine = null;
        }

        protected virtual DrawingGroup GenerateDrawing()
        {
            // The helper is passed a transparent colour, and the fill brush is set afterwards from
            // FillColor.
            var geometryDrawing = TLHelper.CreateOutlinePathDrawing(GetLayerContour(), OutlineWidth, Colors.Transparent, true);
            geometryDrawing.Brush = new SolidColorBrush(FillColor);

            return new DrawingGroup
            {
                Children = { geometryDrawing }
            };
        }
    }
}
