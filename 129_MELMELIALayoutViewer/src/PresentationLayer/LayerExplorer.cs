/*
 * Hosts a checkbox tree of layers and layer groups that mirrors state held by an
 * ILayerExplorerController, and sends the user's edits back to that controller. SetController must
 * run first: it hands the controller to the inner Tree for drawing and subscribes to its change
 * events, which rebuild the tree on the UI thread through SetTree. A mouse-down records the row
 * under the cursor, and the context menu fixes that row as the target for colour, opacity,
 * single-layer selection and delete. The inner Tree owner-draws the colour column and replaces
 * expand and sort persistence with a collection that stores nothing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.Controls.TreeList;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.Controllers;
using static MELMELIA.Common.DialogBoxHelper;
using ColorDialog = System.Windows.Forms.ColorDialog;
using ColumnHeader = System.Windows.Forms.ColumnHeader;
using DialogResult = System.Windows.Forms.DialogResult;
using DrawListViewSubItemEventArgs = System.Windows.Forms.DrawListViewSubItemEventArgs;
using ListViewItem = System.Windows.Forms.ListViewItem;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    internal class LayerExplorer : System.Windows.Forms.UserControl
    {
        #region Construction

        public LayerExplorer()
        {
            InitializeComponent();
        }

        #endregion Construction



        #region Public Methods
        /// <summary>
        /// The same controller goes to the inner Tree, which queries it on every sub-item paint, so
        /// it must be set before the tree draws layer rows. A null controller is stored but no
        /// events are subscribed.
        /// </summary>
        public void SetController(ILayerExplorerController controller)
        {
            m_controller = controller;
            m_tree.Controller = controller;

            if (m_controller != null)
            {
                m_controller.LayersChanged += Controller_LayersChanged;
                m_controller.LayersInitialised += Controller_LayersInitialised;
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Controller events may arrive off the UI thread, so the rebuild is queued with
        /// BeginInvoke, which does not wait for it to run; on the UI thread it runs at once.
        /// </summary>
        private void Controller_LayersChanged(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(SetTree));
                return;
            }

            SetTree();
        }

        /// <summary>
        /// Uses the same thread marshalling as Controller_LayersChanged, then raises
        /// WidthInitialised so the host can call DetermineWidth.
        /// </summary>
        private void Controller_LayersInitialised(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(OnWidthInitialised));
                return;
            }

            OnWidthInitialised();
        }

        public event EventHandler WidthInitialised;

        private void OnWidthInitialised()
        {
            WidthInitialised?.Invoke(this, EventArgs.Empty);
        }

        public TrackBarToolStripItem TransparencyMenuItem => m_trackBarVisibility;

        public ToolStripMenuItem ThisLayerOnlyItem => m_thisLayerOnlyItem;

        /// <summary>
        /// Sizes both columns to their content and adds 5 pixels of padding. For example, a 180
        /// pixel name column and a 20 pixel colour column give 205, and with the vertical scroll
        /// bar enabled and 17 pixels wide the result is 205 + 17 + 10 = 232.
        /// </summary>
        public int DetermineWidth()
        {
            m_tree.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            m_tree.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

            var width = m_tree.Columns[0].Width + m_tree.Columns[1].Width + 5;

            if (VerticalScroll.Enabled)
            {
                width += SystemInformation.VerticalScrollBarWidth + 10;
            }

            return width;
        }

        /// <summary>
        /// Rebuilds the layer explorer tree.
        /// </summary>
        private void SetTree()
        {
            // LayerChecked and Tree_ExpandedStateChanged return early while
            // ControlUpdater.Updating is true, so the Checked and expand changes made below reach
            // the controller only when that flag is clear.
            using (new ControlUpdater())
            {
                int numLayers = m_controller.LayerNames.Count();

                // The model is rebuilt only when the layer count changes, for example going from 5
                // to 6 layers; a change that keeps the count reuses the existing items.
                // m_layerCount starts at 0, so a first call with no layers builds nothing.
                if (numLayers != m_layerCount)
                {
                    m_tree.Model = m_controller.RecalculateTreeModel();
                    m_layerCount = numLayers;
                }

                // OfType is deferred, so each foreach below enumerates the tree's items again and
                // sees any rows that expanding a node added in the first pass.
                var items = m_tree.Items.OfType<TreeListItem>();

                foreach (var node in items)
                {
                    if (m_controller.IsNodeExpanded(node))
                    {
                        m_tree.ExpandNode(node);
                    }
                }

                foreach (var node in items)
                {
                    if (m_controller.IsLayerNode(node))
                    {
                        node.Checked = m_controller.IsLayerNodeSelected(node);
                    }
                }

                // Group nodes are checked after the layer pass, and only when every sub-node is
                // selected. A group with no sub-nodes ends up checked, because All returns true on
                // an empty sequence.
                foreach (var node in items)
                {
                    if (!m_controller.IsLayerNode(node))
                    {
                        node.Checked = node.SubNodes.All(m_controller.IsLayerNodeSelected);
                    }
                }
            }
        }

        /// <summary>
        /// Save items the mouse is currently over when right-clicking.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tree_MouseDown(object sender, MouseEventArgs e)
        {
            // Fires for any mouse button. A click on empty space leaves the previously stored item
            // in place, so the context menu then targets the last row that was hit.
            var item = m_tree.Items.Cast<TreeListItem>().FirstOrDefault(i => i.Bounds.Contains(e.Location));
            if (item != null)
            {
                m_focusedItem = item;
            }
        }

        /// <summary>
        /// Make sure no items are highlighted when selected. Can never be in a selected
        /// state because we're using full row select.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tree_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselects each row as soon as it is selected, so no row ever stays highlighted.
            if (e.IsSelected)
            {
                e.Item.Selected = false;
            }
        }

        /// <summary>
        /// Check the colourItem which was right clicked, and open the colour picker.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayerColour_Click(object sender, EventArgs e)
        {
            if (m_contextItem == null)
            {
                return;
            }

            var result = ColourDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Passes the item's Text to SetLayerColour, while the reset and delete handlers
                // pass Name.
                var colourItemName = m_contextItem.Text;
                var chosen = ColourDialog.Color;
                m_controller.SetLayerColour(colourItemName, chosen);
            }
        }

        /// <summary>
        /// Sets the opacity of the selected layer node. Limits how often this happens to try
        /// and keep the UI responsive.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayerTransparency_ValueChanged(object sender, EventArgs e)
        {
            // m_lastRedrawTime starts at DateTime.MinValue, so the first change applies at once. A
            // later change arriving within FadeRefeshRate of the last applied one is dropped, and
            // the MouseUp handler applies the final value.
            var timeDifference = DateTime.Now - m_lastRedrawTime;

            if (timeDifference > LayoutViewerConstants.FadeRefeshRate)
            {
                m_lastRedrawTime = DateTime.Now;
                SetOpacity(m_trackBarVisibility.Value, m_trackBarVisibility.Maximum);
            }
        }

        /// <summary>
        /// Force a redraw once the mouse is released, ensures the label canvas gets drawn
        /// to its final value before the perpetuation redraws stop.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_transparencyItem_MouseUp(object sender, MouseEventArgs e)
        {
            SetOpacity(m_trackBarVisibility.Value, m_trackBarVisibility.Maximum);
        }

        /// <summary>
        /// Calls the controller to change the opacity of all nodes of the selected node.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="maxValue"></param>
        private void SetOpacity(int value, int maxValue)
        {
            // The cast to float avoids integer division. A track bar value of 37 with the
            // designer's Maximum of 100 gives 0.37, where integer division would give 0.
            if (m_contextItem != null)
            {
                var opacity = (float)value / maxValue;
                m_controller.ChangeOpacity(m_contextItem, opacity);
            }
        }

        /// <summary>
        /// Called when a node's check box is checked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayerChecked(object sender, ItemCheckedEventArgs e)
        {
            // Skips checks made programmatically during SetTree so they are not sent back to the
            // controller as user edits.
            if (ControlUpdater.Updating)
            {
                return;
            }

            var item = e.Item as TreeListItem;
            if (item != null)
            {
                m_controller.LayerChecked(item, item.Checked);
            }
        }

        /// <summary>
        /// Sets this layer visible, others invisible.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThisLayerOnly_Click(object sender, EventArgs e)
        {
            m_controller.SelectThisLayerOnly(m_contextItem);
        }

        /// <summary>
        /// Save the last expanded child node item to preserve its state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tree_ExpandedStateChanged(object sender, TreeListComboEventArgs e)
        {
            // Only group nodes store their expanded state; layer node expansion is ignored.
            // SetTree then rebuilds so its expand pass reapplies the stored state.
            if (ControlUpdater.Updating)
            {
                return;
            }

            if (!m_controller.IsLayerNode(e.Item))
            {
                m_controller.SetGroupNodeExpanded(e.Item, e.Item.Expanded);
                SetTree();
            }
        }

        /// <summary>
        /// Sets up the context menu for the item that was right-clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightClick_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Set the context node to the focused node
            m_contextItem = m_focusedItem;

            // Every menu handler uses m_contextItem, which is set here from the last mouse-down
            // row when the menu opens. Groups hide all colour items and Delete. Image layers show
            // Delete but hide the colour items. Other layers show the colour items and hide
            // Delete.
            bool isGroup = !m_controller.IsLayerNode(m_contextItem);
            bool isImageLayer = !isGroup && m_controller.IsImageLayer(m_contextItem.Name);
            bool canChangeColour = !isGroup && !isImageLayer;
            float nodeOpacity = m_controller.GetNodeOpacity(m_contextItem);

            m_thisLayerOnlyItem.Text = isGroup ? "Select This Group Only" : "Select This Layer Only";

            m_colourItem.Visible = canChangeColour;
            m_resetColourMenuItem.Visible = canChangeColour;
            m_resetAllColoursMenuItem.Visible = canChangeColour;

            m_deleteItem.Visible = isImageLayer;
            m_toolStripSeparator2.Visible = isImageLayer;

            // Turns the node's stored opacity into track bar units, for example 0.37 × 100 = 37,
            // so the slider opens at the node's current level.
            m_trackBarVisibility.Value = (int)(nodeOpacity * m_trackBarVisibility.Maximum);
        }

        private void resetAllColoursToDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks for confirmation through DialogBoxHelper.Show and resets only on Yes. The item
            // stays visible on every non-group layer, and the reset applies to all layers.
            var result = DialogBoxHelper.Show(() => MessageBox.Show(
                "This will reset all layer colours to defaults.\r\rAre you sure you want to continue?",
                "Layout Viewer",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question));

            if (result == DialogResult.Yes)
            {
                m_controller.ResetAllColours();
            }
        }

        private void resetColourToDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_contextItem == null)
            {
                return;
            }

            var result = DialogBoxHelper.Show(() => MessageBox.Show(
                "Reset this layer colour to default.\r\rAre you sure you want to continue?",
                "Layout Viewer",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question));

            if (result == DialogResult.Yes)
            {
                m_controller.ResetLayerColour(m_contextItem.Name);
            }
        }

        private void m_deleteItem_Click(object sender, EventArgs e)
        {
            // Runs only when a context item exists. The item is visible only for image layers,
            // whose Name is passed to DeleteImageLayer after the user answers Yes.
            if (m_contextItem != null)
            {
                string message = "Delete image layer." + Environment.NewLine + Environment.NewLine + "Are you sure you want to continue?";
                var result = DialogBoxHelper.Show(() => MessageBox.Show(
                    message,
                    "Layout Viewer",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question));

                if (result == DialogResult.Yes)
                {
                    m_controller.DeleteImageLayer(m_contextItem.Name);
                }
            }
        }

        #endregion Private Methods

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer wiring: the context menu is attached to m_tree, and the track bar raises
        /// ValueChanged for throttled updates and MouseUp for the final value. The tree has
        /// checkboxes, full-row select, owner draw and no header.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_layerRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_thisLayerOnlyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.m_labelVisibility = new System.Windows.Forms.ToolStripMenuItem();
            this.m_trackBarVisibility = new MELMELIA.Controls.ToolStrips.TrackBarToolStripItem();
            this.m_toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_colourItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_resetColourMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_resetAllColoursMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_deleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ColourDialog = new System.Windows.Forms.ColorDialog();
            this.m_tree = new LayerExplorer.Tree();
            this.m_nameColumn = new System.Windows.Forms.ColumnHeader();
            this.m_colourColumn = new System.Windows.Forms.ColumnHeader();
            this.m_layerRightClickMenu.SuspendLayout();
            this.SuspendLayout();
            //
            // m_layerRightClickMenu
            //
            this.m_layerRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_thisLayerOnlyItem,
            this.toolStripSeparator9,
            this.m_labelVisibility,
            this.m_trackBarVisibility,
            this.m_toolStripSeparator1,
            this.m_colourItem,
            this.m_resetColourMenuItem,
            this.m_resetAllColoursMenuItem,
            this.m_toolStripSeparator2,
            this.m_deleteItem});
            this.m_layerRightClickMenu.Name = "m_labelRightClickMenu";
            this.m_layerRightClickMenu.Size = new System.Drawing.Size(222, 204);
            this.m_layerRightClickMenu.Opening += new System.ComponentModel.CancelEventHandler(this.RightClick_Opening);
            //
            // m_thisLayerOnlyItem
            //
            this.m_thisLayerOnlyItem.Name = "m_thisLayerOnlyItem";
            this.m_thisLayerOnlyItem.Size = new System.Drawing.Size(221, 22);
            this.m_thisLayerOnlyItem.Text = "Select This Layer Only";
            this.m_thisLayerOnlyItem.Click += new System.EventHandler(this.ThisLayerOnly_Click);
            //
            // toolStripSeparator9
            //
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(218, 6);
            //
            // m_labelVisibility
            //
            this.m_labelVisibility.Name = "m_labelVisibility";
            this.m_labelVisibility.Size = new System.Drawing.Size(221, 22);
            this.m_labelVisibility.Text = "Visibility";
            //
            // m_trackBarVisibility
            //
            this.m_trackBarVisibility.AutoSize = false;
            this.m_trackBarVisibility.LargeChange = 5;
            this.m_trackBarVisibility.Maximum = 100;
            this.m_trackBarVisibility.Minimum = 0;
            this.m_trackBarVisibility.Name = "m_trackBarVisibility";
            this.m_trackBarVisibility.Size = new System.Drawing.Size(120, 25);
            this.m_trackBarVisibility.SmallChange = 1;
            this.m_trackBarVisibility.Text = "transparencyMenuItem";
            this.m_trackBarVisibility.TickStyle = System.Windows.Forms.TickStyle.None;
            this.m_trackBarVisibility.TrackbarAutoSize = false;
            this.m_trackBarVisibility.TrackBarSize = new System.Drawing.Size(120, 25);
            this.m_trackBarVisibility.Value = 0;
            this.m_trackBarVisibility.ValueChanged += new System.EventHandler(this.LayerTransparency_ValueChanged);
            this.m_trackBarVisibility.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_transparencyItem_MouseUp);
            //
            // m_toolStripSeparator1
            //
            this.m_toolStripSeparator1.Name = "m_toolStripSeparator1";
            this.m_toolStripSeparator1.Size = new System.Drawing.Size(218, 6);
            //
            // m_colourItem
            //
            this.m_colourItem.Name = "m_colourItem";
            this.m_colourItem.Size = new System.Drawing.Size(221, 22);
            this.m_colourItem.Text = "Change Colour";
            this.m_colourItem.Click += new System.EventHandler(this.LayerColour_Click);
            //
            // m_resetColourMenuItem
            //
            this.m_resetColourMenuItem.Name = "m_resetColourMenuItem";
            this.m_resetColourMenuItem.Size = new System.Drawing.Size(221, 22);
            this.m_resetColourMenuItem.Text = "Reset Colour To Default";
            this.m_resetColourMenuItem.Click += new System.EventHandler(this.resetColourToDefaultToolStripMenuItem_Click);
            //
            // m_resetAllColoursMenuItem
            //
            this.m_resetAllColoursMenuItem.Name = "m_resetAllColoursMenuItem";
            this.m_resetAllColoursMenuItem.Size = new System.Drawing.Size(221, 22);
            this.m_resetAllColoursMenuItem.Text = "Reset All Colours To Default";
            this.m_resetAllColoursMenuItem.Click += new System.EventHandler(this.resetAllColoursToDefaultToolStripMenuItem_Click);
            //
            // m_toolStripSeparator2
            //
            this.m_toolStripSeparator2.Name = "m_toolStripSeparator2";
            this.m_toolStripSeparator2.Size = new System.Drawing.Size(218, 6);
            //
            // m_deleteItem
            //
            this.m_deleteItem.Name = "m_deleteItem";
            this.m_deleteItem.Size = new System.Drawing.Size(221, 22);
            this.m_deleteItem.Text = "Delete";
            this.m_deleteItem.Click += new System.EventHandler(this.m_deleteItem_Click);
            //
            // m_tree
            //
            this.m_tree.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.m_tree.CheckBoxes = true;
            this.m_tree.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_nameColumn,
            this.m_colourColumn});
            this.m_tree.ContextMenuStrip = this.m_layerRightClickMenu;
            this.m_tree.CursorState = MELMELIA.Controls.Lists.MELMELIAListView.ListViewCursorState.Default;
            this.m_tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tree.FirstClickedItem = null;
            this.m_tree.FullRowSelect = true;
            this.m_tree.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_tree.LastClickedItem = null;
            this.m_tree.Location = new System.Drawing.Point(0, 0);
            this.m_tree.Name = "m_tree";
            this.m_tree.OwnerDraw = true;
            this.m_tree.Size = new System.Drawing.Size(266, 370);
            this.m_tree.TabIndex = 0;
            this.m_tree.UseCompatibleStateImageBehavior = false;
            this.m_tree.View = System.Windows.Forms.View.Details;
            this.m_tree.ExpandedStateChanged += new System.EventHandler<MELMELIA.Controls.TreeList.TreeListComboEventArgs>(this.Tree_ExpandedStateChanged);
            this.m_tree.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LayerChecked);
            this.m_tree.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.Tree_ItemSelectionChanged);
            this.m_tree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Tree_MouseDown);
            //
            // m_nameColumn
            //
            this.m_nameColumn.Text = "Name";
            //
            // m_colourColumn
            //
            this.m_colourColumn.Text = "Colour";
            this.m_colourColumn.Width = 10;
            //
            // LayerExplorer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tree);
            this.Name = "LayerExplorer";
            this.Size = new System.Drawing.Size(266, 370);
            this.m_layerRightClickMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        /// <summary>
        /// Each setter discards its input, GetExpandAndSortData returns null for every key, and
        /// SortData is always empty, so the tree keeps no expand or sort state of its own.
        /// </summary>
        private sealed class NoSortCollection : IDisplayDataCollection
        {
            #region IDisplayDataCollection Methods

            public void SetExpanded(string key, bool expanded) { }

            public void SetExpanded(ExpandAndSortData expandData, bool expanded) { }

            public void SetSortCriteria(string key, int column) { }

            public void SetSortCriteria(ExpandAndSortData sortData, int column) { }

            public ExpandAndSortData GetExpandAndSortData(string key)
            {
                return null;
            }

            public System.Collections.Generic.IEnumerable<ExpandAndSortData> SortData
            {
                get { yield break; }
            }

            #endregion IDisplayDataCollection Methods
        }

        /// <summary>
        /// The controller is set by LayerExplorer.SetController and is dereferenced on every
        /// sub-item paint.
        /// </summary>
        private class Tree : TreeListCombo
        {
            /// <summary>
            /// The controller on which all operations are invoked.
            /// </summary>
            public ILayerExplorerController Controller { get; set; }

            public Tree() : base(false) { }

            /// <summary>
            /// Override default drawing of items.
            /// </summary>
            /// <param name="e"></param>
            protected override void OnDrawItem(System.Windows.Forms.DrawListViewItemEventArgs e)
            {
                // The base runs first, then default row drawing is turned off so each cell's
                // drawing is decided in OnDrawSubItem.
                base.OnDrawItem(e);
                e.DrawDefault = false;
            }

            /// <summary>
            /// Override default drawing of subitems (drawing the coloured rectangles when they're
            /// supposed to be displayed).
            /// </summary>
            /// <param name="e"></param>
            protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
            {
                base.OnDrawSubItem(e);

                var node = e.Item as TreeListItem;
                // Only the second column of layer nodes is custom drawn; group rows and the name
                // column use default drawing. IsColourNode checks by reference against
                // SubItems[1].
                if (node != null && Controller.IsLayerNode(node) && IsColourNode())
                {
                    if (Controller.ShouldShowColourForItem(node))
                    {
                        ColourNodeRectangle(e, Controller.GetNodeColour(node));
                    }
                    else
                    {
                        HideNodeRectangle(e);
                    }

                    e.DrawDefault = false;
                }
                else
                {
                    e.DrawDefault = true;
                }

                bool IsColourNode() => e.SubItem == e.Item.SubItems[1];
            }

            /// <summary>
            /// Fills the rectangular subitem with the given colour and a border.
            /// </summary>
            /// <param name="e"></param>
            private static void ColourNodeRectangle(DrawListViewSubItemEventArgs e, System.Drawing.Color colour)
            {
                using (var brush = new System.Drawing.SolidBrush(colour))
                using (var border = new System.Drawing.Pen(System.Drawing.SystemBrushes.ControlText))
                {
                    DrawRectangle(e, brush, border);
                }
            }

            /// <summary>
            /// Draws the rectangle the colour of the background.
            /// </summary>
            /// <param name="e"> </param>
            private static void HideNodeRectangle(DrawListViewSubItemEventArgs e)
            {
                // Fill and outline both use the row's back colour, which paints over any swatch
                // left from an earlier paint.
                using (var backgroundBrush = new System.Drawing.SolidBrush(e.Item.BackColor))
                using (var backgroundPen = new System.Drawing.Pen(backgroundBrush))
                {
                    DrawRectangle(e, backgroundBrush, backgroundPen);
                }
            }

            private static void DrawRectangle(DrawListViewSubItemEventArgs e, System.Drawing.SolidBrush fillBrush, System.Drawing.Pen outlinePen)
            {
                // The fill is 2 pixels shorter than the cell, leaving a gap between swatches in
                // adjacent rows. The same rectangle is used for the outline.
                System.Drawing.Rectangle fillRect = new System.Drawing.Rectangle(e.Bounds.Location, new System.Drawing.Size(e.Bounds.Width, e.Bounds.Height - 2));
                e.Graphics.FillRectangle(fillBrush, fillRect);
                e.Graphics.DrawRectangle(outlinePen, fillRect);
            }

            /// <summary>
            /// Greatly simplifies out the sort mechanism, to just that of the original tree.
            /// </summary>
            public override IDisplayDataCollection DataDisplayInformation
            {
                get => m_dataDisplay;
                // Assignments are ignored, so the no-op collection cannot be replaced.
                set { }
            }

            private readonly NoSortCollection m_dataDisplay = new NoSortCollection();
        }

        private ILayerExplorerController m_controller;
        /// <summary>
        /// m_focusedItem is the last row hit by a mouse-down. m_contextItem is the copy fixed when
        /// the menu opens and is what the menu actions use.
        /// </summary>
        private TreeListItem m_focusedItem;
        /// <summary>
        /// m_layerCount holds the layer count at the last model rebuild, compared in SetTree.
        /// m_lastRedrawTime holds when opacity was last applied, for throttling.
        /// </summary>
        private int m_layerCount;
        private DateTime m_lastRedrawTime;
        private TreeListItem m_contextItem;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip m_layerRightClickMenu;
        private System.Windows.Forms.ToolStripMenuItem m_thisLayerOnlyItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        public System.Windows.Forms.ToolStripMenuItem m_colourItem;
        private System.Windows.Forms.ToolStripMenuItem m_labelVisibility;
        private MELMELIA.Controls.ToolStrips.TrackBarToolStripItem m_trackBarVisibility;
        public System.Windows.Forms.ColorDialog ColourDialog;
        private System.Windows.Forms.ColumnHeader m_nameColumn;
        private System.Windows.Forms.ColumnHeader m_colourColumn;
        private LayerExplorer.Tree m_tree;
        private System.Windows.Forms.ToolStripMenuItem m_resetAllColoursMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_resetColourMenuItem;
        private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem m_deleteItem;
    }
}
