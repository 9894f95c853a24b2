/*
 * Draws a grouping shape in an explorer panel as a filled, dashed box. The box is wide enough for
 * both its own bold name and the combined name widths of its inner shapes, and each inner shape's
 * name and body is painted on top of it. It also carries a pin descriptor. Visitor dispatch goes
 * to an Mcd handler when one is set and otherwise falls back to the base dispatch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer.Explorer {
    class MulticoreShape : ExplorerShape {
        private readonly IEnumerable<ExplorerShape> m_innerDevices;

        public readonly PinDescriptor TdiPin;

        public IEnumerable<ExplorerShape> InnerShapes { get { return m_innerDevices; } }

        #region Override properties

        protected override Brush NormalBrush { get { return Brushes.White; } }

        protected override Brush HoverBrush { get { return Brushes.Gold; } }

        protected override Brush SelectBrush { get { return Brushes.Orange; } }

        /// <summary>
        /// Each pen property builds a new 2-pixel black dashed pen on every read, so the hover and
        /// select looks differ only by brush.
        /// </summary>
        protected override Pen NormalPen { get { return GetDashPen(); } }

        protected override Pen HoverPen { get { return GetDashPen(); } }

        protected override Pen SelectPen { get { return GetDashPen(); } }

        public override Size NameSize {
            get {
                // Width is the larger of the measured bold name and the sum of the inner names'
                // widths: a 40 px name with inner names of 30 and 25 px gives 55. Height comes
                // from this shape's own name only.
                SizeF textSize = TextRenderer.MeasureText(Name, NetListPathDrawingPanel.BoldFont, new Size(0, 0), NameFormatFlag);
                return new Size {
                    Width = Math.Max(textSize.ToSize().Width, m_innerDevices.Sum(t => t.NameSize.Width)),
                    Height = textSize.ToSize().Height,
                };
            }
        }

        protected override Rectangle LabelBox {
            get {
                var rect = new Rectangle(new Point(XPos, 5), NameSize);
                // Widens the label by one pixel on each side and leaves its height unchanged.
                rect.Inflate(1, 0);
                return rect;
            }
        }

        /// <summary>
        /// The body starts at y=20, below the label drawn at y=5, and has a fixed height of 90.
        /// </summary>
        protected override Rectangle ElementBox { get { return new Rectangle(new Point(XPos, 20), new Size(NameSize.Width, 90)); } }

        #endregion
        public MulticoreShape(int index, int offset, PinDescriptor tdiPin, string name, IEnumerable<ExplorerShape> innerDevices)
            : base(index, offset, name) {
            TdiPin = tdiPin;
            m_innerDevices = innerDevices;
        }

        public override void DrawShape(Graphics gr, int x) {
            var rectangleF = ElementBox;
            rectangleF.Offset(x, 0);
            gr.FillRectangle(BrushToUse, rectangleF);
            gr.DrawRectangle(PenToUse, rectangleF);
            // Inner shapes are drawn after the fill and outline so they sit on top, and they get
            // the same horizontal offset x.
            foreach (var innerDevice in m_innerDevices)
            {
                innerDevice.DrawName(gr, x);
                innerDevice.DrawShape(gr, x);
            }
        }

        public override void DrawName(Graphics gr, int x) {
            var labelBox = LabelBox;
            labelBox.Offset(x, 0);
            gr.DrawString(Name, FontToUse, NameBrushToUse, labelBox, NameFormat);
        }

        protected override void Visit(ShapeVisitors visitors) {
            if (visitors.Mcd != null) {
                visitors.Mcd(this);
            } else {
                base.Visit(visitors);
            }
        }

        protected override T Visit<T>(ShapeVisitors<T> visitors) {
            if (visitors.Mcd != null) {
                return visitors.Mcd(this);
            } else {
                return base.Visit(visitors);
            }
        }

        public override string ToString() {
            return "MCD: " + Name;
        }

        private Pen GetDashPen() {
            var pen = new Pen(Brushes.Black, 2f);
            pen.DashStyle = DashStyle.Dash;
            return pen;
        }
    }
}
