/*
 * Provides an options page for the layout viewer's default colour palette and its muted opacity.
 * Edits are kept in m_colours and m_opacity and are written to the settings only when
 * CommitSettings runs. The colour table gets one 20-pixel row per palette colour and paints each
 * row itself. A click maps the mouse Y to a row and opens a colour picker for that entry. The
 * trackbar and the reset buttons change the opacity, then repaint the table so the preview
 * follows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using IContainer = System.ComponentModel.IContainer;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    [Lifetime(Lifetime.InstancePerDependency)]
    public class OptionsLayoutViewer : OptionsDialog.OptionsPage
    {
        #region Controls

        private Panel panel1;
        private Button m_resetColoursButton;
        private TrackBar m_visibilityTrackbar;
        private Label m_fadeLabel;
        private Button m_resetVisibilityButton;
        private DoubleBufferedLayoutPanel m_colourLayoutPanel;
        private IContainer components = null;
        private Label m_coloursLabel;
        #endregion

        private readonly LayoutViewerSettings m_settings;
        private readonly LayerColours m_layerColours;
        /// <summary>
        /// Working palette. Row i of the colour table shows element i.
        /// </summary>
        private List<Color> m_colours;
        /// <summary>
        /// Alpha from 0 to 255, matching the trackbar's range, used for the muted preview column.
        /// </summary>
        private int m_opacity;

        public override string Title => "Layout Viewer";

        public OptionsLayoutViewer(LayoutViewerSettings settings)
        {
            InitializeComponent();
            m_settings = settings;
            m_layerColours = new LayerColours(m_settings);
            m_opacity = m_settings.MutedSDOpacity;
            // The paint handler is hooked up before InitialiseOptions, so the refresh in
            // SetDefaultColours already draws the colours.
            m_colourLayoutPanel.CellPaint += doubleBufferedLayoutPanel_CellPaint;
            InitialiseOptions();
        }
        
        public override void CommitSettings()
        {
            m_settings.DefaultSDColours = m_colours;
            m_settings.MutedSDOpacity = m_opacity;
        }

        public override OptionsDialogPages Page => OptionsDialogPages.Visual;


        private void InitialiseOptions()
        {
            // An empty stored palette falls back to the defaults from LayerColours.
            if (m_settings.DefaultSDColours.Any())
            {
                SetDefaultColours(m_settings.DefaultSDColours);
            }
            else
            {
                SetDefaultColours(DefaultColours());
            }

            // Setting the trackbar raises ValueChanged only if the value actually changes.
            // m_opacity is therefore set to the same value beforehand in the constructor.
            m_visibilityTrackbar.Value = m_settings.MutedSDOpacity;            
        }

        /// <summary>
        /// Rebuilds the table from scratch with one absolute 20-pixel row per colour and a height
        /// of 20 × count. For example, 8 colours give 8 rows and a height of 160. The click handler
        /// relies on every row being the same height.
        /// </summary>
        private void SetDefaultColours(List<Color> colours)
        {
            m_colours = colours;
            m_colourLayoutPanel.RowCount = 0;
            m_colourLayoutPanel.RowStyles.Clear();
            m_colourLayoutPanel.Height = 0;
            for (int i = 0; i < m_colours.Count; i++)
            {
                m_colourLayoutPanel.RowCount++;
                m_colourLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
                m_colourLayoutPanel.Height += 20;
            }
            m_colourLayoutPanel.Refresh();
        }

        void doubleBufferedLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            if (m_colours != null && e.Row < m_colours.Count)
            {
                // Column 0 previews the muted colour at m_opacity over the black panel behind it.
                // Column 1 shows the same colour fully opaque.
                var opacity = e.Column == 0 ? m_opacity : 255;
                System.Drawing.Color color = System.Drawing.Color.FromArgb(opacity, m_colours[e.Row]);
                using (var targetBrush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(targetBrush, e.CellBounds);
                }
            }
        }

        private void m_doubleBufferedLayoutPanel_Click(object sender, EventArgs e)
        {
            int GetClickedTableRow(MouseEventArgs mouseEvent)
            {
                // Rows are equal in height, so the row index is Y divided by row height. For
                // example, a height of 160 over 8 rows gives 20 pixels a row, and Y = 45 maps to
                // row 2.
                var rowHeight = m_colourLayoutPanel.Height / m_colourLayoutPanel.RowCount;
                return mouseEvent.Y / rowHeight;
            }
            var row = GetClickedTableRow(e as MouseEventArgs);
            var dialog = new ColorDialog() { Color = m_colours[row], FullOpen = true };

            DialogResult result = DialogBoxHelper.Show(ParentForm, dialog);
            // Only OK writes the chosen colour back. Cancel leaves the palette as it was.
            if (result == DialogResult.OK)
            {
                m_colours[row] = dialog.Color;
                m_colourLayoutPanel.Refresh();
            }
        }

        private void m_resetButton_Click(object sender, EventArgs e)
        {
            // Called before DefaultColours reads the LayerColours defaults, so the rebuilt table
            // shows the reset palette.
            m_layerColours.ResetDefaultColours();            
            SetDefaultColours(DefaultColours());
        }

        private void m_resetVisibilityButton_Click(object sender, EventArgs e)
        {
            // The muted opacity is set on the settings as a fraction. Then the 0–255
            // MutedSDOpacity value is read back into both the trackbar and m_opacity.
            m_settings.MutedOpacity = 0.15f;
            m_opacity = m_visibilityTrackbar.Value = m_settings.MutedSDOpacity;

            m_colourLayoutPanel.Refresh();
        }

        private List<System.Drawing.Color> DefaultColours()
        {
            return m_layerColours.DefaultColours
                .Select(c => c.ToSystemDrawingColor())
                .ToList();
        }

        private void m_visibilityTrackbar_ValueChanged(object sender, EventArgs e)
        {
           // Changes the preview only. The settings are not written until CommitSettings.
           m_opacity = m_visibilityTrackbar.Value;
            m_colourLayoutPanel.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_colourLayoutPanel = new MELMELIA.Controls.DoubleBufferedLayoutPanel();
            this.m_resetColoursButton = new System.Windows.Forms.Button();
            this.m_visibilityTrackbar = new System.Windows.Forms.TrackBar();
            this.m_fadeLabel = new System.Windows.Forms.Label();
            this.m_resetVisibilityButton = new System.Windows.Forms.Button();
            this.m_coloursLabel = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_visibilityTrackbar)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.m_colourLayoutPanel);
            this.panel1.Location = new System.Drawing.Point(25, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(245, 392);
            this.panel1.TabIndex = 2;
            // 
            // m_colourLayoutPanel
            // 
            this.m_colourLayoutPanel.ColumnCount = 2;
            this.m_colourLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_colourLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_colourLayoutPanel.Location = new System.Drawing.Point(19, 13);
            this.m_colourLayoutPanel.Name = "m_colourLayoutPanel";
            this.m_colourLayoutPanel.RowCount = 2;
            this.m_colourLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_colourLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_colourLayoutPanel.Size = new System.Drawing.Size(207, 363);
            this.m_colourLayoutPanel.TabIndex = 2;
            this.m_colourLayoutPanel.Click += new System.EventHandler(this.m_doubleBufferedLayoutPanel_Click);
            // 
            // m_resetColoursButton
            // 
            this.m_resetColoursButton.Location = new System.Drawing.Point(290, 167);
            this.m_resetColoursButton.Name = "m_resetColoursButton";
            this.m_resetColoursButton.Size = new System.Drawing.Size(166, 23);
            this.m_resetColoursButton.TabIndex = 3;
            this.m_resetColoursButton.Text = "Restore Default Colours";
            this.m_resetColoursButton.UseVisualStyleBackColor = true;
            this.m_resetColoursButton.Click += new System.EventHandler(this.m_resetButton_Click);
            // 
            // m_visibilityTrackbar
            // 
            this.m_visibilityTrackbar.Location = new System.Drawing.Point(290, 68);
            this.m_visibilityTrackbar.Maximum = 255;
            this.m_visibilityTrackbar.Name = "m_visibilityTrackbar";
            this.m_visibilityTrackbar.Size = new System.Drawing.Size(166, 45);
            this.m_visibilityTrackbar.TabIndex = 4;
            this.m_visibilityTrackbar.TickFrequency = 10;
            this.m_visibilityTrackbar.ValueChanged += new System.EventHandler(this.m_visibilityTrackbar_ValueChanged);
            // 
            // m_fadeLabel
            // 
            this.m_fadeLabel.AutoSize = true;
            this.m_fadeLabel.Location = new System.Drawing.Point(298, 42);
            this.m_fadeLabel.Name = "m_fadeLabel";
            this.m_fadeLabel.Size = new System.Drawing.Size(79, 13);
            this.m_fadeLabel.TabIndex = 5;
            this.m_fadeLabel.Text = "Default visibility";
            // 
            // m_resetVisibilityButton
            // 
            this.m_resetVisibilityButton.Location = new System.Drawing.Point(290, 119);
            this.m_resetVisibilityButton.Name = "m_resetVisibilityButton";
            this.m_resetVisibilityButton.Size = new System.Drawing.Size(166, 23);
            this.m_resetVisibilityButton.TabIndex = 6;
            this.m_resetVisibilityButton.Text = "Restore Default Visibility";
            this.m_resetVisibilityButton.UseVisualStyleBackColor = true;
            this.m_resetVisibilityButton.Click += new System.EventHandler(this.m_resetVisibilityButton_Click);
            // 
            // m_coloursLabel
            // 
            this.m_coloursLabel.AutoSize = true;
            this.m_coloursLabel.Location = new System.Drawing.Point(22, 13);
            this.m_coloursLabel.Name = "m_coloursLabel";
            this.m_coloursLabel.Size = new System.Drawing.Size(224, 13);
            this.m_coloursLabel.TabIndex = 8;
            this.m_coloursLabel.Text = "Default colour palette, click on a colour to edit";
            // 
            // OptionsLayoutViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_coloursLabel);
            this.Controls.Add(this.m_resetVisibilityButton);
            this.Controls.Add(this.m_fadeLabel);
            this.Controls.Add(this.m_visibilityTrackbar);
            this.Controls.Add(this.m_resetColoursButton);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "OptionsLayoutViewer";
            this.Size = new System.Drawing.Size(534, 436);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_visibilityTrackbar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
