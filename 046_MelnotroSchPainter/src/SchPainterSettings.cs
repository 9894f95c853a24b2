/*
 * Holds the paint options and the mapping from world coordinates to screen. The screen transform
 * is an InvertYTransform, rebuilt whenever VirtualRect or ZoomFactor is set, with the rectangle's
 * left-top corner as origin and the zoom as scale. ApplyCoordX, ApplyCoordY and IsPointOnHandle
 * all go through this transform. ZoomFactor is clamped to a fixed range unless IsMetaFile is set.
 */
using System.Windows;
using System.Windows.Media.TextFormatting;

using Melnotro.GeometryMaker;
using System.Drawing;

using RT_BasicTypes;
using Rt_Schematic;
using Basic;
using SCH;
using Rt_Util;

namespace Melnotro.Sch.Painter
{
    public class SchPainterSettings
    {
        /// <summary>
        /// Null until VirtualRect or ZoomFactor is first set; until then ApplyCoordX and
        /// ApplyCoordY return their input unchanged.
        /// </summary>
        public IDrawTransform DrawTransform { get; private set; }

        /** VirtualRect describes coordinates visible on screen for display*/
        private TMyRect virtualRect;

        public TMyRect VirtualRect {
            get {
                return virtualRect;
            }

            set {
                virtualRect = value;
                UpdateDrawTransform();
            }
        }

        /** VirtualWorld describes world boundaries for current document***/
        public TMyRect VirtualWorld { get; set; }

        public int HorizontalSysFontId { get; set; }
        public int VerticalSysFontId { get; set; }

        public System.Drawing.Color SurfaceColor { get; set; } = ColorManager.SheetArea;

        /// <summary>
        /// A fixed transform that does not follow VirtualRect or ZoomFactor; SchPainterContext.Init
        /// gives it to the geometry maker.
        /// </summary>
        public IDrawTransform DefaultDrawTransform { get; } =
              new InvertYTransform(new System.Windows.Point(0.0, 100000000),
                   0.00064f);

        private double zoomFactor = 0.00064f;

        public int FilteredObjectsBlend { get; set; } = 75;

        public double MaxZoomFactor { get; set; } = 0.00064f;

        public double MinZoomFactor { get; set; } = 1.2e-6f;

        public double ApplyCoordX(double value)
        {
            var x = value;
            var y = 0.0;
            DrawTransform?.ApplyCoordXY(ref x, ref y);
            return x;
        }

        public double ApplyCoordY(double value)
        {
            var x = 0.0;
            var y = value;
            DrawTransform?.ApplyCoordXY(ref x, ref y);
            return y;
        }

        public double ZoomFactor
        {
            set
            {
                // We don't want to limit zoom when making meta file
                // because the meta is the one that will handle zoom        
                if (IsMetaFile)
                {
                    zoomFactor = value;
                }

                else if (value < 1.2e-6f)
                {
                    zoomFactor = 1.2e-6f;
                }

                else if (value > 0.00064f)
                {
                    zoomFactor = 0.00064f;
                }

                else
                {
                    zoomFactor = value;
                }

                UpdateDrawTransform();
            }

            get { return zoomFactor; }
        }

        public bool DisplaySelections { get; set; } = true;

        public TCoordRect ClipRectangle { get; set; }
        public bool Optimized { get; set; }
        public bool DrawFullDetail { get; set; }
        public TPaintColorMode PaintColorMode { get; set; }
        public bool IsMetaFile { get; set; }
        public bool Inverted { get; set; }
        public bool Thickened { get; set; }
        public bool PaintWaterMark { get; set; } = true;
        public bool DisplayErrors { get; set; } = true;
        public bool OverrideColors { get; set; }
        public System.Drawing.Color OveridePinColor { get; set; }
        public System.Drawing.Color OverideLineColor { get; set; }
        public System.Drawing.Color OverideAreaColor { get; set; }
        public bool Emphasize { get; set; }

        public bool IsPointOnHandle(int handleX, int handleY, int pointX, int pointY)
        {
            var x = ApplyCoordX(pointX);
            var y = ApplyCoordY(pointY);
            var handleXScreen = ApplyCoordX(handleX);
            var handleYScreen = ApplyCoordY(handleY);

            // A point hits the handle when it is within 3 screen units on each axis, inclusive,
            // which is a 7 by 7 square. With a handle at screen x 100, x 103 hits and x 104
            // misses.
            if (x >= (handleXScreen - 4 + 1) && x <= (handleXScreen + 4 - 1) &&
                y >= (handleYScreen - 4 + 1) && y <= (handleYScreen + 4 - 1))
            {
                return true;
            }

            return false;
        }

        public bool IsPointOnHandle(System.Drawing.Point handle, int pointX, int pointY)
        {
            return IsPointOnHandle(handle.X, handle.Y, pointX, pointY);
        }

        private void UpdateDrawTransform()
        {
            // Reads ZoomFactor after clamping, so the transform uses the stored zoom.
            var rect = virtualRect;
                  DrawTransform = 
                    new InvertYTransform(new System.Windows.Point(rect.Left, rect.Top),
                    ZoomFactor);
        }
    }
}
