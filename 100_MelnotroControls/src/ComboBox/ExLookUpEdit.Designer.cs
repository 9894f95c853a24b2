namespace Melnotro.Controls.ComboBox
{
    partial class ExLookUpEdit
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
            this.lookUpEdit = new Melnotro.Controls.ComboBox.CustomLookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lookUpEdit
            // 
            this.lookUpEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lookUpEdit.EditValue = "";
            this.lookUpEdit.Location = new System.Drawing.Point(1, 1);
            this.lookUpEdit.Margin = new System.Windows.Forms.Padding(0);
            this.lookUpEdit.Name = "lookUpEdit";
            this.lookUpEdit.Properties.AutoHeight = false;
            this.lookUpEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.lookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookUpEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.lookUpEdit.Properties.NullValuePrompt = "---";
            this.lookUpEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.lookUpEdit.Size = new System.Drawing.Size(148, 24);
            this.lookUpEdit.TabIndex = 0;
            // 
            // ExLookUpEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lookUpEdit);
            this.Name = "ExLookUpEdit";
            this.Size = new System.Drawing.Size(148, 24);
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CustomLookUpEdit lookUpEdit;
    }
}
