/*
 * Builds a context menu with one "Assign As" item over Power, Ground and Termination Ref.
 * sub-items. Every sub-item click raises the single OnAssignAs event, which carries the chosen
 * NetCategory in an AssignNetEventArgs. Both constructors go through Init, which creates the items
 * and then wires their handlers. Callers disable the net's current category with
 * SetMenuItemStates, and IsReassignment switches the heading text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.NetClasses;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
{
	[NonDesignable]
	public class AssignNetAs : ContextMenuStrip
	{
		/// <summary>
		/// Backs IsReassignment. Only that setter updates the heading, so changing Text directly
		/// leaves this flag unchanged.
		/// </summary>
		private bool m_isReassignment;

		private IContainer components = null;
		private ToolStripMenuItem m_menuItemAssignAs;
		private ToolStripMenuItem m_menuItemAssignAsPower;
		private ToolStripMenuItem m_menuItemAssignAsGround;
		private ToolStripMenuItem m_menuItemAssignAsTerminationRef;

		public event EventHandler<AssignNetEventArgs> OnAssignAs;

		public new bool Visible
		{
			get { return m_menuItemAssignAs.Visible; }
			set { m_menuItemAssignAs.Visible = value; }
		}

		/// <summary>
		/// Like Visible, this acts on the parent item; Available also takes the item out of layout
		/// when false.
		/// </summary>
		public new bool Available
		{
			get { return m_menuItemAssignAs.Available; }
			set { m_menuItemAssignAs.Available = value; }
		}

		public new string Text
		{
			get { return m_menuItemAssignAs.Text; }
			set { m_menuItemAssignAs.Text = value; }
		}

		public bool IsReassignment
		{
			get { return m_isReassignment; }
			set
			{
				m_isReassignment = value;
				m_menuItemAssignAs.Text = (value ? "Reassign As" : "Assign As");
			}
		}

		/// <summary>
		/// This overload passes the container to the base class, which registers the strip with it.
		/// </summary>
		public AssignNetAs(IContainer container)
			: base(container)
		{
			Init();
		}

		public AssignNetAs()
			: base()
		{
			Init();
		}

		/// <summary>
		/// Disables only the item that matches the given category, so a net is not offered its own
		/// category. Ground, for example, leaves Power and Termination Ref. enabled, and any other
		/// category enables all three.
		/// </summary>
		public void SetMenuItemStates(NetCategory category)
		{
			m_menuItemAssignAsPower.Enabled = (category != NetCategory.Power);
			m_menuItemAssignAsGround.Enabled = (category != NetCategory.Ground);
			m_menuItemAssignAsTerminationRef.Enabled = (category != NetCategory.TerminationRef);
		}

		/// <summary>
		/// The null-conditional invoke skips raising the event when nothing is subscribed.
		/// </summary>
		private void m_menuItemAssignAsPower_Click(object sender, EventArgs e)
		{
			OnAssignAs?.Invoke(this, new AssignNetEventArgs(NetCategory.Power));
		}

		private void m_menuItemAssignAsGround_Click(object sender, EventArgs e)
		{
			OnAssignAs?.Invoke(this, new AssignNetEventArgs(NetCategory.Ground));
		}

		private void m_menuItemAssignAsTerminationRef_Click(object sender, EventArgs e)
		{
			OnAssignAs?.Invoke(this, new AssignNetEventArgs(NetCategory.TerminationRef));
		}

		/// <summary>
		/// Must run InitializeComponent first, because the handlers are attached to items that
		/// method creates.
		/// </summary>
		private void Init()
		{
			InitializeComponent();

			m_menuItemAssignAsPower.Click +=
				new EventHandler(m_menuItemAssignAsPower_Click);
			m_menuItemAssignAsGround.Click +=
				new EventHandler(m_menuItemAssignAsGround_Click);
			m_menuItemAssignAsTerminationRef.Click +=
				new EventHandler(m_menuItemAssignAsTerminationRef_Click);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_menuItemAssignAs = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsPower = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsGround = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsTerminationRef = new System.Windows.Forms.ToolStripMenuItem();
			this.SuspendLayout();
			//
			// m_menuItemAssignAs
			//
			this.m_menuItemAssignAs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_menuItemAssignAsPower,
			this.m_menuItemAssignAsGround,
			this.m_menuItemAssignAsTerminationRef});
			this.m_menuItemAssignAs.Name = "m_menuItemAssignAs";
			this.m_menuItemAssignAs.Size = new System.Drawing.Size(134, 22);
			this.m_menuItemAssignAs.Text = "Assign As";
			//
			// m_menuItemAssignAsPower
			//
			this.m_menuItemAssignAsPower.Name = "m_menuItemAssignAsPower";
			this.m_menuItemAssignAsPower.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsPower.Text = "Power";
			//
			// m_menuItemAssignAsGround
			//
			this.m_menuItemAssignAsGround.Name = "m_menuItemAssignAsGround";
			this.m_menuItemAssignAsGround.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsGround.Text = "Ground";
			//
			// m_menuItemAssignAsTerminationRef
			//
			this.m_menuItemAssignAsTerminationRef.Name = "m_menuItemAssignAsTerminationRef";
			this.m_menuItemAssignAsTerminationRef.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsTerminationRef.Text = "Termination Ref.";
			//
			// AssignNetAs
			//
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemAssignAs});
			this.Size = new System.Drawing.Size(135, 32);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Carries the category picked in the menu; Category is set only by the constructor.
	/// </summary>
	public class AssignNetEventArgs : EventArgs
	{
		public NetCategory Category { get; }

		public AssignNetEventArgs(NetCategory category)
		{
			Category = category;
		}
	}
} // namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
