using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.XJLinks;
using MELMELIA.Errors;

namespace MELMELIA.Controls.ExtendedListBox
{
	/// <summary>
	/// <para>LinkLabelListBoxItem extends ExtendedListBoxItem by including a
	/// hyperlink-capable label control.</para>
	/// 
	/// <para>The LinkLabel can use multiword links with links to LinkableItemBase
	/// object. Subclasses implement the link fields and provide public constructors
	/// that supply them.</para>
	/// 
	/// <para>The LinkLabel has built in UI to show relevant messages.</para>
	/// </summary>
	[TypeDescriptionProvider(typeof(ConcreteClassProvider))]
	[ConcreteClass(typeof(ConcreteLinkLabelListBoxItem))]
	public abstract class LinkLabelListBoxItem : ExtendedListBoxItem
	{
		#region Fields

		/// <summary>
		/// Default message text used by the parameterless constructor.
		/// </summary>
		internal const string BaseMessage = "Message appears here...";

		/// <summary>
		/// Supply tooltips to base and child controls
		/// </summary>
		protected readonly ToolTip m_toolTip;

		#endregion

		#region Properties

		/// <summary>
		/// <para>Enable/disable all of our links correctly.</para>
		/// 
		/// <para>The base property sets this.m_labelMessage.LinkColor to
		/// the enabled or disabled value as required.</para>
		/// 
		/// <para>The m_labelMessage may have any number of links added
		/// to it by this class as needed in methods like FormatMessage.</para>
		/// 
		/// <para>This property also force-sets (ie always: even when the setting
		/// is unchanged) m_labelMessage.Links.Link[].Enabled to match.</para>
		/// </summary>
		public override bool LinksEnabled
		{
			get
			{
				return base.LinksEnabled;
			}
			set
			{
				base.LinksEnabled = value;

				m_labelMessage.Links.Cast<LinkLabel.Link>()
					.ForEach(l => l.Enabled = value);
			}
		}

		/// <summary>
		/// The LinkCollection of the inner LinkLabel control.
		/// </summary>
		internal LinkLabel.LinkCollection Links { get { return m_labelMessage.Links; } }

		/// <summary>
		/// Holds the base class's LabelMessage size.
		/// </summary>
		protected Size m_labelSize = Size.Empty;

		#endregion

		/// <summary>
		/// Runs no InitializeComponent, so m_labelMessage and m_toolTip stay null; members that
		/// touch the label need the other constructor.
		/// </summary>
		protected LinkLabelListBoxItem()
			: base(BaseMessage)
		{
		}

		protected LinkLabelListBoxItem(string message, ToolTip tt)
			: base(message)
		{
			m_toolTip = tt;
			// Must come before UpdateFont, which writes to m_labelMessage.
			InitializeComponent();

			UpdateFont();
		}

		/// <summary>
		/// The point is in this item's coordinates and goes through screen coordinates into the
		/// label's. With the label at (4, 4), item point (10, 10) becomes label point (6, 6).
		/// Returns null where no link lies.
		/// </summary>
		public virtual LinkLabel.Link GetLinkAtPoint(Point point)
		{
			// Convert from Item's coords to Screen coords
			Point screenPoint = PointToScreen(point);

			// Now convert from Screen coords to LabelMessage control's coordinates 
			// - ie where in this text box did we click?
			Point relativePoint = m_labelMessage.PointToClient(screenPoint);

			// Finally, what link is there under the click, if any?
			return m_labelMessage.GetLinkAtPoint(relativePoint);
		}

		public override string ToString()
		{
			return m_labelMessage.Text;
		}

		protected override void UpdateFont()
		{
			m_labelMessage.Font = Font;
			m_labelMessage.ForeColor = ForeColor;
			// Disabled links draw in the text colour, and visited links keep the link colour.
			m_labelMessage.DisabledLinkColor = ForeColor;
			m_labelMessage.LinkColor = LinkColor;
			m_labelMessage.VisitedLinkColor = LinkColor;

			base.UpdateFont();
		}

		#region Supplementary logic methods

		/// <summary>
		/// Basic text update function.
		/// </summary>
		/// <param name="message">Format string + LinkableItemBase objects as per LinkFormatter.</param>
		protected virtual void FormatMessage(FormattableString message)
		{
			// Reset links and text
			m_labelMessage.Text = "";
			// Drop the previous message's links so their character ranges do not apply to the new
			// text.
			m_labelMessage.Links.Clear();

			LinkFormatter lf = new LinkFormatter(message);

			// Give the LinkLabel its text
			m_labelMessage.Text = lf.Message;

			// Add the links into the LinkLabel
			foreach (LinkLabel.Link link in lf.Links)
			{
				// Links added here take the current setting, since the LinksEnabled setter only
				// reached the links present when it ran.
				link.Enabled = LinksEnabled;
				m_labelMessage.Links.Add(link);
			}
		}

		#endregion

		/// <summary>
		/// Supply the tool-tip to the appropriate controls.
		/// </summary>
		/// <param name="text"></param>
		protected virtual void SetToolTip(string text)
		{
			// With no tooltip, from the parameterless constructor or a null argument, no tooltips
			// are set.
			if (m_toolTip != null)
			{
				m_toolTip.SetToolTip(this, text);
				m_toolTip.SetToolTip(m_labelMessage, text);
			}
		}

		protected void FireLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			// Only left clicks whose LinkData is a LinkableItemBase raise LinkClicked. Other
			// buttons and other or null data do nothing.
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// Raise our LinkClicked event, passing our LinkableItemBase object.
				if (e.Link.LinkData is LinkableItemBase ds)
				{
					OnLinkClicked(new ListBoxLinkClickedEventArgs(ds));
				}
			}
		}

		#region Events

		/// <summary>
		/// Label events are handed on so that handlers on the item fire when the label covering it
		/// is used.
		/// </summary>
		private void m_labelMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			FireLinkClicked(e);
		}

		private void m_labelMessage_DoubleClick(object sender, EventArgs e)
		{
			OnDoubleClick(e);
		}

		private void m_labelMessage_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}

		private void m_labelMessage_MouseDown(object sender, MouseEventArgs e)
		{
			// The arguments pass on unchanged, so X and Y are in the label's coordinates, offset
			// from the item's by the label location set in InitializeComponent.
			OnMouseDown(e);
		}

		private void m_labelMessage_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		private void m_labelMessage_MouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(e);
		}
		#endregion
		#region Designer generated code

		private System.ComponentModel.IContainer components;
		protected XJHyperlinkLabel m_labelMessage;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_labelMessage = new XJHyperlinkLabel();
			this.SuspendLayout();
			// 
			// m_labelMessage
			// 
			this.m_labelMessage.AutoSize = true;
			this.m_labelMessage.Location = new System.Drawing.Point(4, 4);
			this.m_labelMessage.Name = "m_labelMessage";
			this.m_labelMessage.Size = new System.Drawing.Size(96, 13);
			this.m_labelMessage.TabIndex = 0;
			this.m_labelMessage.TabStop = true;
			this.m_labelMessage.Text = "Link label text here";
			this.m_labelMessage.UseMnemonic = false;
			this.m_labelMessage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_labelMessage_LinkClicked);
			this.m_labelMessage.Click += new System.EventHandler(this.m_labelMessage_Click);
			this.m_labelMessage.DoubleClick += new System.EventHandler(this.m_labelMessage_DoubleClick);
			this.m_labelMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_labelMessage_MouseDown);
			this.m_labelMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_labelMessage_MouseMove);
			this.m_labelMessage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_labelMessage_MouseUp);
			// 
			// LinkLabelListBoxItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_labelMessage);
			this.Name = "LinkLabelListBoxItem";
			this.Size = new System.Drawing.Size(182, 70);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
	public class ListBoxLinkClickedEventArgs : EventArgs
	{
		public LinkableItemBase Data { get; }

		public ListBoxLinkClickedEventArgs(LinkableItemBase data)
		{
			Data = data;
		}
	}
}
