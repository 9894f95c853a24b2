/*
 * Extends the DevExpress TreeList with its own painting of expand buttons, sort arrows and a
 * one-pixel border, plus an "empty" view that shows a message and an optional clickable action
 * line when the tree has no nodes. The constructor builds the shared brushes, pens and string
 * format and hooks the event handlers; the Disposed handler releases those GDI objects.
 * EnableCustomDraw and DisableCustomDraw attach and detach the drawing handlers as a set. The
 * empty-area painter records where the action text was drawn, and the mouse handlers hit-test that
 * stored rectangle. Drawing sizes are scaled by a DPI factor that is computed once and cached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melnotro.Controls.Interfaces;
using Melnotro.Controls.Tools;
using Melnotro.Controls.Tools.Skins;
using DevExpress.Skins;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;

namespace Melnotro.Controls.Tree
{
    [ToolboxItem(true)]
    public class ExTreeList : TreeList, IMelnotroCustomControl
    {
        /// <summary>
        /// Input handler for the tree that clears the anchor node before every state change.
        /// </summary>
        public class TreeListHandlerCustom : DevExpress.XtraTreeList.Handler.TreeListHandler
        {
            public TreeListHandlerCustom(TreeList treeList) : base(treeList)
            {
            }

            protected override TreeListControlState CreateState(DevExpress.XtraTreeList.TreeListState state)
            {
                // Discards the anchor node before the base class builds the new state, so the new
                // state starts without one.
                base.StateData.AnchorNode = null;
                return base.CreateState(state);
            }
        }

        /// <summary>
        /// A handler returns true to consume the message so that base processing is skipped.
        /// </summary>
        public delegate bool OnWndMessageDelegate(ref Message m);
        public event OnWndMessageDelegate OnWndMessage;

        private Brush headerBrush;

        private Brush emptyBrush;
        private Brush emptyTextBrush;
        private Brush blueBrush;
        private Brush nodeButtonBrush;
        private Brush nodeButtonSignBrush;

        private Pen nodeButtonPen;
        private Pen nodeButtonSignPen;

        private Pen penWhite;
        private Pen penGray;

        private StringFormat centeredText;

        private string emptyText = string.Empty;
        private Color emptyColor = Color.White;
        private Color emptyTextColor = Color.FromArgb(96, 96, 96);

        private Font emptyActionFont;
        private Font emptyTextFont;
        private string emptyActionText = string.Empty;

        /// <summary>
        /// Set during empty-area painting and read by the mouse handlers, so they hold the last
        /// painted layout; both stay empty until the first empty paint.
        /// </summary>
        private Rectangle emptyTextRect;
        private Rectangle emptyActionRect;

        private const int EmptyTextPadding = 6;
        private const int DefaultNodeButtonSize = 9;

        private bool drawSingleBorder = true;

        /// <summary>
        /// A negative value means the factor has not been computed yet; see GetDpiScaleIndex.
        /// </summary>
        private float dpiScaleIndex = -1;

        public ExTreeList()
        {
            // Both empty-view fonts start as the control's font until the properties replace them.
            this.emptyActionFont = this.Font;
            this.emptyTextFont = this.Font;

            // These colours match the defaults of emptyColor and emptyTextColor, so the brushes
            // agree with the properties before any setter runs.
            this.emptyBrush = new SolidBrush(Color.White);
            this.emptyTextBrush = new SolidBrush(Color.FromArgb(96, 96, 96));
            this.headerBrush = new SolidBrush(SystemColors.Control);

            this.blueBrush = new SolidBrush(Color.Blue);

            this.nodeButtonBrush = new SolidBrush(Color.FromArgb(109, 109, 109));

            this.nodeButtonSignBrush = new SolidBrush(Color.Black);

            this.nodeButtonPen = new Pen(this.nodeButtonBrush, 1.0f);
            this.nodeButtonSignPen = new Pen(this.nodeButtonSignBrush);
            this.penWhite = new Pen(Color.White);
            this.penGray = new Pen(Color.FromArgb(160, 160, 160));

            this.centeredText = new StringFormat
            {
                Alignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip
            };

            // Click is used rather than MouseClick, so the handler reads the cursor position
            // itself.
            this.Click += this.OnMouseClick;
            this.MouseMove += this.OnMouseMove;
            this.Disposed += this.ExTreeList_Disposed;

            this.CustomDrawEmptyArea += this.DoDrawEmptyArea;

            // Drawing hooks are attached here; calling EnableCustomDraw again without
            // DisableCustomDraw would subscribe each handler a second time.
            this.EnableCustomDraw();
        }

        private void ExTreeList_CustomDrawNodeIndicator(object sender, CustomDrawNodeIndicatorEventArgs e)
        {
            e.Handled = true;
        }

        private void ExTreeList_Disposed(object sender, EventArgs e)
        {
            // Releases the GDI objects created in the constructor or replaced by the colour
            // setters.
            this.emptyBrush.Dispose();
            this.emptyTextBrush.Dispose();
            this.blueBrush.Dispose();
            this.nodeButtonBrush.Dispose();
            this.nodeButtonSignBrush.Dispose();
            this.nodeButtonPen.Dispose();
            this.nodeButtonSignPen.Dispose();
            this.centeredText.Dispose();
            this.penWhite.Dispose();
            this.penGray.Dispose();
        }

        /// <summary>
        /// Draws a square box with a minus sign, plus a vertical stroke when the node is collapsed.
        /// At 96 dpi: scale 1, size 9, thickness 1, box 8x8; at 192 dpi: scale 2, size 18,
        /// thickness 6, box 12x12.
        /// </summary>
        private void ExTreeList_DrawNodeButton(object sender, CustomDrawNodeButtonEventArgs e)
        {
            var dpiScaleIndex = GetDpiScaleIndex();
            var buttonWidth = dpiScaleIndex * DefaultNodeButtonSize;
            var buttonHeight = dpiScaleIndex * DefaultNodeButtonSize;

            // Scales above 1.5 subtract a fixed 6 so the box stays compact on high DPI; at exactly
            // 1.5 the pen width is used, so 13.5 - 1 gives a 12-pixel box.
            float desiredThickness = dpiScaleIndex > 1.5 ? 6 : this.nodeButtonPen.Width;

            int rectWidth = (int)(buttonWidth - desiredThickness);
            int rectHeight = (int)(buttonHeight - desiredThickness);

            // Centres the box in the button bounds using integer division.
            var vrect = new Rectangle(e.Bounds.X + (e.Bounds.Width - rectWidth) / 2, e.Bounds.Y + (e.Bounds.Height - rectHeight) / 2, rectWidth, rectHeight);

            e.Graphics.DrawRectangle(this.nodeButtonPen, vrect);

            // Shrinks by twice the pen width on each side (2 pixels for a width-1 pen), so an 8x8
            // box leaves a 4x4 area for the sign.
            vrect = Rectangle.Inflate(vrect, -(int)this.nodeButtonPen.Width * 2, -(int)this.nodeButtonPen.Width * 2);

            Point startPoint = new Point(vrect.X, vrect.Y + vrect.Height / 2);
            Point endPoint = new Point(vrect.X + vrect.Width, startPoint.Y);

            e.Graphics.DrawLine(this.nodeButtonSignPen, startPoint, endPoint);

            if (!e.Expanded)
            {
                //Vertical
                Point startPoint1 = new Point(vrect.X + vrect.Width / 2, vrect.Y);
                Point endPoint1 = new Point(startPoint1.X, vrect.Y + vrect.Height);
                e.Graphics.DrawLine(this.nodeButtonSignPen, startPoint1, endPoint1);
            }

            // Marks the event handled so the default button is not drawn over this one.
            e.Handled = true;
        }

        private void TreeListCustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
        {
            // Header areas with no column keep their default drawing.
            if (e.Column == null)
                return;

            // Paints the standard header first so the arrow is drawn on top of it.
            e.DefaultDraw();
            
            if (e.Column.SortOrder != SortOrder.None)
            {
                DrawArrow(e.Graphics, e.SortShapeRect, e.Column.SortOrder);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Paints a flat background over the sort glyph area, then a triangle with white and grey
        /// edges pointing up for ascending or down for descending.
        /// </summary>
        private void DrawArrow(Graphics g, Rectangle r, SortOrder sortOrder)
        {
            float dpiScaleIndex = GetDpiScaleIndex();

            int vx = r.X;
            int vy = r.Y;
            // The glyph rectangle is scaled by the DPI factor; at scale 1 the width is one pixel
            // narrower than the rectangle.
            int vHeight = (int)(r.Height * dpiScaleIndex);
            int vWidth = (int)(r.Width * dpiScaleIndex - 1);

            if (dpiScaleIndex > 1)
            {
                // On scaled displays the enlarged arrow is moved left by its own width; at scale 2
                // an 8x8 area becomes 15x16, starting 15 pixels to the left.
                vx -= vWidth;
            }

            using (var bgBrush = new SolidBrush(Color.FromArgb(240, 240, 240)))
            {
                if (dpiScaleIndex > 1)
                {
                    // Covers the moved, enlarged area as well as the original rectangle, so no
                    // default glyph shows through.
                    g.FillRectangle(bgBrush, new Rectangle(vx, vy, vWidth + 1, vHeight + 1));
                }
                g.FillRectangle(bgBrush, r);
            }

            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    {
                        // Apex at the top centre; the right edge and base are white and the left
                        // edge grey.
                        g.DrawLine(this.penWhite, (float)(vx + (vWidth / 2)),           (float)vy,            (float)(vx + vWidth), (float)(vy + vHeight));
                        g.DrawLine(this.penWhite, (float)(vx),                                (float)(vy + vHeight), (float)(vx + vWidth), (float)(vy + vHeight));
                        g.DrawLine(this.penGray,  (float)(vx),                                (float)(vy + vHeight), (float)(vx + (vWidth / 2)), (float)vy);
                        break;
                    }

                case SortOrder.Descending:
                    {
                        // Apex at the bottom centre; the top edge and left edge are grey and the
                        // right edge white.
                        g.DrawLine(this.penWhite, (float)(vx + (vWidth / 2)), (float)(vy + vHeight), (float)(vx + vWidth), (float)vy);
                        g.DrawLine(this.penGray,  (float)(vx),                       (float)(vy),           (float)(vx + vWidth), (float)vy);
                        g.DrawLine(this.penGray,  (float)(vx),                       (float)(vy),           (float)(vx + (vWidth / 2)), (float)(vy + vHeight));
                        break;
                    }
            }
        }

        public void UpdateStyle()
        {
        }

        protected void UpdateColumnStyle(TreeListColumn column)
        {
        }

        private void ColumnsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Only added columns are passed on; removals and refreshes are ignored.
            if (e.Action == CollectionChangeAction.Add && e.Element is TreeListColumn)
            {
                this.UpdateColumnStyle(e.Element as TreeListColumn);
            }
        }

        private void ExTreeListPaint(object sender, PaintEventArgs e)
        {
            if (this.drawSingleBorder)
            {
                // One pixel is taken off the width and height so the right and bottom edges fall
                // inside the client area.
                Rectangle rect = new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                e.Graphics.DrawRectangle(Style.DefaultBorderPen, rect);
            }
        }

        public bool DrawSingleBorder
        {
            get
            {
                return this.drawSingleBorder;
            }
            // Does not invalidate, so a change appears on the next repaint.
            set
            {
                this.drawSingleBorder = value;
            }
        }

        public string EmptyText
        {
            get { return this.emptyText; }
            set
            {
                this.emptyText = value;
                this.Invalidate();
            }
        }

        public Color EmptyColor
        {
            get { return this.emptyColor; }
            // The old brush is disposed before it is replaced, and the control is invalidated so
            // the empty view repaints in the new colour.
            set
            {
                this.emptyColor = value;
                if (this.emptyBrush != null)
                {
                    this.emptyBrush.Dispose();
                }
                this.emptyBrush = new SolidBrush(value);
                this.Invalidate();
            }
        }

        public Color EmptyTextColor
        {
            get { return this.emptyTextColor; }
            set
            {
                this.emptyTextColor = value;
                if (this.emptyTextBrush != null)
                {
                    this.emptyTextBrush.Dispose();
                }
                this.emptyTextBrush = new SolidBrush(value);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Called by OnMouseClick when the action text is clicked while the tree has no nodes.
        /// </summary>
        public Action EmptyAction { get; set; }

        public string EmptyActionText
        {
            get { return this.emptyActionText; }
            set
            {
                this.emptyActionText = value;
                this.Invalidate();
            }
        }

        public Font EmptyTextFont
        {
            get { return this.emptyTextFont; }
            // Font changes take effect on the next repaint; no invalidation is done here.
            set { this.emptyTextFont = value; }
        }

        public Font EmptyActionFont
        {
            get { return this.emptyActionFont; }
            set { this.emptyActionFont = value; }
        }

        protected override void WndProc(ref Message m)
        {
            // With several subscribers, only the return value of the last one decides whether the
            // message is consumed.
            if (this.OnWndMessage != null && this.OnWndMessage.Invoke(ref m))
            {
                return;
            }
            base.WndProc(ref m);
        }


        /// <summary>
        /// Takes over empty-area painting only when EmptyText is set and the tree has no nodes at
        /// all; otherwise default drawing proceeds.
        /// </summary>
        private void DoDrawEmptyArea(object sender, CustomDrawEmptyAreaEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.emptyText))
            {
                if (this.AllNodesCount == 0)
                {
                    e.DefaultDraw();
                    e.Graphics.FillRectangle(this.emptyBrush, e.Bounds);
                    SizeF textSize = e.Graphics.MeasureString(this.emptyText, this.emptyTextFont);
                    // The text band spans the full control width and is centred vertically; with
                    // bounds 200 high and text 16 high it starts at y = 92.
                    this.emptyTextRect = new Rectangle(0, (int)((e.Bounds.Height - textSize.Height) / 2), this.Width, (int)textSize.Height);
                    e.Graphics.DrawString(this.emptyText, this.emptyTextFont, this.emptyTextBrush, this.emptyTextRect, this.centeredText);

                    if (!string.IsNullOrEmpty(this.emptyActionText))
                    {
                        textSize = e.Graphics.MeasureString(this.emptyActionText, this.emptyActionFont);
                        // The action line sits one text height plus 6 pixels below the vertically
                        // centred position; with the numbers above it starts at y = 92 + 16 + 6 =
                        // 114. The stored rectangle keeps the measured text width, so hit-testing
                        // only covers the text itself.
                        this.emptyActionRect = new Rectangle(new Point((int)(e.Bounds.Width - textSize.Width) / 2, (int)(e.Bounds.Height - textSize.Height) / 2 + this.emptyTextRect.Height + EmptyTextPadding), textSize.ToSize());
                        // Drawing uses a full-width band so the centred format positions the text
                        // the same way the stored rectangle was computed.
                        Rectangle actionRect = new Rectangle(0, emptyActionRect.Y, this.Width, emptyActionRect.Height);
                        e.Graphics.DrawString(this.emptyActionText, this.emptyActionFont, this.emptyTextBrush, actionRect, this.centeredText);
                    }

                    e.Handled = true;
                }
            }
        }

        private void OnMouseClick(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.emptyText) && !string.IsNullOrEmpty(this.EmptyActionText))
            {
                if (this.AllNodesCount == 0)
                {
                    // The stored rectangle is in client coordinates, so it is converted to screen
                    // coordinates to compare with Cursor.Position.
                    if (this.RectangleToScreen(this.emptyActionRect).Contains(Cursor.Position))
                        if (this.EmptyAction != null)
                            this.EmptyAction.Invoke();
                }
            }
        }

        /// <summary>
        /// Shows the hand cursor over the action text and the default cursor everywhere else, under
        /// the same conditions that the click handler checks.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.emptyText) && !string.IsNullOrEmpty(this.EmptyActionText))
            {
                if (this.AllNodesCount == 0)
                {
                    if (emptyActionRect.Contains(e.Location))
                    {
                        // Changes and repaints only on a real change, so ordinary mouse moves do
                        // not cause repeated invalidation.
                        if (this.Cursor != Cursors.Hand)
                        {
                            this.Cursor = Cursors.Hand;
                            this.Invalidate();
                        }
                    }
                    else
                    {
                        this.MakeDefaultCursor();
                    }
                }
                else
                {
                    this.MakeDefaultCursor();
                }
            }
            else
            {
                this.MakeDefaultCursor();
            }
        }

        private void MakeDefaultCursor()
        {
            if (this.Cursor != Cursors.Default)
            {
                this.Cursor = Cursors.Default;
                this.Invalidate();
            }
        }

        protected override TreeListHandler CreateHandler()
        {
            // Installs the handler that clears the anchor node on each state change.
            return new TreeListHandlerCustom(this);
        }

        /// <summary>
        /// Returns the horizontal DPI divided by the 96-dpi baseline, for example 120 dpi gives
        /// 1.25. The value is computed on the first call and cached, so later DPI changes are not
        /// picked up.
        /// </summary>
        private float GetDpiScaleIndex()
        {
            if (this.dpiScaleIndex < 0)
            {
                float dpiX = CreateGraphics().DpiX;
                this.dpiScaleIndex = dpiX / 96;
            }
            return this.dpiScaleIndex;
        }

        /// <summary>
        /// Detaches the handlers that EnableCustomDraw attaches, then resets column and control
        /// appearances so default styling applies.
        /// </summary>
        public void DisableCustomDraw()
        {
            this.Paint -= this.ExTreeListPaint;
            this.CustomDrawNodeButton -= this.ExTreeList_DrawNodeButton;
            this.CustomDrawColumnHeader -= this.TreeListCustomDrawColumnHeader;
            this.Columns.CollectionChanged -= ColumnsCollectionChanged;

            foreach (TreeListColumn vColumn in this.Columns)
            {
                vColumn.AppearanceCell.Reset();
                vColumn.AppearanceHeader.Reset();
            }

            this.Appearance.Reset();
        }

        public void EnableCustomDraw()
        {
            // Paired with DisableCustomDraw; each call adds another subscription to each event.
            this.Paint += this.ExTreeListPaint;
            this.CustomDrawNodeButton += this.ExTreeList_DrawNodeButton;
            this.CustomDrawColumnHeader += this.TreeListCustomDrawColumnHeader;
            this.Columns.CollectionChanged += ColumnsCollectionChanged;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
