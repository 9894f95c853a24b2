/*
 * Shows tracking results in a details list with one row per layer entry. SetFeatures replaces all
 * rows, filling the layer, component, pin, net and diameter columns and a final column listing any
 * overflow entries, and stores each entry in its row's Tag. Hovering over a row raises
 * HoverOverItems with that entry's selectables. Closing the dialog switches the shared viewer
 * state back to pan mode.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.Controls.Lists;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Common;
using MELMELIAListView = MELMELIA.Controls.Lists.MELMELIAListView;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    internal class TrackingDialog : XJDialog
    {
        private readonly LayoutViewerState m_layoutState;

        private IContainer components = null;

        public MELMELIAListView TrackingList;
        private ColumnHeader LayerColumn;
        private ColumnHeader ComponentColumn;
        private ColumnHeader NetColumn;
        private ColumnHeader PinColumn;
        private ColumnHeader DiameterColumn;
        private ColumnHeader WarningColumn;

        public event System.EventHandler<ValueEventArgs<IEnumerable<ISelectable>>> HoverOverItems;

        public TrackingDialog(IFormLayoutSettings formSettings, LayoutViewerState state) : base(formSettings)
        {
            InitializeComponent();

            m_layoutState = state;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        public void SetFeatures(IEnumerable<LayerTrackingInfo> layerInfoList)
        {
            TrackingList.Items.Clear();

            foreach (var layerInfo in layerInfoList)
            {
                // An empty overflow leaves the last column blank. For example, two overflow
                // entries A and B show as "also A,B".
                var overflow = layerInfo.Overflow.Count == 0 ? "" : "also " + string.Join(",", layerInfo.Overflow);
                // The order of these values must match the column order in InitializeComponent:
                // Layer, Comp, Pin, Net, Diameter, then the blank-titled warning column.
                var values = new string[] { layerInfo.LayerName, layerInfo.CompDesc, layerInfo.PinDesc, layerInfo.NetDesc, layerInfo.Diameter, overflow };
                var lvi = new ListViewItem(values)
                {
                    Tag = layerInfo
                };
                TrackingList.Items.Add(lvi);
            }

            TrackingList.ResizeColumns(false);
        }

        private void TrackingTree_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // Rows whose Tag is not a LayerTrackingInfo raise no event.
            if (e.Item.Tag is LayerTrackingInfo info)
            {
                HoverOverItems?.Invoke(this, new ValueEventArgs<IEnumerable<ISelectable>>(info.Selectables));
            }
        }

        private void TrackingDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_layoutState.SetMouseMode(MouseMode.Pan, false);
        }

        private void InitializeComponent()
        {
            this.TrackingList = new MELMELIA.Controls.Lists.MELMELIAListView();
            this.LayerColumn = new System.Windows.Forms.ColumnHeader();
            this.ComponentColumn = new System.Windows.Forms.ColumnHeader();
            this.PinColumn = new System.Windows.Forms.ColumnHeader();
            this.NetColumn = new System.Windows.Forms.ColumnHeader();
            this.DiameterColumn = new System.Windows.Forms.ColumnHeader();
            this.WarningColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // TrackingList
            // 
            this.TrackingList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.TrackingList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.LayerColumn,
            this.ComponentColumn,
            this.PinColumn,
            this.NetColumn,
            this.DiameterColumn,
            this.WarningColumn});
            this.TrackingList.Cursor = System.Windows.Forms.Cursors.Default;
            this.TrackingList.CursorState = MELMELIA.Controls.Lists.MELMELIAListView.ListViewCursorState.Default;
            this.TrackingList.FullRowSelect = true;
            this.TrackingList.GridLines = true;
            this.TrackingList.Location = new System.Drawing.Point(1, -1);
            this.TrackingList.Name = "TrackingList";
            this.TrackingList.Size = new System.Drawing.Size(372, 325);
            this.TrackingList.TabIndex = 0;
            this.TrackingList.UseCompatibleStateImageBehavior = false;
            this.TrackingList.View = System.Windows.Forms.View.Details;
            this.TrackingList.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.TrackingTree_ItemMouseHover);
            // 
            // LayerColumn
            // 
            this.LayerColumn.Text = "Layer";
            // 
            // ComponentColumn
            // 
            this.ComponentColumn.Text = "Comp";
            // 
            // PinColumn
            // 
            this.PinColumn.Text = "Pin";
            // 
            // NetColumn
            // 
            this.NetColumn.Text = "Net";
            // 
            // DiameterColumn
            // 
            this.DiameterColumn.Text = "Diameter";
            // 
            // WarningColumn
            // 
            this.WarningColumn.Text = "";
            // 
            // TrackingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(374, 325);
            this.Controls.Add(this.TrackingList);
            this.MinimumSize = new System.Drawing.Size(200, 300);
            this.Name = "TrackingDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tracking";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TrackingDialog_FormClosed);
            this.ResumeLayout(false);

        }
    }
}
