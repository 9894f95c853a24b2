/*
 * Draws a rounded-corner border and background behind a UserControl's child editor, and reserves
 * room for that editor through Padding. Setting CornerRadius recomputes Padding from the virtual
 * GetLeftRightPadding and GetTopBottomPadding hooks, using LeftBorder and RightBorder as they
 * stand at that moment, so the constructor sets both flags before the radius. On each Paint,
 * RoundedRect builds a path over the client area less one pixel. The region inside the path is
 * filled with GetControlColor, the path is stroked with the border pen, and the virtual Draw hook
 * runs last. Subclasses supply the fill color and any extra drawing by overriding these hooks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Melnotro.Controls.Custom
{
    public class BaseRoundedEdit: UserControl
    {
        /// <summary>
        /// Owned pen that is replaced whenever BorderColor is set; BorderColor and BorderBrush read
        /// their values from it.
        /// </summary>
        private Pen borderPen;
        private int cornerRadius;
        private System.ComponentModel.IContainer components = null;

        public BaseRoundedEdit()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
            this.LeftBorder = true;
            this.RightBorder = true;
            // BorderColor must be assigned here because its getter and the Paint handler use
            // borderPen without a null check.
            this.BorderColor = Style.DefaultBorderColor;
            // Assigning 0 still runs the setter, so Padding becomes 1 on every side, since
            // GetLeftRightPadding returns at least 1.
            this.CornerRadius = 0;
        }

        public Color BorderColor
        {
            get { return this.borderPen.Color; }
            set
            {
                // Disposes the previous pen; the null-conditional covers the first assignment from
                // the constructor.
                this.borderPen?.Dispose();
                this.borderPen = new Pen(value);
                this.Invalidate();
            }
        }

        public int CornerRadius
        {
            get { return this.cornerRadius; }
            set
            {
                this.cornerRadius = value;
                int size = this.GetLeftRightPadding();
                int sizeTB = this.GetTopBottomPadding();
                // Example: radius 6 with LeftBorder true and RightBorder false gives Padding(6, 1,
                // 0, 1).
                this.Padding = new Padding(this.LeftBorder ? size : 0, sizeTB, this.RightBorder ? size : 0, sizeTB);
                this.Invalidate();
            }
        }

        protected Brush BorderBrush
        {
            get { return this.borderPen.Brush; }
        }

        public virtual bool ReadOnly { get; set; }

        public bool RightBorder { get; set; }

        public bool LeftBorder { get; set; }

        /// <summary>
        /// Radius 0 returns a plain rectangle. Otherwise quarter arcs with a diameter of twice the
        /// radius go on the corners of each enabled side, and straight segments stand in for the
        /// side whose flag is false.
        /// </summary>
        public GraphicsPath RoundedRect(Rectangle bounds, int radius)
        {
            int diameter = radius * 2;
            Size size = new Size(diameter, diameter);
            Rectangle arc = new Rectangle(bounds.Location, size);
            var path = new GraphicsPath();

            if(radius == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }

            // top left arc  
            if (this.LeftBorder)
            {
                path.AddArc(arc, 180, 90);
            }

            if (this.RightBorder)
            {
                // top right arc  
                arc.X = bounds.Right - diameter;
                // arc.Y still equals bounds.Top here, so this arc is the top-right corner.
                path.AddArc(arc, 270, 90);

                // bottom right arc  
                arc.Y = bounds.Bottom - diameter;
                path.AddArc(arc, 0, 90);
            }
            else
            {
                path.AddLine(new Point(bounds.Right - radius, bounds.Top), new Point(bounds.Right, bounds.Top));
                path.AddLine(new Point(bounds.Right, bounds.Top), new Point(bounds.Right, bounds.Bottom));
                path.AddLine(new Point(bounds.Right, bounds.Bottom), new Point(bounds.Left + radius, bounds.Bottom));
            }

            // bottom left arc 
            if (this.LeftBorder)
            {
                arc.X = bounds.Left;
                arc.Y = bounds.Bottom - diameter;
                path.AddArc(arc, 90, 90);
            }
            else
            {
                path.AddLine(new Point(bounds.Right - radius, bounds.Bottom), new Point(bounds.Left, bounds.Bottom));
                path.AddLine(new Point(bounds.Left, bounds.Bottom), new Point(bounds.Left, bounds.Top));
                path.AddLine(new Point(bounds.Left, bounds.Top), new Point(bounds.Right - radius, bounds.Top));
            }

            path.CloseFigure();
            return path;
        }

        private void BaseRoundedEdit_Paint(object sender, PaintEventArgs e)
        {
            // One pixel is subtracted so that the stroked right and bottom edges stay inside the
            // client area.
            var clip = new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
            using (var path = this.RoundedRect(clip, this.CornerRadius))
            using (var roundedRegion = new Region(path))
            using (SolidBrush canvas = new SolidBrush(this.GetControlColor()))
            {
                e.Graphics.FillRegion(canvas, roundedRegion);
                e.Graphics.DrawPath(this.borderPen, path);
                // Draw receives the full ClientRectangle, not the reduced rectangle used for the
                // path.
                this.Draw(e.Graphics, this.ClientRectangle);
            }
        }

        protected virtual void Draw(Graphics graphics, Rectangle clip)
        {
        }

        protected virtual Color GetControlColor()
        {
            return Color.Transparent;
        }

        protected virtual int GetLeftRightPadding()
        {
            // Returns at least 1, so the one-pixel border is never covered by the child control,
            // even when the radius is 0.
            return Math.Max(this.cornerRadius, 1);
        }

        protected virtual int GetTopBottomPadding()
        {
            return 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseRoundedEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseRoundedEdit";
            this.Size = new System.Drawing.Size(487, 39);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BaseRoundedEdit_Paint);
            this.ResumeLayout(false);
        }
    }
}
