/*
 * Builds a panel made of a header strip docked along the top and a contents panel that fills the
 * rest, shown to callers through ContentPanel. The header properties hold no state of their own;
 * each reads or writes the matching property on the header strip. The contents panel's Paint event
 * is wired to panelContents_Paint, which picks how to paint it from the current HeaderStyle.
 * InitializeComponent must run in the constructor before any property is used, since every
 * accessor goes through the two child controls.
 */
#region Using directives

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using MELMELIA.WinForms;

#endregion

namespace MELMELIA.Controls
{
	[Designer(typeof(XJPanelDesigner))]
	[DefaultProperty("HeaderText")]
	public class XJPanel : XJUserControl
	{
		private HeaderStrip m_headerStrip;
		private Panel m_panelContents;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public XJPanel()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Gets the contents panel.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Panel ContentPanel
		{
			get { return m_panelContents; }
		}

		/// <summary>
		/// Gets/Sets the banner text.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("")]
		[Browsable(true)]
		[Description("Gets/Sets the text in the header.")]
		public string HeaderText
		{
			get { return m_headerStrip.Text; }
			// The value is written to both the strip and the control's own Text, so Text follows
			// the header.
			set { Text =	m_headerStrip.Text = value; }
		}

		/// <summary>
		/// Gets/Sets the secondary banner text.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("")]
		[Browsable(true)]
		[Description("Gets/Sets the secondary, right aligned, text in the header.")]
		public string SecondaryHeaderText
		{
			get { return m_headerStrip.SecondaryText; }
			set { m_headerStrip.SecondaryText = value; }
		}

		/// <summary>
		/// Gets/Sets the banner style.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(HeaderStripStyle.Large)]
		[Browsable(true)]
		[Description("Gets/Sets the style of the header.")]
		public HeaderStripStyle HeaderStyle
		{
			get { return m_headerStrip.HeaderStyle; }
			set { m_headerStrip.HeaderStyle = value; }
		}

		/// <summary>
		/// On Paint, handle custom rendering.
		/// </summary>
		private void panelContents_Paint(object sender, PaintEventArgs e)
		{
			// Render banner.
			if (HeaderStyle == HeaderStripStyle.Start)
			{
				// The rectangle uses this control's Width and Height, not the panel's, so in Start
				// style the whole visible contents area is filled white.
				Rectangle recBanner = new Rectangle(0, 0, Width, Height);
				e.Graphics.FillRectangle(Brushes.White, recBanner);
			}
			else
			{
				// Render normal.
				base.OnPaint(e);
			}
		}


		#region Auto Generated
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call runs even when disposing is false.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_panelContents = new System.Windows.Forms.Panel();
			this.m_headerStrip = new HeaderStrip();
			this.SuspendLayout();
			// 
			// m_panelContents
			// 
			this.m_panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panelContents.Location = new System.Drawing.Point(0, 25);
			this.m_panelContents.Name = "m_panelContents";
			this.m_panelContents.Size = new System.Drawing.Size(363, 125);
			this.m_panelContents.TabIndex = 1;
			this.m_panelContents.Paint += new System.Windows.Forms.PaintEventHandler(this.panelContents_Paint);
			// 
			// m_headerStrip
			// 
			this.m_headerStrip.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_headerStrip.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.m_headerStrip.ForeColor = System.Drawing.Color.White;
			this.m_headerStrip.Location = new System.Drawing.Point(0, 0);
			this.m_headerStrip.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
			this.m_headerStrip.Name = "m_headerStrip";
			this.m_headerStrip.Size = new System.Drawing.Size(363, 25);
			this.m_headerStrip.TabIndex = 0;
			this.m_headerStrip.TabStop = false;
			this.m_headerStrip.Text = "m_headerStrip";
			// 
			// XJPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_panelContents);
			this.Controls.Add(this.m_headerStrip);
			this.Name = "XJPanel";
			this.Size = new System.Drawing.Size(363, 150);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
