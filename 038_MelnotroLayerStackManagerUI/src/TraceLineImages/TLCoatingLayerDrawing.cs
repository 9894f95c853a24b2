/*
 * Draws a coating layer of constant thickness along a polyline baseline. The baseline forms one
 * edge. The other edge is a profile offset by Height: toward larger Y when BottomOrientation is
 * true, toward smaller Y otherwise. Assigning a different BaseLine or BottomOrientation calls
 * ResetDrawing. Without a baseline, the base class outlines are used. The fill defaults to green.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.TraceLineImages
{
    /// <summary>
    /// Visual representation of a solder mask layer
    /// </summary>
    internal class TLCoatingLayerDrawing : TLLayerDrawing
    {
        /// <summary>
        /// Creates a new instance of the layer drawing and configures default values.
        /// </summary>
        public TLCoatingLayerDrawing()
        {
            this.FillColor = Colors.Green;
        }

        /// <summary>
        /// 1-based layer index
        /// </summary>
        public int Index { get; set; }

        private List<Point> baseLine;

        /// <summary>
        /// Baseline of the layer. For the top layers, it is the bottom line, for bottom layers, the top line otherwise
        /// </summary>
        public List<Point> BaseLine
        {
            get => this.baseLine;
            set
            {
                // This compares references, so mutating the current list in place and assigning it
                // again does not call ResetDrawing; only a different list instance does.
                if (this.baseLine != value)
                {
                    this.baseLine = value;
                    ResetDrawing();
                }
            }
        }

        private bool bottomOrientation;
        /// <summary>
        /// Whether the plane graphic should be projected above or below the baseline.
        /// </summary>
        public bool BottomOrientation
        {
            get => this.bottomOrientation;
            set
            {
                if (this.bottomOrientation != value)
                {
                    this.bottomOrientation = value;
                    ResetDrawing();
                }
            }
        }

        /// <summary>
        /// With bottom orientation, the baseline is the top edge and the offset profile lies below
        /// it; otherwise the profile is the top edge.
        /// </summary>
        protected override List<Point> GetTopLine()
        {
            var bottomOrientation = this.BottomOrientation;
            var baseLine = this.BaseLine;
            if (baseLine != null)
            {
                if (bottomOrientation)
                {
                    return baseLine;
                }
                return GetProfile();
            }
            return base.GetTopLine();
        }

        protected override List<Point> GetBottomLine()
        {
            var bottomOrientation = this.BottomOrientation;
            var baseLine = this.BaseLine;
            if (baseLine != null)
            {
                if (bottomOrientation)
                {
                    return GetProfile();
                }
                return baseLine;
            }
            return base.GetBottomLine();
        }

        /// <summary>
        /// Endpoints are shifted straight along Y by h. Each interior point is the intersection of
        /// the two adjacent segments after each is offset by h along its normal. Example: baseline
        /// (0,0),(10,0),(20,10) with h=2 and bottom orientation gives (0,2),(9.17,2),(20,12). An
        /// empty baseline throws on baseLine[0].
        /// </summary>
        private List<Point> GetProfile()
        {
            var baseLine = this.BaseLine;
            var h = this.Height;
            var bottomOrientation = this.BottomOrientation;

            var profilePoints = new List<Point>();
            profilePoints.Add(new Point(baseLine[0].X, baseLine[0].Y + (bottomOrientation ? h : -h)));
            for (int i = 1; i < baseLine.Count - 1; i++)
            {
                var lastBasePoint = baseLine[i - 1];
                var basePoint = baseLine[i];
                var nextBasePoint = baseLine[i + 1];

                var vLast = basePoint - lastBasePoint;
                var vNext = nextBasePoint - basePoint;

                vLast.Normalize();
                vNext.Normalize();

                // With this Rotate, a positive quarter turn maps direction (1,0) to (0,1), so the
                // offset goes toward larger Y when bottomOrientation is true.
                double angle = Math.PI / 2 * (bottomOrientation ? 1 : -1);
                vLast = vLast.Rotate(angle) * h;
                vNext = vNext.Rotate(angle) * h;

                // Parallel consecutive segments have no intersection, so the point falls back to
                // basePoint + vLast, which is the correct offset for a straight run.
                if (TLHelper.LineLineIntersect(lastBasePoint + vLast, basePoint + vLast,
                    basePoint + vNext, nextBasePoint + vNext, out var intersection))
                {
                    profilePoints.Add(intersection);
                }
                else
                {
                    profilePoints.Add(basePoint + vLast);
                }
            }

            profilePoints.Add(new Point(baseLine[baseLine.Count - 1].X, baseLine[baseLine.Count - 1].Y + (bottomOrientation ? h : -h)));

            return profilePoints;
        }
    }
}
