/*
 * Implements a measuring dialog over the shared layout viewer state. Its radio buttons switch that
 * state between point, centre and net measuring. Its two toolstrip labels show the current left
 * and right picks, each with an icon for its selection type. Callers fill its list view with
 * per-layer distances through SetLayerDistances. When the dialog closes during a measure, it puts
 * the viewer back into pan mode.
 */
using System;
using System.Windows.Forms;
using MELMELIA.LayoutViewer.BusinessLayer;
using System.ComponentModel;
using System.Linq;
using MELMELIA.Controls.ToolStrips;
using IContainer = System.ComponentModel.IContainer;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    internal class MeasureDialog : Controls.XJDialog
    {
        /// <summary>
        /// Shared viewer state. It is read to choose label icons and written by the radio and
        /// closing handlers.
        /// </summary>
        private readonly LayoutViewerState m_layoutState;
        private ToolTip m_toolTip = new ToolTip{ShowAlways = true};

        public MeasureDialog(Controls.IFormLayoutSettings formSettings, LayoutViewerState state)
            : base(formSettings)
        {
            InitializeComponent();
            m_layoutState = state;
        }

        /// <summary>
        /// These events pass subscriptions straight through to the labels' Click events, so
        /// clicking a label notifies callers with no extra handler in the dialog.
        /// </summary>
        public event EventHandler SelectLeft { add { m_labelLeft.Click += value; } remove { m_labelLeft.Click -= value; } }
        public event EventHandler SelectRight { add { m_labelRight.Click += value; } remove { m_labelRight.Click -= value; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void ClearLayerDistances()
        {
            m_perLayerListView.Items.Clear();
        }

        /// <summary>
        /// The `list` sequence is read once by Any and again by the loop. Each row fills the four
        /// designer columns in the order Layer, Distance, X, Y.
        /// </summary>
        public void SetLayerDistances(System.Collections.Generic.IEnumerable<FormattedMeasurement> list) 
        {
            m_perLayerListView.Items.Clear();

            // When the list is empty, a single placeholder row stands in for an empty grid.
            if (!list.Any())
                m_perLayerListView.Items.Add(new ListViewItem(new [] {"No common layer", ""}));

            foreach (var measurement in list)
            {
                var item = new ListViewItem(new[] {measurement.LayerName, measurement.Distance, measurement.X, measurement.Y});
                m_perLayerListView.Items.Add(item);
            }
            // Refresh repaints the dialog at once, not at the next idle paint.
            Refresh();
        }

        /// <summary>
        /// Every argument is optional. A call with no arguments hides both labels but still resets
        /// their icons to the state's current selection type.
        /// </summary>
        public void SetLabels(string leftText = "", SelectionType? leftSelectionType = null, string rightText = "", SelectionType? rightSelectionType = null)
        {
            SetLabel(m_labelLeft, leftText, leftSelectionType);
            SetLabel(m_labelRight, rightText, rightSelectionType);
            Refresh();
        }

        /// <summary>
        /// Empty or null text hides the label and leaves its old text in place. A null selection
        /// type falls back to the selection type held in the shared state.
        /// </summary>
        private void SetLabel(ToolStripLabel label, string text, SelectionType? selectionType)
        {
            var type = selectionType ?? m_layoutState.SelectionType;
            bool hasText = !string.IsNullOrEmpty(text);
            if (hasText) {
                label.Text = text;
            }
            label.Visible = hasText;
            label.Image = SelectionTypeToImage(type);
        }

        private System.Drawing.Image SelectionTypeToImage(SelectionType type)
        {
            switch (type)
            {
                case SelectionType.Components: return Properties.Resources.component_type;
                case SelectionType.Nets: return Properties.Resources.net_type;
                case SelectionType.Pins: return Properties.Resources.pin_type;
                case SelectionType.Any: return Properties.Resources.any_type;
                case SelectionType.Points: return Properties.Resources.point_type;
                // Any type not listed gives no image, so the label shows text only.
                default: return null;
            }
        }

        private void MeasureDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The reset happens only when measure is the long-term mode. Any other mode chosen
            // while the dialog was open stays as it is.
            if (m_layoutState.LongTermMouseMode == MouseMode.Measure)
                m_layoutState.SetMouseMode(MouseMode.Pan, false);
        }

        /// <summary>
        /// CheckedChanged fires on both the button that loses the check and the one that gains it.
        /// The Checked guard makes only the newly selected option update the state.
        /// </summary>
        private void m_radioPointToPoint_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radioPointToPoint.Checked)
            {
                m_layoutState.SetPointToPoint();
            }
        }

        private void m_radioCentreToCentre_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radioCentreToCentre.Checked)
            {
                m_layoutState.SetCentreToCentre();
            }
        }

        private void m_radioNet_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radioNet.Checked)
                m_layoutState.SetNetToNet();
        }

        private void MeasureDialog_Shown(object sender, EventArgs e)
        {
            ShowTooltip();
            // The designer sets the point radio as checked before its handler is attached, and
            // before m_layoutState is assigned. So no event syncs the state, and this call does it
            // once the dialog is visible.
            m_layoutState.SetPointToPoint();
        }

        private void ShowTooltip()
        {
            var location = m_perLayerListView.Location;
            // The tip is placed at the list view's left edge, halfway down. With the designer
            // values (15,102) and height 341, that gives Y = 102 + 170 = 272 in dialog
            // coordinates.
            location.Y += m_perLayerListView.Height / 2;
            m_toolTip.Show("Select measurement points with the mouse, use the Alt key to pan", this, location);
        }

        private IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasureDialog));
            this.m_perLayerListView = new System.Windows.Forms.ListView();
            System.Windows.Forms.ColumnHeader layerColumn;
            this.XColumn = new System.Windows.Forms.ColumnHeader();
            this.YColumn = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader DistanceColumn;
            this.clickThruToolStrip2 = new MELMELIA.Controls.ToolStrips.ClickThruToolStrip();
            this.m_labelLeft = new System.Windows.Forms.ToolStripLabel();
            this.m_labelRight = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.m_radioPointToPoint = new System.Windows.Forms.RadioButton();
            this.m_radioCentreToCentre = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_radioNet = new System.Windows.Forms.RadioButton();
            this.m_measureToolTip = new System.Windows.Forms.ToolTip(this.components);
            layerColumn = new System.Windows.Forms.ColumnHeader();
            DistanceColumn = new System.Windows.Forms.ColumnHeader();
            this.clickThruToolStrip2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // layerColumn
            // 
            layerColumn.Text = "Layer";
            layerColumn.Width = 120;
            // 
            // DistanceColumn
            // 
            DistanceColumn.Text = "Distance";
            DistanceColumn.Width = 100;
            // 
            // m_perLayerListView
            // 
            this.m_perLayerListView.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.m_perLayerListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_perLayerListView.Columns.AddRange(new[] {
            layerColumn,
            DistanceColumn,
            this.XColumn,
            this.YColumn});
            this.m_perLayerListView.FullRowSelect = true;
            this.m_perLayerListView.GridLines = true;
            this.m_perLayerListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m_perLayerListView.HideSelection = false;
            this.m_perLayerListView.Location = new System.Drawing.Point(15, 102);
            this.m_perLayerListView.Name = "m_perLayerListView";
            this.m_perLayerListView.ShowGroups = false;
            this.m_perLayerListView.Size = new System.Drawing.Size(427, 341);
            this.m_perLayerListView.TabIndex = 2;
            this.m_perLayerListView.UseCompatibleStateImageBehavior = false;
            this.m_perLayerListView.View = System.Windows.Forms.View.Details;
            // 
            // XColumn
            // 
            this.XColumn.Text = "X";
            this.XColumn.Width = 100;
            // 
            // YColumn
            // 
            this.YColumn.Text = "Y";
            this.YColumn.Width = 100;
            // 
            // clickThruToolStrip2
            // 
            this.clickThruToolStrip2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clickThruToolStrip2.AutoSize = false;
            this.clickThruToolStrip2.CanOverflow = false;
            this.clickThruToolStrip2.ClickThrough = true;
            this.clickThruToolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.clickThruToolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.clickThruToolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_labelLeft,
            this.m_labelRight});
            this.clickThruToolStrip2.Location = new System.Drawing.Point(15, 68);
            this.clickThruToolStrip2.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.clickThruToolStrip2.Name = "clickThruToolStrip2";
            this.clickThruToolStrip2.Size = new System.Drawing.Size(427, 31);
            this.clickThruToolStrip2.TabIndex = 12;
            this.clickThruToolStrip2.Text = "clickThruToolStrip2";
            // 
            // m_labelLeft
            // 
            this.m_labelLeft.AutoSize = false;
            this.m_labelLeft.Image = global::MELMELIA.LayoutViewer.Properties.Resources.point_type;
            this.m_labelLeft.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_labelLeft.Name = "m_labelLeft";
            this.m_labelLeft.Size = new System.Drawing.Size(120, 22);
            this.m_labelLeft.Text = "LeftLabel";
            this.m_labelLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_labelRight
            // 
            this.m_labelRight.AutoSize = false;
            this.m_labelRight.Image = global::MELMELIA.LayoutViewer.Properties.Resources.point_type;
            this.m_labelRight.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_labelRight.Name = "m_labelRight";
            this.m_labelRight.Size = new System.Drawing.Size(120, 22);
            this.m_labelRight.Text = "RightLabel";
            this.m_labelRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 39);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // m_radioPointToPoint
            // 
            this.m_radioPointToPoint.AutoSize = true;
            this.m_radioPointToPoint.Checked = true;
            this.m_radioPointToPoint.Location = new System.Drawing.Point(6, 23);
            this.m_radioPointToPoint.Name = "m_radioPointToPoint";
            this.m_radioPointToPoint.Size = new System.Drawing.Size(49, 17);
            this.m_radioPointToPoint.TabIndex = 14;
            this.m_radioPointToPoint.TabStop = true;
            this.m_radioPointToPoint.Text = "Point";
            this.m_radioPointToPoint.UseVisualStyleBackColor = true;
            this.m_radioPointToPoint.CheckedChanged += new System.EventHandler(this.m_radioPointToPoint_CheckedChanged);
            // 
            // m_radioCentreToCentre
            // 
            this.m_radioCentreToCentre.AutoSize = true;
            this.m_radioCentreToCentre.Location = new System.Drawing.Point(99, 23);
            this.m_radioCentreToCentre.Name = "m_radioCentreToCentre";
            this.m_radioCentreToCentre.Size = new System.Drawing.Size(141, 17);
            this.m_radioCentreToCentre.TabIndex = 15;
            this.m_radioCentreToCentre.Text = "Component or pin centre";
            this.m_radioCentreToCentre.UseVisualStyleBackColor = true;
            this.m_radioCentreToCentre.CheckedChanged += new System.EventHandler(this.m_radioCentreToCentre_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.m_radioNet);
            this.groupBox1.Controls.Add(this.m_radioPointToPoint);
            this.groupBox1.Controls.Add(this.m_radioCentreToCentre);
            this.groupBox1.Location = new System.Drawing.Point(15, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(427, 53);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Selection Type";
            // 
            // m_radioNet
            // 
            this.m_radioNet.AutoSize = true;
            this.m_radioNet.Location = new System.Drawing.Point(267, 23);
            this.m_radioNet.Name = "m_radioNet";
            this.m_radioNet.Size = new System.Drawing.Size(92, 17);
            this.m_radioNet.TabIndex = 16;
            this.m_radioNet.TabStop = true;
            this.m_radioNet.Text = "Net or pin pad";
            this.m_radioNet.UseVisualStyleBackColor = true;
            this.m_radioNet.CheckedChanged += new System.EventHandler(this.m_radioNet_CheckedChanged);
            // 
            // m_measureToolTip
            // 
            this.m_measureToolTip.ShowAlways = true;
            // 
            // MeasureDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 455);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.clickThruToolStrip2);
            this.Controls.Add(this.m_perLayerListView);
            this.MinimumSize = new System.Drawing.Size(313, 227);
            this.Name = "MeasureDialog";
            this.Text = "Measure";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MeasureDialog_FormClosing);
            this.Shown += new System.EventHandler(this.MeasureDialog_Shown);
            this.clickThruToolStrip2.ResumeLayout(false);
            this.clickThruToolStrip2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ClickThruToolStrip clickThruToolStrip2;
        private System.Windows.Forms.ToolStripLabel m_labelLeft;
        private System.Windows.Forms.ToolStripLabel m_labelRight;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ListView m_perLayerListView;
        private System.Windows.Forms.RadioButton m_radioPointToPoint;
        private System.Windows.Forms.RadioButton m_radioCentreToCentre;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ColumnHeader XColumn;
        private System.Windows.Forms.ColumnHeader YColumn;
        private System.Windows.Forms.ToolTip m_measureToolTip;
        private System.Windows.Forms.RadioButton m_radioNet;
    }
}
