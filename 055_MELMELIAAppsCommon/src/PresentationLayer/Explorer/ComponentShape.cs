/*
 * Draws a device in the explorer strip as a box whose width follows its name. The name sits above
 * the box, and a JTAG or Logic type tag is written inside it. The label and box geometry both come
 * from NameSize, so a longer name widens both. DrawShape and DrawName shift that geometry sideways
 * by the caller's x. The Visit overrides send this shape to the Component visitor when one is set
 * and otherwise fall back to the base dispatch.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using MELMELIA.Common;

namespace MELMELIA.AppsCommon.PresentationLayer.Explorer
{
    /// <summary> This shape represents a network component, or device. </summary>
    internal class ComponentShape : ExplorerShape
    {
        public enum Type
        {
            Jtag,
            Logic,
            Other
        }

        /// <summary> The component this shape represents. </summary>
        public readonly DeviceDescriptor Component;
        /// <summary>
        /// Chooses which tag DrawShape writes inside the box; Other writes no tag.
        /// </summary>
        readonly Type m_type;

        protected override Brush NormalBrush { get { return Brushes.Silver; } }
        protected override Brush HoverBrush { get { return Brushes.Gold; } }
        protected override Brush SelectBrush { get { return Brushes.Orange; } }
        protected override Pen NormalPen { get { return new Pen(Brushes.Black, 2.0F); } }
        protected override Pen HoverPen { get { return new Pen(Brushes.Black, 2.0F); } }
        protected override Pen SelectPen { get { return new Pen(Brushes.Black, 2.0F); } }

        public override Size NameSize
        {
            get
            {
                // A zero proposed size measures the name on one line with no width limit.
                SizeF size = TextRenderer.MeasureText(Name, NetListPathDrawingPanel.BoldFont, new Size(0, 0), NameFormatFlag);

                // The width never drops below 66, so a name measuring 40 wide still gives a
                // 66-wide label and box, while one measuring 90 gives 90.
                return new Size() { Width = Math.Max(size.ToSize().Width, 66), Height = size.ToSize().Height };
            }
        }

        protected override Rectangle LabelBox
        {
            get
            {
                Rectangle rect = new Rectangle(new Point(XPos, 25), NameSize);

                // Widens the label by one pixel on each side: x moves to XPos - 1 and the width
                // grows by 2.
                rect.Inflate(1, 0);

                return rect;
            }
        }

        protected override Rectangle ElementBox
        {
            get
            {
                // Sits below the label's y of 25, at y 40 and 50 high, and matches the label's
                // unpadded width.
                return new Rectangle(new Point(XPos, 40), new Size(NameSize.Width, 50));
            }
        }

        private Brush TagBrush { get { return Brushes.Black; } }

        public ComponentShape(int index, int offset, DeviceDescriptor comp, string name, Type type)
            : base(index, offset, name)
        {
            Component = comp;
            ZOrder = ExplorerShapeZOrder.Component;

            m_type = type;
        }

        public override void DrawShape(Graphics gr, int x)
        {
            Rectangle rect = ElementBox;
            // Only the horizontal position moves; the box stays at y 40.
            rect.Offset(x, 0);

            gr.FillRectangle(BrushToUse, rect);
            gr.DrawRectangle(PenToUse, rect);

            if (m_type == Type.Jtag)
            {
                gr.DrawString(DeviceSettingsType.JTAG.DisplayName(), NetListPathDrawingPanel.BoldFont, TagBrush, rect, NameFormat);
            }
            else if (m_type == Type.Logic)
            {
                gr.DrawString(DeviceSettingsType.Logic.DisplayName(), NetListPathDrawingPanel.BoldFont, TagBrush, rect, NameFormat);
            }
        }

        public override void DrawName(Graphics gr, int x)
        {
            Rectangle rect = LabelBox;
            rect.Offset(x, 0);

            gr.DrawString(Name, FontToUse, NameBrushToUse, rect, NameFormat);
        }

        [DebuggerStepThrough]
        protected override void Visit(ShapeVisitors visitors)
        {
            // A set Component visitor takes precedence over whatever the base class would pick.
            if (visitors.Component != null)
            {
                visitors.Component(this);
            }
            else
            {
                base.Visit(visitors);
            }
        }

        [DebuggerStepThrough]
        protected override T Visit<T>(ShapeVisitors<T> visitors)
        {
            // Same dispatch as the void overload, returning the chosen visitor's result.
            if (visitors.Component != null)
            {
                return visitors.Component(this);
            }
            else
            {
                return base.Visit(visitors);
            }
        }

        public override string ToString()
        {
            return "Component: " + Component;
        }
    }
}
