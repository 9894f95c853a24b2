/*
 * Shows one string in a label that fills the item, reports that text as the item's base value, and
 * sizes itself to the label's wrapped height plus padding. The label's mouse events are re-raised
 * as the item's own, so clicks and drags on the text reach the item.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.Controls.ExtendedListBox
{
	public class StringListBoxItem : ExtendedListBoxItem
	{
		/// <summary>
		/// Passes an empty message and skips InitializeComponent, so the label field stays null
		/// with this constructor.
		/// </summary>
		private StringListBoxItem() : base("")
		{
		}

		public StringListBoxItem( string message ) :
				base( message )
		{
			InitializeComponent();

			m_labelMessage.Text = message;
		}

		/// <summary>
		/// Reads the label live, so later LabelMessage changes show here too.
		/// </summary>
		public override object BaseItem => m_labelMessage.Text;

		internal string LabelMessage
		{
			get => m_labelMessage.Text;
			set => m_labelMessage.Text = value;
		}

		protected override void UpdateFont()
		{
			m_labelMessage.ForeColor = ForeColor;
			base.UpdateFont();
		}

		public override Size GetPreferredSize( Size proposedSize )
		{
			// Measures the label at the width inside the padding: with a proposed width of 181 and
			// the designer padding of 4, the label is measured at 173. The result keeps the full
			// 181 width and adds 8 to the label's height.
			Size adjustedProposedSize = new Size( proposedSize.Width - Padding.Left - Padding.Right, proposedSize.Height );
			Size preferredSize = m_labelMessage.GetPreferredSize( adjustedProposedSize );
			preferredSize.Width = proposedSize.Width;
			preferredSize.Height += Padding.Top + Padding.Bottom;
			return preferredSize;
		}

		/// <summary>
		/// Without this forwarding, clicks on the label would not reach the item.
		/// </summary>
		private void Label_Click( object sender, MouseEventArgs e )
		{
			OnClick(e);
		}


		private void Label_MouseDown( object sender, MouseEventArgs e )
		{
			OnMouseDown( e );
		}


		private void Label_MouseMove( object sender, MouseEventArgs e )
		{
			OnMouseMove( e );
		}


		private void Label_MouseUp( object sender, MouseEventArgs e )
		{
			OnMouseUp( e );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_labelMessage = new MELMELIA.Controls.XJLabel();
			this.SuspendLayout();
			// 
			// m_labelMessage
			// 
			this.m_labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_labelMessage.Location = new System.Drawing.Point(4, 4);
			this.m_labelMessage.Margin = new System.Windows.Forms.Padding(3);
			this.m_labelMessage.Name = "m_labelMessage";
			this.m_labelMessage.Size = new System.Drawing.Size(173, 62);
			this.m_labelMessage.TabIndex = 1;
			this.m_labelMessage.Text = "Text here";
			this.m_labelMessage.UseMnemonic = false;
			this.m_labelMessage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Label_Click);
			this.m_labelMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Label_MouseDown);
			this.m_labelMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Label_MouseMove);
			this.m_labelMessage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Label_MouseUp);
			// 
			// StringListBoxItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.m_labelMessage);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "StringListBoxItem";
			this.Padding = new System.Windows.Forms.Padding(4);
			this.Size = new System.Drawing.Size(181, 70);
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		private XJLabel m_labelMessage;
	}
}
