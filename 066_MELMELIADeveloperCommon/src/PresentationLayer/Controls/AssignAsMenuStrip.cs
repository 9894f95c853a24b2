/*
 * Builds a context menu with a single "Assign As" item whose submenu offers Test, Logic, Passive,
 * Ignored, Excluded and Unfitted. Each submenu click is passed on through its own public event,
 * with this strip as sender and empty arguments. Before showing the menu, callers choose which
 * entries are enabled with SetMenuItemStates and set the heading with SetMenuText. Visible and
 * Text hide the inherited members and act on the parent item, not on the strip.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Controls;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
{
	[NonDesignable]
	public class AssignAsMenuStrip : ContextMenuStrip
	{
		private IContainer components = null;
		private ToolStripMenuItem m_menuItemAssignAs;
		private ToolStripMenuItem m_menuItemAssignAsTest;
		private ToolStripMenuItem m_menuItemAssignAsLogic;
		private ToolStripMenuItem m_menuItemAssignAsPassive;
		private ToolStripMenuItem m_menuItemAssignAsIgnore;
		private ToolStripMenuItem m_menuItemAssignAsExcluded;
		private ToolStripMenuItem m_menuItemAssignAsUnfitted;

		public event EventHandler OnAssignAsTest;
		public event EventHandler OnAssignAsLogic;
		public event EventHandler OnAssignAsPassive;
		public event EventHandler OnAssignAsIgnore;
		public event EventHandler OnAssignAsExcluded;
		public event EventHandler OnAssignAsUnfitted;

		/// <summary>
		/// Hides ContextMenuStrip.Visible, so setting it shows or hides only the parent item inside
		/// the strip.
		/// </summary>
		public new bool Visible
		{
			get { return m_menuItemAssignAs.Visible; }
			set { m_menuItemAssignAs.Visible = value; }
		}

		public new string Text
		{
			get { return m_menuItemAssignAs.Text; }
			set { m_menuItemAssignAs.Text = value; }
		}

		/// <summary>
		/// The click handlers are attached after InitializeComponent because the items are null
		/// until that method creates them.
		/// </summary>
		public AssignAsMenuStrip() : base()
		{
			InitializeComponent();

			m_menuItemAssignAsTest.Click +=
				new EventHandler(m_menuItemAssignAsTest_Click);

			m_menuItemAssignAsLogic.Click +=
				new EventHandler(m_menuItemAssignAsLogic_Click);

			m_menuItemAssignAsPassive.Click +=
				new EventHandler(m_menuItemAssignAsPassive_Click);

			m_menuItemAssignAsIgnore.Click +=
				new EventHandler(m_menuItemAssignAsIgnore_Click);

			m_menuItemAssignAsExcluded.Click +=
				new EventHandler(m_menuItemAssignAsExcluded_Click);

			m_menuItemAssignAsUnfitted.Click +=
				new EventHandler(m_menuItemAssignAsUnfitted_Click);
		}

		/// <summary>
		/// Sets the heading from the flag, so true gives "Reassign As". It overwrites any value set
		/// earlier through Text.
		/// </summary>
		public void SetMenuText(bool devicesAlreadyAssigned)
		{
			m_menuItemAssignAs.Text =
				devicesAlreadyAssigned ? "Reassign As" : "Assign As";
		}

		/// <summary>
		/// Test is always enabled. A JTAG selection leaves only Test enabled, and a connect
		/// selection also allows Ignore and Passive. For example, (false, true) enables Test,
		/// Ignore and Passive and disables Logic, Unfitted and Excluded.
		/// </summary>
		public void SetMenuItemStates(bool isJtagDeviceSelected,
			bool isConnectDeviceSelected)
		{
			m_menuItemAssignAsTest.Enabled = true;
			m_menuItemAssignAsIgnore.Enabled = !isJtagDeviceSelected;
			m_menuItemAssignAsPassive.Enabled = !isJtagDeviceSelected;
			m_menuItemAssignAsLogic.Enabled =
				!isJtagDeviceSelected && !isConnectDeviceSelected;
			m_menuItemAssignAsUnfitted.Enabled =
				!isJtagDeviceSelected && !isConnectDeviceSelected;
			m_menuItemAssignAsExcluded.Enabled =
				!isJtagDeviceSelected && !isConnectDeviceSelected;
		}

		/// <summary>
		/// Raises the event with the strip as sender, not the clicked item. If nothing is
		/// subscribed, the click does nothing; the five handlers below follow the same pattern.
		/// </summary>
		private void m_menuItemAssignAsTest_Click(Object sender, EventArgs e)
		{
			if (OnAssignAsTest != null)
			{
				OnAssignAsTest(this, EventArgs.Empty);
			}
		}

		private void m_menuItemAssignAsLogic_Click(Object sender, EventArgs e)
		{
			if (OnAssignAsLogic != null)
			{
				OnAssignAsLogic(this, EventArgs.Empty);
			}
		}

		private void m_menuItemAssignAsPassive_Click(Object sender, EventArgs e)
		{
			if (OnAssignAsPassive != null)
			{
				OnAssignAsPassive(this, EventArgs.Empty);
			}
		}

		private void m_menuItemAssignAsIgnore_Click(Object sender, EventArgs e)
		{
			if (OnAssignAsIgnore != null)
			{
				OnAssignAsIgnore(this, EventArgs.Empty);
			}
		}

		private void m_menuItemAssignAsExcluded_Click(Object sender, EventArgs e)
		{
			if (OnAssignAsExcluded != null)
			{
				OnAssignAsExcluded(this, EventArgs.Empty);
			}
		}

		private void m_menuItemAssignAsUnfitted_Click(Object sender, EventArgs e)
		{
			if (OnAssignAsUnfitted != null)
			{
				OnAssignAsUnfitted(this, EventArgs.Empty);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates one top-level item holding six sub-items in the order Test, Logic, Passive,
		/// Ignored, Excluded, Unfitted. SuspendLayout and ResumeLayout(false) batch the additions
		/// without forcing a layout pass.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_menuItemAssignAs = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsTest = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsLogic = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsPassive = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsIgnore = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsExcluded = new System.Windows.Forms.ToolStripMenuItem();
			this.m_menuItemAssignAsUnfitted = new System.Windows.Forms.ToolStripMenuItem();
			this.SuspendLayout();
			//
			// m_menuItemAssignAs
			//
			this.m_menuItemAssignAs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemAssignAsTest,
            this.m_menuItemAssignAsLogic,
            this.m_menuItemAssignAsPassive,
            this.m_menuItemAssignAsIgnore,
			this.m_menuItemAssignAsExcluded,
			this.m_menuItemAssignAsUnfitted});
			this.m_menuItemAssignAs.Name = "m_menuItemAssignAs";
			this.m_menuItemAssignAs.Size = new System.Drawing.Size(125, 22);
			this.m_menuItemAssignAs.Text = "Assign As";
			//
			// m_menuItemAssignAsTest
			//
			this.m_menuItemAssignAsTest.Name = "m_menuItemAssignAsTest";
			this.m_menuItemAssignAsTest.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsTest.Text = "Test";
			//
			// m_menuItemAssignAsLogic
			//
			this.m_menuItemAssignAsLogic.Name = "m_menuItemAssignAsLogic";
			this.m_menuItemAssignAsLogic.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsLogic.Text = "Logic";
			//
			// m_menuItemAssignAsPassive
			//
			this.m_menuItemAssignAsPassive.Name = "m_menuItemAssignAsPassive";
			this.m_menuItemAssignAsPassive.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsPassive.Text = "Passive";
			//
			// m_menuItemAssignAsIgnore
			//
			this.m_menuItemAssignAsIgnore.Name = "m_menuItemAssignAsIgnore";
			this.m_menuItemAssignAsIgnore.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsIgnore.Text = "Ignored";
			//
			// m_menuItemAssignAsExcluded
			//
			this.m_menuItemAssignAsExcluded.Name = "m_menuItemAssignAsExcluded";
			this.m_menuItemAssignAsExcluded.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsExcluded.Text = "Excluded";
			//
			// m_menuItemAssignAsUnfitted
			//
			this.m_menuItemAssignAsUnfitted.Name = "m_menuItemAssignAsUnfitted";
			this.m_menuItemAssignAsUnfitted.Size = new System.Drawing.Size(117, 22);
			this.m_menuItemAssignAsUnfitted.Text = "Unfitted";
			//
			// AssignAsMenuStrip
			//
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemAssignAs});
			this.Size = new System.Drawing.Size(126, 26);
			this.ResumeLayout(false);
		}
	}
} // namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
