namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
    partial class VariantPackFileSelector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_variantsList = new global::MELMELIA.Controls.Lists.MELMELIACheckedListView();
            this.m_selectAllCheckBox = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_variantsList
            // 
            this.m_variantsList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_variantsList.CheckBoxes = true;
            this.m_variantsList.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_variantsList.CursorState = global::MELMELIA.Controls.Lists.MELMELIAListView.ListViewCursorState.Default;
            this.m_variantsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_variantsList.HideSelection = false;
            this.m_variantsList.Location = new System.Drawing.Point(15, 2);
            this.m_variantsList.Margin = new System.Windows.Forms.Padding(5);
            this.m_variantsList.Name = "m_variantsList";
            this.m_variantsList.OwnerDraw = true;
            this.m_variantsList.Size = new System.Drawing.Size(266, 96);
            this.m_variantsList.TabIndex = 3;
            this.m_variantsList.UseCompatibleStateImageBehavior = false;
            this.m_variantsList.View = System.Windows.Forms.View.List;
            this.m_variantsList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_variantsListView_ItemCheck);
            this.m_variantsList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.m_variantsListView_SelectionChanged);
            // 
            // m_selectAllCheckBox
            // 
            this.m_selectAllCheckBox.AutoSize = true;
            this.m_selectAllCheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.m_selectAllCheckBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_selectAllCheckBox.Location = new System.Drawing.Point(0, 0);
            this.m_selectAllCheckBox.Margin = new System.Windows.Forms.Padding(2);
            this.m_selectAllCheckBox.Name = "m_selectAllCheckBox";
            this.m_selectAllCheckBox.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.m_selectAllCheckBox.Size = new System.Drawing.Size(296, 22);
            this.m_selectAllCheckBox.TabIndex = 4;
            this.m_selectAllCheckBox.Text = "All Variants";
            this.m_selectAllCheckBox.ThreeState = true;
            this.m_selectAllCheckBox.UseVisualStyleBackColor = false;
            this.m_selectAllCheckBox.Visible = false;
            this.m_selectAllCheckBox.CheckStateChanged += new System.EventHandler(this.m_selectAllCheckBox_CheckStateChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.m_variantsList);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 22);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(15, 2, 15, 0);
            this.panel1.Size = new System.Drawing.Size(296, 98);
            this.panel1.TabIndex = 2;
            // 
            // VariantPackFileSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_selectAllCheckBox);
            this.Name = "VariantPackFileSelector";
            this.Size = new System.Drawing.Size(296, 120);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private global::MELMELIA.Controls.Lists.MELMELIACheckedListView m_variantsList;
        private System.Windows.Forms.CheckBox m_selectAllCheckBox;
        private System.Windows.Forms.Panel panel1;
    }
}
