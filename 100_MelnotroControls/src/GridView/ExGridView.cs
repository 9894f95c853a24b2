/*
 * A grid view that, when no skin name is set, switches to a flat look with fixed row, selection
 * and header colors and draws its column headers itself. For each header it lets the default
 * painter draw first, adds edge lines with cached pens, then paints over the sort glyph with a
 * triangle scaled to the screen DPI. The pens and the brush are created once in Initialize and
 * disposed together with the view. EnableCustomDraw applies the style and subscribes the header
 * handler, and DisableCustomDraw resets appearances and unsubscribes it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Melnotro.Controls.Interfaces;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Melnotro.Controls.GridView
{
    [ToolboxItem(true)]
    public class ExGridView : DevExpress.XtraGrid.Views.Grid.GridView, IMelnotroCustomControl
    {
        /// <summary>
        /// penBack takes the header panel back color as it is at construction, so later changes to
        /// that color don't reach it.
        /// </summary>
        private Pen penBack;
        private Pen penLight;
        private Pen penWhiteArrow;
        private Pen penGrayArrow;
        private SolidBrush brushArrow;

        public ExGridView() : this(null) { }
        public ExGridView(GridControl grid) : base(grid) { Initialize(); }
        protected void Initialize()
        {

            penBack = new Pen(Appearance.HeaderPanel.BackColor, 1f);
            penLight = new Pen(Color.FromKnownColor(KnownColor.ControlLightLight));
            penWhiteArrow = new Pen(Color.White);
            penGrayArrow = new Pen(Color.FromArgb(160, 160, 160));
            brushArrow = new SolidBrush(Color.FromArgb(240, 240, 240));

            // The pens and the brush live as long as the view and are released only through this
            // Disposed handler.
            Disposed += HandleDisposed;

            // Custom drawing is turned on only when Style.SkinName is null or empty. Otherwise the
            // view keeps its default painting.
            if (string.IsNullOrEmpty(Style.SkinName))
            {
                EnableCustomDraw();
            }
        }

        private void HandleDisposed(object sender, System.EventArgs e)
        {
            penBack.Dispose();
            penLight.Dispose();
            penWhiteArrow.Dispose();
            penGrayArrow.Dispose();
            brushArrow.Dispose();
        }

        protected override string ViewName
        {
            get { return "ExGridView"; }
        }

        /// <summary>
        /// Forces a flat look with fixed colors. Focused and selected rows share one blue with
        /// window-colored text, and selections without focus use the button face color. BackColor
        /// and BackColor2 are set to the same value, so a gradient paints as a solid fill.
        /// </summary>
        public void UpdateStyle()
        {
            BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            LookAndFeel.Style = LookAndFeelStyle.Flat;
            LookAndFeel.UseDefaultLookAndFeel = false;

            Appearance.Row.BackColor = SystemColors.Window;
            Appearance.Row.BackColor2 = SystemColors.Window;

            Appearance.FocusedRow.BackColor = Color.FromArgb(51, 153, 255);
            Appearance.FocusedRow.BackColor2 = Color.FromArgb(51, 153, 255);
            Appearance.FocusedRow.ForeColor = SystemColors.Window;

            Appearance.SelectedRow.BackColor = Color.FromArgb(51, 153, 255);
            Appearance.SelectedRow.BackColor2 = Color.FromArgb(51, 153, 255);
            Appearance.SelectedRow.ForeColor = SystemColors.Window;

            Appearance.HideSelectionRow.BackColor = SystemColors.ButtonFace;
            Appearance.HideSelectionRow.BackColor2 = SystemColors.ButtonFace;
            Appearance.HideSelectionRow.ForeColor = SystemColors.WindowText;

            Appearance.GroupPanel.BackColor = Style.DefaultBorderColor;
            Appearance.GroupPanel.BackColor2 = Style.DefaultBorderColor;
            Appearance.GroupPanel.ForeColor = SystemColors.Control;

            Appearance.GroupPanel.Options.UseBackColor = true;
            Appearance.GroupPanel.Options.UseForeColor = true;

            OptionsSelection.EnableAppearanceFocusedRow = true;
            OptionsSelection.EnableAppearanceFocusedCell = false;

            OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.False;

            // Update every column
            foreach (var item in this.Columns)
            {
                UpdateColumnStyle(item as GridColumn);
            }
        }

        protected void UpdateColumnStyle(GridColumn column)
        {
            column.AppearanceHeader.BackColor = SystemColors.Control;
            column.AppearanceHeader.BackColor2 = SystemColors.Control;
            column.AppearanceHeader.BorderColor = SystemColors.Window;
        }

        /// <summary>
        /// Ratio of the device DPI to 96, taken from the first header paint and reused after that.
        /// The value -1 means it has not been measured yet. At 144 DPI it becomes 1.5.
        /// </summary>
        float dpiScaleIndex = -1f;

        private void HandleCustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            // Without a column the method returns without setting Handled, so the grid draws that
            // header area its own way.
            if (e.Column == null)
            {
                return;
            }

            if (dpiScaleIndex < 0f)
            {
                dpiScaleIndex = e.Graphics.DpiX / 96f;
            }

            // Default drawing comes first, and the lines and arrow below are painted on top of it.
            e.DefaultDraw();

            var bounds = e.Bounds;
            // Lines in the panel back color are drawn one pixel in from the left and top edges,
            // and on the right edge.
            e.Graphics.DrawLine(penBack, new Point(bounds.Left + 1, bounds.Top + 1), new Point(bounds.Left + 1, bounds.Bottom - 2));
            e.Graphics.DrawLine(penBack, new Point(bounds.Left + 1, bounds.Top + 1), new Point(bounds.Right - 2, bounds.Top + 1));
            e.Graphics.DrawLine(penBack, new Point(bounds.Right - 1, bounds.Top), new Point(bounds.Right - 1, bounds.Bottom - 2));

            e.Graphics.DrawLine(penBack, new Point(bounds.Left, bounds.Top + 1), new Point(bounds.Left + 1, bounds.Top + 1));
            e.Graphics.DrawLine(penBack, new Point(bounds.Left, bounds.Bottom - 2), new Point(bounds.Left + 1, bounds.Bottom - 2));

            // A one-pixel light mark at the top-right corner, then a border-colored line down the
            // right edge, stopping two pixels from the top and three from the bottom.
            e.Graphics.DrawLine(penLight, new Point(bounds.Right - 1, bounds.Top), new Point(bounds.Right - 2, bounds.Top));
            e.Graphics.DrawLine(Style.DefaultBorderPen, new Point(bounds.Right - 1, bounds.Top + 2), new Point(bounds.Right - 1, bounds.Bottom - 3));

            // The sort glyph is found among the header's inner elements by its painter type, and
            // its bounds place the custom arrow. With no such element, no arrow is drawn.
            var arrowDrawInfo = ((HeaderObjectInfoArgs)e.Info).InnerElements.Cast<DrawElementInfo>().FirstOrDefault(item => item.ElementPainter is SortedShapeObjectPainter);
            if (arrowDrawInfo != null)
            {
                DrawArrow(e.Graphics, arrowDrawInfo.ElementInfo.Bounds, e.Column.SortOrder);
            }

            // Handled keeps the grid from drawing the header again over this output.
            e.Handled = true;
        }

        /// <summary>
        /// Paints a sort triangle over the glyph rectangle: apex up for ascending, apex down for
        /// descending, with white and gray edges. ColumnSortOrder.None draws nothing.
        /// </summary>
        private void DrawArrow(Graphics g, Rectangle r, ColumnSortOrder sortOrder)
        {
            if (sortOrder == ColumnSortOrder.None)
            {
                return;
            }

            int x = r.X, y = r.Y, w, h;
            // Size scales with dpiScaleIndex. A 9 by 9 glyph at 1.5 gives h = (int)13.5 = 13 and w
            // = (int)(13.5 - 1) = 12.
            h = (int)(r.Height * dpiScaleIndex);
            w = (int)(r.Width * dpiScaleIndex - 1f);

            // Above 100% scaling the triangle is drawn from r.X - w to r.X.
            if (dpiScaleIndex > 1f)
            {
                x -= w;
            }

            if (dpiScaleIndex > 1f)
            {
                // Above 100% scaling an extra w by h area starting at the glyph's corner is filled
                // too, because the scaled size can exceed r.
                g.FillRectangle(brushArrow, new Rectangle(r.X, r.Y, w, h));
            }

            // Filling r with the light brush paints over the glyph that DefaultDraw drew before
            // the custom triangle goes on top.
            g.FillRectangle(brushArrow, r);

            switch (sortOrder)
            {
                case ColumnSortOrder.Ascending:
                    // Ascending: apex at (x + w/2, y) and base along y + h. The right side and the
                    // base are white, the left side gray.
                    g.DrawLine(penWhiteArrow, x + w / 2, y, x + w, y + h);
                    g.DrawLine(penWhiteArrow, x, y + h, x + w, y + h);
                    g.DrawLine(penGrayArrow, x, y + h, x + w / 2, y);
                    break;

                case ColumnSortOrder.Descending:
                    // Descending: apex at (x + w/2, y + h) and base along y. The right side is
                    // white, the top and left sides gray.
                    g.DrawLine(penWhiteArrow, x + w / 2, y + h, x + w, y);
                    g.DrawLine(penGrayArrow, x, y, x + w, y);
                    g.DrawLine(penGrayArrow, x, y, x + w / 2, y + h);
                    break;
            }
        }
        /// <summary>
        /// Resets the view appearances and each column's cell and header appearance, then
        /// unsubscribes the header handler. LookAndFeel and BorderStyle set by UpdateStyle are left
        /// as they are.
        /// </summary>
        public void DisableCustomDraw()
        {
            Appearance.Reset();
            foreach (var item in this.Columns)
            {
                (item as GridColumn).AppearanceCell.Reset();
                (item as GridColumn).AppearanceHeader.Reset();
            }
            CustomDrawColumnHeader -= HandleCustomDrawColumnHeader;
        }

        public void EnableCustomDraw()
        {
            // The style is applied before subscribing, so the first custom header paint already
            // uses the new colors. Each call adds one more subscription of the handler.
            UpdateStyle();
            CustomDrawColumnHeader += HandleCustomDrawColumnHeader;
        }
    }
}
