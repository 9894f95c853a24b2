/*
 * A WinForms control that narrows netlist devices, nets or components by a board picked in a combo
 * box and by a substring typed in a text box, ignoring case. PopulateBoardsComboBox fills the
 * combo box, and the board choice is enabled only when there is more than one board. Edits by the
 * user raise FilterChanged, except while ControlUpdater.Updating is set; callers then test each
 * item with FilterItem, FilterItemBoard or FilterItemNetOrComp. m_selectedBoard is the shared
 * board state: null turns off board filtering, and the all-boards text matches every board.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.Controls.Selectors
{
	/// <summary>
	/// Control to filter available net and comp names combo box by substring
	/// </summary>
	public class NetlistElementFilter : UserControl
	{
		public delegate void FilterHandler();
		private List<string> m_boardNames;
		private string m_selectedBoard;
		private IContainer components;
		private TextBox m_textBoxFilter;
		private TableLayoutPanel tableLayoutPanel1;
		private ComboBox m_comboBoxBoards;

		public event EventHandler FilterChanged;

		/// <summary>
		/// Constructor
		/// </summary>
		public NetlistElementFilter()
		{
			InitializeComponent();

			m_boardNames = new List<string>();
		}

		/// <summary>
		/// Gets the filter text
		/// </summary>
		public string FilterText
		{
			get { return m_textBoxFilter.Text; }
		}

		public bool IsFiltering
		{
			get { return IsFilteringByBoard || IsFilteringByText; }
		}

		public bool IsFilteringByBoard { get; private set; }

		public bool IsFilteringByText { get; private set; }

		public string SelectedBoard
		{
			get {
				if (m_selectedBoard != null)
				{
					return m_selectedBoard;
				}
				return null;
			}
			private set {
				m_selectedBoard = value;

                if (string.IsNullOrEmpty(m_selectedBoard))
                {
					m_comboBoxBoards.SelectedIndex = -1;
					IsFilteringByBoard = false;
					return;
                }

                for (int i = 0; i < m_comboBoxBoards.Items.Count; ++i)
                {
					// Equals compares against each combo item. A name that is not found clears the
					// combo selection but is still kept in m_selectedBoard.
					if (m_selectedBoard.Equals(m_comboBoxBoards.Items[i]))
					{
						m_comboBoxBoards.SelectedIndex = i;
						IsFilteringByBoard = true;
						return;
					}
				}
				m_comboBoxBoards.SelectedIndex = -1;
				IsFilteringByBoard = false;
			}
		}

		public List<string> Boards
		{
			get { return m_boardNames; }
		}

		/// <summary>
		/// Applies a filter for a specified device
		/// </summary>
		/// <param name="d"></param>
		public void FilterDevice(MELMELIA.Common.DeviceDescriptor d)
		{
			// The board is changed only when the combo box holds real boards; with one board or
			// none, only the text filter is set.
			if (m_boardNames.Count > 1)
			{
				if (!Boards.Contains(d.BoardName))
				{
					// The all-boards text is item 0, so the setter selects index 0 and sets
					// IsFilteringByBoard to true; the next line sets it back to false.
					SelectedBoard = Properties.Resources.All_Boards_Text;
					IsFilteringByBoard = false;
				}
				else
				{
					SelectedBoard = d.BoardName;
					IsFilteringByBoard = true;
				}
			}
			m_textBoxFilter.Text = d.Reference;
			IsFilteringByText = !string.IsNullOrEmpty(d.Reference);
		}

		/// <summary>
		/// Populate the boards combo box with board names
		/// </summary>
		public void PopulateBoardsComboBox(IEnumerable<string> boardNames)
		{
			m_comboBoxBoards.Items.Clear();
			m_boardNames.Clear();
			m_boardNames.AddRange(boardNames);

			// Setting SelectedIndex to 0 inside this scope does not raise FilterChanged, because
			// the handler checks Updating.
			using (new MELMELIA.Controls.ControlUpdater())
			{
				m_comboBoxBoards.Items.Add(Properties.Resources.All_Boards_Text);
				m_comboBoxBoards.SelectedIndex = 0;
				IsFilteringByBoard = false;

				int maxWidth = 0;

				if (m_boardNames.Count > 1)
				{
					m_comboBoxBoards.Enabled = true;
					foreach (var boardName in m_boardNames)
					{
						m_comboBoxBoards.Items.Add(boardName);

						// Only board names are measured, and the widest sets DropDownWidth. For
						// example, widths of 80 and 120 give 120.
						var s = TextRenderer.MeasureText(boardName, m_comboBoxBoards.Font);
						if (s.Width > maxWidth)
						{
							maxWidth = s.Width;
						}
					}

					m_comboBoxBoards.DropDownWidth = maxWidth;

					m_selectedBoard = Properties.Resources.All_Boards_Text;
				}
				else
				{
					m_comboBoxBoards.Enabled = false;
					// Null makes FilterItemBoard and FilterItem pass every board.
					m_selectedBoard = null;
				}
			}
		}

		/// <summary>
		/// Matches if selected board selection matches supplied item
		/// </summary>
		public bool FilterItemBoard(string item)
		{
			if (m_selectedBoard == null)
			{
				return true;
			}

			if (m_selectedBoard == Properties.Resources.All_Boards_Text)
			{
				return true;
			}

			// This is an ordinal substring match, so "B1" matches "B12.R3" as well as "B1.U5".
			if (item.Contains(m_selectedBoard))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Matches if current filter text matches supplied item
		/// </summary>
		public bool FilterItemNetOrComp(string item)
		{
			// An empty FilterText matches every item, because IndexOf of "" returns 0.
			if (string.IsNullOrEmpty(item))
			{
				return true;
			}

			// If 'IndexOf' does not find a match, it returns -1
			return item.IndexOf(FilterText, StringComparison.InvariantCultureIgnoreCase) != -1;
		}

		/// <summary>
		/// Check if a device matches the current filter
		/// </summary>
		/// <param name="device">The object to filter</param>
		public bool FilterItem(MELMELIA.Common.DeviceDescriptor device)
		{
			// Filter by board name
			if (!string.IsNullOrEmpty(device.BoardName) &&
				m_selectedBoard != null &&
				m_selectedBoard != Properties.Resources.All_Boards_Text &&
				!string.Equals(device.BoardName, m_selectedBoard, StringComparison.CurrentCultureIgnoreCase))
			{
				// Reached only when the device has a board name and a specific board is chosen
				// that differs from it, ignoring case, unlike the case-sensitive FilterItemBoard.
				return false;
			}

			// Filter by device name
			// If 'IndexOf' does not find a match, it returns -1
			return device.Reference.IndexOf(FilterText, StringComparison.InvariantCultureIgnoreCase) != -1;
		}

		/// <summary>
		/// OnLoad event handler
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Hook the initial focus to the form's Shown event so that the child
			// controls will have all been created by the time this gets hooked up
			var parent = ParentForm;
			if (parent != null)
			{
				// This waits for Shown so that focus moves only after the form and its children
				// exist.
				parent.Shown += (_, _e) =>
				{
					// Focus on the filter box if the boards combo box has focus
					if (m_comboBoxBoards.Focused)
					{
						m_textBoxFilter.Focus();
					}
				};
            }
        }

		/// <summary>
		/// Indicate the filter text has changed
		/// </summary>
		private void m_textBoxFilter_TextChanged(object sender, EventArgs e)
		{
			if (!MELMELIA.Controls.ControlUpdater.Updating)
			{
				IsFilteringByText = !string.IsNullOrEmpty(m_textBoxFilter.Text);
				if (FilterChanged != null)
				{
					FilterChanged.Invoke(this, EventArgs.Empty);
				}
			}
		}

		private void m_comboBoxBoards_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!MELMELIA.Controls.ControlUpdater.Updating)
			{
				// Index 0 is the all-boards entry, so only later entries count as board filtering.
				IsFilteringByBoard = m_comboBoxBoards.SelectedIndex == 0 ? false : true;
				// At index -1 SelectedItem is null, and m_selectedBoard keeps its previous value.
				if (m_comboBoxBoards.SelectedItem != null)
				{
					m_selectedBoard = m_comboBoxBoards.SelectedItem.ToString();
				}
				if (FilterChanged != null)
				{
					FilterChanged.Invoke(this, EventArgs.Empty);
				}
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.m_textBoxFilter = new System.Windows.Forms.TextBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.m_comboBoxBoards = new System.Windows.Forms.ComboBox();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Dock = System.Windows.Forms.DockStyle.Fill;
			label1.Location = new System.Drawing.Point(3, 3);
			label1.Margin = new System.Windows.Forms.Padding(3);
			label1.MinimumSize = new System.Drawing.Size(10, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(32, 22);
			label1.TabIndex = 0;
			label1.Text = "Filter:";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_textBoxFilter
			// 
			this.m_textBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBoxFilter.Location = new System.Drawing.Point(210, 4);
			this.m_textBoxFilter.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
			this.m_textBoxFilter.MinimumSize = new System.Drawing.Size(10, 4);
			this.m_textBoxFilter.Name = "m_textBoxFilter";
			this.m_textBoxFilter.Size = new System.Drawing.Size(164, 20);
			this.m_textBoxFilter.TabIndex = 1;
			this.m_textBoxFilter.TextChanged += new System.EventHandler(this.m_textBoxFilter_TextChanged);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.m_comboBoxBoards, 1, 0);
			this.tableLayoutPanel1.Controls.Add(label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_textBoxFilter, 2, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(377, 28);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// m_comboBoxBoards
			// 
			this.m_comboBoxBoards.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.m_comboBoxBoards.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.m_comboBoxBoards.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_comboBoxBoards.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxBoards.FormattingEnabled = true;
			this.m_comboBoxBoards.Location = new System.Drawing.Point(41, 3);
			this.m_comboBoxBoards.MinimumSize = new System.Drawing.Size(10, 0);
			this.m_comboBoxBoards.Name = "m_comboBoxBoards";
			this.m_comboBoxBoards.Size = new System.Drawing.Size(163, 21);
			this.m_comboBoxBoards.TabIndex = 0;
			this.m_comboBoxBoards.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxBoards_SelectedIndexChanged);
			// 
			// NetlistElementFilter
			// 
			this.Controls.Add(this.tableLayoutPanel1);
			this.MinimumSize = new System.Drawing.Size(60, 0);
			this.Name = "NetlistElementFilter";
			this.Size = new System.Drawing.Size(377, 28);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Test Shim
		public void Test_SetFilterText(string text)
		{
			// Assigning Text runs m_textBoxFilter_TextChanged in the same way a user edit does.
			m_textBoxFilter.Text = text;
		}

		public void Test_SetBoard(string boardName)
		{
			// Goes through the private setter, so an unknown name clears the combo selection.
			SelectedBoard = boardName;
		}
		#endregion
    }
}
