namespace MELMELIA.LayoutViewer.PresentationLayer
{
    partial class ImageLayerEditDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_zoomGroupBox = new System.Windows.Forms.GroupBox();
            this.m_scaleNumericY = new System.Windows.Forms.NumericUpDown();
            this.m_scaleYLabel = new System.Windows.Forms.Label();
            this.m_scaleXLabel = new System.Windows.Forms.Label();
            this.m_scaleNumericX = new System.Windows.Forms.NumericUpDown();
            this.m_moveGroupBox = new System.Windows.Forms.GroupBox();
            this.m_translateAmountTextBox = new MELMELIA.Controls.XJTextBox();
            this.m_downButton = new System.Windows.Forms.Button();
            this.m_rightButton = new System.Windows.Forms.Button();
            this.m_leftButton = new System.Windows.Forms.Button();
            this.m_upButton = new System.Windows.Forms.Button();
            this.m_flipGroupBox = new System.Windows.Forms.GroupBox();
            this.m_flipVerticalButton = new System.Windows.Forms.Button();
            this.m_flipHorizontalButton = new System.Windows.Forms.Button();
            this.m_rotateGroupBox = new System.Windows.Forms.GroupBox();
            this.m_rotateAntiClockwiseButton = new System.Windows.Forms.Button();
            this.m_rotateClockwise = new System.Windows.Forms.Button();
            this.m_angleLabel = new System.Windows.Forms.Label();
            this.m_angleTextBox = new MELMELIA.Controls.XJTextBox();
            this.m_fitToBoundsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_fitToBoundsStepNumber = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_fitBoundsText = new MELMELIA.Controls.XJTextBox();
            this.m_fitToBoundsButton = new System.Windows.Forms.Button();
            this.m_resetButton = new System.Windows.Forms.Button();
            this.m_saveButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.m_opacityTrackbar = new System.Windows.Forms.TrackBar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_zoomGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_scaleNumericY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_scaleNumericX)).BeginInit();
            this.m_moveGroupBox.SuspendLayout();
            this.m_flipGroupBox.SuspendLayout();
            this.m_rotateGroupBox.SuspendLayout();
            this.m_fitToBoundsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_opacityTrackbar)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_zoomGroupBox
            // 
            this.m_zoomGroupBox.Controls.Add(this.m_scaleNumericY);
            this.m_zoomGroupBox.Controls.Add(this.m_scaleYLabel);
            this.m_zoomGroupBox.Controls.Add(this.m_scaleXLabel);
            this.m_zoomGroupBox.Controls.Add(this.m_scaleNumericX);
            this.m_zoomGroupBox.Location = new System.Drawing.Point(107, 12);
            this.m_zoomGroupBox.Name = "m_zoomGroupBox";
            this.m_zoomGroupBox.Size = new System.Drawing.Size(97, 122);
            this.m_zoomGroupBox.TabIndex = 0;
            this.m_zoomGroupBox.TabStop = false;
            this.m_zoomGroupBox.Text = "Scale";
            // 
            // m_scaleNumericY
            // 
            this.m_scaleNumericY.DecimalPlaces = 3;
            this.m_scaleNumericY.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.m_scaleNumericY.Location = new System.Drawing.Point(27, 56);
            this.m_scaleNumericY.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.m_scaleNumericY.Name = "m_scaleNumericY";
            this.m_scaleNumericY.Size = new System.Drawing.Size(58, 20);
            this.m_scaleNumericY.TabIndex = 3;
            this.m_scaleNumericY.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_scaleNumericY.ValueChanged += new System.EventHandler(this.m_scaleNumericY_ValueChanged);
            // 
            // m_scaleYLabel
            // 
            this.m_scaleYLabel.AutoSize = true;
            this.m_scaleYLabel.Location = new System.Drawing.Point(7, 58);
            this.m_scaleYLabel.Name = "m_scaleYLabel";
            this.m_scaleYLabel.Size = new System.Drawing.Size(14, 13);
            this.m_scaleYLabel.TabIndex = 2;
            this.m_scaleYLabel.Text = "Y";
            // 
            // m_scaleXLabel
            // 
            this.m_scaleXLabel.AutoSize = true;
            this.m_scaleXLabel.Location = new System.Drawing.Point(7, 31);
            this.m_scaleXLabel.Name = "m_scaleXLabel";
            this.m_scaleXLabel.Size = new System.Drawing.Size(14, 13);
            this.m_scaleXLabel.TabIndex = 1;
            this.m_scaleXLabel.Text = "X";
            // 
            // m_scaleNumericX
            // 
            this.m_scaleNumericX.DecimalPlaces = 3;
            this.m_scaleNumericX.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.m_scaleNumericX.Location = new System.Drawing.Point(27, 29);
            this.m_scaleNumericX.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.m_scaleNumericX.Name = "m_scaleNumericX";
            this.m_scaleNumericX.Size = new System.Drawing.Size(58, 20);
            this.m_scaleNumericX.TabIndex = 0;
            this.m_scaleNumericX.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.m_scaleNumericX.ValueChanged += new System.EventHandler(this.m_scaleNumericX_ValueChanged);
            // 
            // m_moveGroupBox
            // 
            this.m_moveGroupBox.Controls.Add(this.m_translateAmountTextBox);
            this.m_moveGroupBox.Controls.Add(this.m_downButton);
            this.m_moveGroupBox.Controls.Add(this.m_rightButton);
            this.m_moveGroupBox.Controls.Add(this.m_leftButton);
            this.m_moveGroupBox.Controls.Add(this.m_upButton);
            this.m_moveGroupBox.Location = new System.Drawing.Point(212, 12);
            this.m_moveGroupBox.Name = "m_moveGroupBox";
            this.m_moveGroupBox.Size = new System.Drawing.Size(142, 122);
            this.m_moveGroupBox.TabIndex = 1;
            this.m_moveGroupBox.TabStop = false;
            this.m_moveGroupBox.Text = "Move";
            // 
            // m_translateAmountTextBox
            // 
            this.m_translateAmountTextBox.Location = new System.Drawing.Point(41, 49);
            this.m_translateAmountTextBox.Name = "m_translateAmountTextBox";
            this.m_translateAmountTextBox.Size = new System.Drawing.Size(61, 20);
            this.m_translateAmountTextBox.TabIndex = 4;
            this.m_translateAmountTextBox.Text = "1";
            this.m_translateAmountTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_downButton
            // 
            this.m_downButton.FlatAppearance.BorderSize = 0;
            this.m_downButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.m_downButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.m_downButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_downButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.pagedown;
            this.m_downButton.Location = new System.Drawing.Point(52, 75);
            this.m_downButton.Name = "m_downButton";
            this.m_downButton.Size = new System.Drawing.Size(33, 33);
            this.m_downButton.TabIndex = 3;
            this.m_downButton.UseVisualStyleBackColor = true;
            this.m_downButton.Click += new System.EventHandler(this.m_downButton_Click);
            // 
            // m_rightButton
            // 
            this.m_rightButton.FlatAppearance.BorderSize = 0;
            this.m_rightButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.m_rightButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.m_rightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_rightButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.right;
            this.m_rightButton.Location = new System.Drawing.Point(108, 42);
            this.m_rightButton.Name = "m_rightButton";
            this.m_rightButton.Size = new System.Drawing.Size(26, 32);
            this.m_rightButton.TabIndex = 2;
            this.m_rightButton.UseVisualStyleBackColor = true;
            this.m_rightButton.Click += new System.EventHandler(this.m_rightButton_Click);
            // 
            // m_leftButton
            // 
            this.m_leftButton.FlatAppearance.BorderSize = 0;
            this.m_leftButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.m_leftButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.m_leftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_leftButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.left;
            this.m_leftButton.Location = new System.Drawing.Point(4, 42);
            this.m_leftButton.Name = "m_leftButton";
            this.m_leftButton.Size = new System.Drawing.Size(31, 34);
            this.m_leftButton.TabIndex = 1;
            this.m_leftButton.UseVisualStyleBackColor = true;
            this.m_leftButton.Click += new System.EventHandler(this.m_leftButton_Click);
            // 
            // m_upButton
            // 
            this.m_upButton.FlatAppearance.BorderSize = 0;
            this.m_upButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.m_upButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.m_upButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_upButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.pageup;
            this.m_upButton.Location = new System.Drawing.Point(52, 12);
            this.m_upButton.Name = "m_upButton";
            this.m_upButton.Size = new System.Drawing.Size(33, 31);
            this.m_upButton.TabIndex = 0;
            this.m_upButton.UseVisualStyleBackColor = true;
            this.m_upButton.Click += new System.EventHandler(this.m_upButton_Click);
            // 
            // m_flipGroupBox
            // 
            this.m_flipGroupBox.Controls.Add(this.m_flipVerticalButton);
            this.m_flipGroupBox.Controls.Add(this.m_flipHorizontalButton);
            this.m_flipGroupBox.Location = new System.Drawing.Point(360, 12);
            this.m_flipGroupBox.Name = "m_flipGroupBox";
            this.m_flipGroupBox.Size = new System.Drawing.Size(75, 122);
            this.m_flipGroupBox.TabIndex = 2;
            this.m_flipGroupBox.TabStop = false;
            this.m_flipGroupBox.Text = "Flip";
            // 
            // m_flipVerticalButton
            // 
            this.m_flipVerticalButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_flipVerticalButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.flip_vertical_20x20px;
            this.m_flipVerticalButton.Location = new System.Drawing.Point(20, 73);
            this.m_flipVerticalButton.Name = "m_flipVerticalButton";
            this.m_flipVerticalButton.Size = new System.Drawing.Size(30, 23);
            this.m_flipVerticalButton.TabIndex = 1;
            this.m_flipVerticalButton.UseVisualStyleBackColor = true;
            this.m_flipVerticalButton.Click += new System.EventHandler(this.m_flipVerticalButton_Click);
            // 
            // m_flipHorizontalButton
            // 
            this.m_flipHorizontalButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_flipHorizontalButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.flip_horizontal_20x20px;
            this.m_flipHorizontalButton.Location = new System.Drawing.Point(20, 23);
            this.m_flipHorizontalButton.Name = "m_flipHorizontalButton";
            this.m_flipHorizontalButton.Size = new System.Drawing.Size(30, 23);
            this.m_flipHorizontalButton.TabIndex = 0;
            this.m_flipHorizontalButton.UseVisualStyleBackColor = true;
            this.m_flipHorizontalButton.Click += new System.EventHandler(this.m_flipHorizontalButton_Click);
            // 
            // m_rotateGroupBox
            // 
            this.m_rotateGroupBox.Controls.Add(this.m_rotateAntiClockwiseButton);
            this.m_rotateGroupBox.Controls.Add(this.m_rotateClockwise);
            this.m_rotateGroupBox.Controls.Add(this.m_angleLabel);
            this.m_rotateGroupBox.Controls.Add(this.m_angleTextBox);
            this.m_rotateGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_rotateGroupBox.Location = new System.Drawing.Point(107, 140);
            this.m_rotateGroupBox.Name = "m_rotateGroupBox";
            this.m_rotateGroupBox.Size = new System.Drawing.Size(97, 136);
            this.m_rotateGroupBox.TabIndex = 3;
            this.m_rotateGroupBox.TabStop = false;
            this.m_rotateGroupBox.Text = "Rotate";
            // 
            // m_rotateAntiClockwiseButton
            // 
            this.m_rotateAntiClockwiseButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.m_rotateAntiClockwiseButton.FlatAppearance.BorderSize = 0;
            this.m_rotateAntiClockwiseButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.m_rotateAntiClockwiseButton.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.m_rotateAntiClockwiseButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_rotateAntiClockwiseButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.rotate_left;
            this.m_rotateAntiClockwiseButton.Location = new System.Drawing.Point(56, 21);
            this.m_rotateAntiClockwiseButton.Name = "m_rotateAntiClockwiseButton";
            this.m_rotateAntiClockwiseButton.Size = new System.Drawing.Size(29, 23);
            this.m_rotateAntiClockwiseButton.TabIndex = 3;
            this.m_rotateAntiClockwiseButton.UseVisualStyleBackColor = true;
            this.m_rotateAntiClockwiseButton.Click += new System.EventHandler(this.m_rotateAntiClockwiseButton_Click);
            // 
            // m_rotateClockwise
            // 
            this.m_rotateClockwise.FlatAppearance.BorderSize = 0;
            this.m_rotateClockwise.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.m_rotateClockwise.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.m_rotateClockwise.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_rotateClockwise.Image = global::MELMELIA.LayoutViewer.Properties.Resources.rotate_right;
            this.m_rotateClockwise.Location = new System.Drawing.Point(6, 21);
            this.m_rotateClockwise.Name = "m_rotateClockwise";
            this.m_rotateClockwise.Size = new System.Drawing.Size(29, 23);
            this.m_rotateClockwise.TabIndex = 2;
            this.m_rotateClockwise.UseVisualStyleBackColor = true;
            this.m_rotateClockwise.Click += new System.EventHandler(this.m_rotateClockwise_Click);
            // 
            // m_angleLabel
            // 
            this.m_angleLabel.AutoSize = true;
            this.m_angleLabel.Location = new System.Drawing.Point(7, 78);
            this.m_angleLabel.Name = "m_angleLabel";
            this.m_angleLabel.Size = new System.Drawing.Size(34, 13);
            this.m_angleLabel.TabIndex = 1;
            this.m_angleLabel.Text = "Angle";
            // 
            // m_angleTextBox
            // 
            this.m_angleTextBox.Location = new System.Drawing.Point(47, 75);
            this.m_angleTextBox.Name = "m_angleTextBox";
            this.m_angleTextBox.Size = new System.Drawing.Size(38, 20);
            this.m_angleTextBox.TabIndex = 0;
            this.m_angleTextBox.Text = "90";
            // 
            // m_fitToBoundsGroupBox
            // 
            this.m_fitToBoundsGroupBox.Controls.Add(this.m_fitToBoundsStepNumber);
            this.m_fitToBoundsGroupBox.Controls.Add(this.pictureBox1);
            this.m_fitToBoundsGroupBox.Controls.Add(this.m_fitBoundsText);
            this.m_fitToBoundsGroupBox.Controls.Add(this.m_fitToBoundsButton);
            this.m_fitToBoundsGroupBox.Location = new System.Drawing.Point(212, 140);
            this.m_fitToBoundsGroupBox.Name = "m_fitToBoundsGroupBox";
            this.m_fitToBoundsGroupBox.Size = new System.Drawing.Size(223, 136);
            this.m_fitToBoundsGroupBox.TabIndex = 4;
            this.m_fitToBoundsGroupBox.TabStop = false;
            this.m_fitToBoundsGroupBox.Text = "FitToBounds";
            // 
            // m_fitToBoundsStepNumber
            // 
            this.m_fitToBoundsStepNumber.AutoSize = true;
            this.m_fitToBoundsStepNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_fitToBoundsStepNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_fitToBoundsStepNumber.Location = new System.Drawing.Point(163, 78);
            this.m_fitToBoundsStepNumber.Name = "m_fitToBoundsStepNumber";
            this.m_fitToBoundsStepNumber.Size = new System.Drawing.Size(43, 46);
            this.m_fitToBoundsStepNumber.TabIndex = 3;
            this.m_fitToBoundsStepNumber.Text = "1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::MELMELIA.LayoutViewer.Properties.Resources.fit_to_bounds;
            this.pictureBox1.Location = new System.Drawing.Point(99, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(110, 43);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // m_fitBoundsText
            // 
            this.m_fitBoundsText.Location = new System.Drawing.Point(6, 78);
            this.m_fitBoundsText.Multiline = true;
            this.m_fitBoundsText.Name = "m_fitBoundsText";
            this.m_fitBoundsText.Size = new System.Drawing.Size(151, 51);
            this.m_fitBoundsText.TabIndex = 1;
            // 
            // m_fitToBoundsButton
            // 
            this.m_fitToBoundsButton.Location = new System.Drawing.Point(6, 39);
            this.m_fitToBoundsButton.Name = "m_fitToBoundsButton";
            this.m_fitToBoundsButton.Size = new System.Drawing.Size(75, 23);
            this.m_fitToBoundsButton.TabIndex = 0;
            this.m_fitToBoundsButton.Text = "Start";
            this.m_fitToBoundsButton.UseVisualStyleBackColor = true;
            this.m_fitToBoundsButton.Click += new System.EventHandler(this.m_fitToBoundsButton_Click);
            // 
            // m_resetButton
            // 
            this.m_resetButton.Location = new System.Drawing.Point(12, 282);
            this.m_resetButton.Name = "m_resetButton";
            this.m_resetButton.Size = new System.Drawing.Size(75, 23);
            this.m_resetButton.TabIndex = 5;
            this.m_resetButton.Text = "Reset";
            this.m_resetButton.UseVisualStyleBackColor = true;
            this.m_resetButton.Click += new System.EventHandler(this.m_resetButton_Click);
            // 
            // m_saveButton
            // 
            this.m_saveButton.Location = new System.Drawing.Point(279, 282);
            this.m_saveButton.Name = "m_saveButton";
            this.m_saveButton.Size = new System.Drawing.Size(75, 23);
            this.m_saveButton.TabIndex = 6;
            this.m_saveButton.Text = "OK";
            this.m_saveButton.UseVisualStyleBackColor = true;
            this.m_saveButton.Click += new System.EventHandler(this.m_saveButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Location = new System.Drawing.Point(360, 282);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 7;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_opacityTrackbar
            // 
            this.m_opacityTrackbar.Location = new System.Drawing.Point(18, 26);
            this.m_opacityTrackbar.Maximum = 255;
            this.m_opacityTrackbar.Name = "m_opacityTrackbar";
            this.m_opacityTrackbar.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.m_opacityTrackbar.Size = new System.Drawing.Size(45, 226);
            this.m_opacityTrackbar.TabIndex = 8;
            this.m_opacityTrackbar.Value = 255;
            this.m_opacityTrackbar.Scroll += new System.EventHandler(this.m_opacityTrackbar_Scroll);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_opacityTrackbar);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(89, 264);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Transparency";
            // 
            // ImageLayerEditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 316);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_saveButton);
            this.Controls.Add(this.m_resetButton);
            this.Controls.Add(this.m_fitToBoundsGroupBox);
            this.Controls.Add(this.m_rotateGroupBox);
            this.Controls.Add(this.m_flipGroupBox);
            this.Controls.Add(this.m_moveGroupBox);
            this.Controls.Add(this.m_zoomGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ImageLayerEditDialog";
            this.Text = "Edit Image Layer";
            this.m_zoomGroupBox.ResumeLayout(false);
            this.m_zoomGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_scaleNumericY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_scaleNumericX)).EndInit();
            this.m_moveGroupBox.ResumeLayout(false);
            this.m_moveGroupBox.PerformLayout();
            this.m_flipGroupBox.ResumeLayout(false);
            this.m_rotateGroupBox.ResumeLayout(false);
            this.m_rotateGroupBox.PerformLayout();
            this.m_fitToBoundsGroupBox.ResumeLayout(false);
            this.m_fitToBoundsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_opacityTrackbar)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox m_zoomGroupBox;
        private System.Windows.Forms.NumericUpDown m_scaleNumericX;
        private System.Windows.Forms.Label m_scaleXLabel;
        private System.Windows.Forms.NumericUpDown m_scaleNumericY;
        private System.Windows.Forms.Label m_scaleYLabel;
        private System.Windows.Forms.GroupBox m_moveGroupBox;
        private System.Windows.Forms.Button m_downButton;
        private System.Windows.Forms.Button m_rightButton;
        private System.Windows.Forms.Button m_leftButton;
        private System.Windows.Forms.Button m_upButton;
        private Controls.XJTextBox m_translateAmountTextBox;
        private System.Windows.Forms.GroupBox m_flipGroupBox;
        private System.Windows.Forms.Button m_flipVerticalButton;
        private System.Windows.Forms.Button m_flipHorizontalButton;
        private System.Windows.Forms.GroupBox m_rotateGroupBox;
        private System.Windows.Forms.Button m_rotateAntiClockwiseButton;
        private System.Windows.Forms.Button m_rotateClockwise;
        private System.Windows.Forms.Label m_angleLabel;
        private Controls.XJTextBox m_angleTextBox;
        private System.Windows.Forms.GroupBox m_fitToBoundsGroupBox;
        private System.Windows.Forms.Button m_fitToBoundsButton;
        private Controls.XJTextBox m_fitBoundsText;
        private System.Windows.Forms.Button m_resetButton;
        private System.Windows.Forms.Button m_saveButton;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Label m_fitToBoundsStepNumber;
        private System.Windows.Forms.TrackBar m_opacityTrackbar;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
