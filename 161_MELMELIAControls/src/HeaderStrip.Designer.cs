namespace MELMELIA.Controls
{
	partial class HeaderStrip
	{
		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// HeaderStrip
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.Name = "HeaderStrip";
			this.Size = new System.Drawing.Size(206, 45);
			this.ResumeLayout(false);
		}
	}
}
