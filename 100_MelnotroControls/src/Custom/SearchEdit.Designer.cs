namespace Melnotro.Controls.Custom
{
    partial class SearchEdit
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.KeyShortcut keyShortcut1 = new DevExpress.Utils.KeyShortcut();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.searchBox = new Melnotro.Controls.Custom.SearchBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.searchBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // searchBox
            // 
            this.searchBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchBox.EditValue = "";
            this.searchBox.Location = new System.Drawing.Point(1, 1);
            this.searchBox.Margin = new System.Windows.Forms.Padding(0);
            this.searchBox.Name = "searchBox";
            this.searchBox.Properties.Appearance.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.searchBox.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.searchBox.Properties.Appearance.Options.UseFont = true;
            this.searchBox.Properties.Appearance.Options.UseForeColor = true;
            this.searchBox.Properties.AutoHeight = false;
            this.searchBox.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.searchBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 14, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(Resources.AdvancedSearchImage)), keyShortcut1, serializableAppearanceObject1, "", null, null, true)});
            this.searchBox.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.searchBox.Properties.NullValuePrompt = "Search";
            this.searchBox.Properties.NullValuePromptShowForEmptyValue = true;
            this.searchBox.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ButtonEditGenericSearchQuickAccess_Properties_ButtonClick);
            this.searchBox.Size = new System.Drawing.Size(229, 28);
            this.searchBox.TabIndex = 0;
            this.searchBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ButtonEditGenericSearchQuickAccess_KeyDown);
            // 
            // SearchEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.searchBox);
            this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(55, 20);
            this.Name = "SearchEdit";
            this.Size = new System.Drawing.Size(231, 30);
            ((System.ComponentModel.ISupportInitialize)(this.searchBox.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SearchBoxControl searchBox;
    }
}
