/*
 * Shows a banner docked to the top, whose text is a LinkLabel that fills the panel. SetProperties
 * applies colours, font, text with optional links, wrapping and initial visibility, and link
 * clicks are raised again from the panel. Wrapping works through OnSizeChanged, which caps the
 * label's width at the panel's so the auto-sized panel grows taller instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
	public class BannerPanel : Panel
	{
		/// <summary>
		/// Reads and writes the inner label's text, so the panel shows no text of its own.
		/// </summary>
		public override string Text
		{
			get => m_bannerLabel.Text;
			set
			{
				m_bannerLabel.Text = value;
			}
		}

		[DefaultValue( false )]
		public bool Visible
		{
			get => base.Visible;
			set => base.Visible = value;
		}

		private bool m_wrapText;

		public event EventHandler<LinkLabelLinkClickedEventArgs> LinkClicked;

		#region Designer code

		private IContainer? components;

		private LinkLabel m_bannerLabel;

		public BannerPanel()
		{
			InitializeComponent();

			DoubleBuffered = true;
			Dock = DockStyle.Top;
		}

		/// <summary>
		/// Apply a set of properties
		/// </summary>
		public void SetProperties( BannerProperties properties )
		{
			BackColor = properties.BackColour;
			ForeColor = properties.ForeColour;
			if (properties.Font != null)
			{
				m_bannerLabel.Font = properties.Font;
			}
			// Links are cleared first so none from an earlier call remain; with no text, as for
			// BannerProperties.Empty, the label is blanked.
			m_bannerLabel.Links.Clear();
			if (properties.Text is not null )
			{
				var formatter = new LinkFormatter( properties.Text );

				m_bannerLabel.Text = formatter.Message;
				foreach ( var link in formatter.Links )
				{
					// When UseLinks is false the links are still added, but disabled, so clicking
					// them does nothing.
					link.Enabled = properties.UseLinks;
					m_bannerLabel.Links.Add( link );
				}
			}
			else
			{
				m_bannerLabel.Text = "";
			}
			m_wrapText = properties.WrapText;
			Visible = properties.StartVisible;
		}
		protected override void OnSizeChanged( EventArgs e )
		{
			//	Constrain the width of the LinkLabel so that its text wraps and the panel
			//	expands to contain the full wrapped size of the LinkLabel
			if ( m_wrapText )
			{
				m_bannerLabel.MaximumSize = new Size( Width, 0 );
			}

			base.OnSizeChanged( e );
		}

		//	Redirect this, so the owner knows
		private void m_bannerLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			LinkClicked?.Invoke( this, e );
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components is not null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.m_bannerLabel = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // m_bannerLabel
            // 
            this.m_bannerLabel.AutoSize = true;
            this.m_bannerLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_bannerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_bannerLabel.Location = new System.Drawing.Point(0, 0);
            this.m_bannerLabel.Name = "m_bannerLabel";
            this.m_bannerLabel.Padding = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.m_bannerLabel.Size = new System.Drawing.Size(76, 33);
            this.m_bannerLabel.TabIndex = 0;
            this.m_bannerLabel.TabStop = true;
            this.m_bannerLabel.Text = "Banner text...";
            this.m_bannerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_bannerLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_bannerLabel_LinkClicked);
            // 
            // BannerPanel
            // 
            this.AutoSize = true;
            this.Controls.Add(this.m_bannerLabel);
            this.Size = new System.Drawing.Size(79, 33);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
	}
}
