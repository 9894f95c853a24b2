/*
 * Hosts a Windows Forms editor for a pin mapping's named sequences. The left side is a list for
 * adding, editing, removing and choosing the test reset sequence; the right side is a panel that
 * paints the selected sequence as a grid of pin rows and step columns. Mouse, keyboard, toolbar
 * and drag-and-drop handlers turn the cursor or selection into a Cell, change the Sequence
 * directly or through TestResetSequenceController, then call OnModified and Refresh. Painting does
 * more than draw: DrawTRSQControl recomputes the divide positions and scroll offsets that
 * hit-testing, tooltips and arrow keys read later, and it reapplies a selection saved by the last
 * edit. The shared insert mode is set when a drop-down opens and read when one of its items runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;
using MELMELIA.PinMap.Validation;
using MELMELIA.ProjectClasses;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.Controls.MsgBox;
using MELMELIA.WinForms;
using MELMELIA.Controls.PinMapping.TestReset;
using MELMELIA.Help;

namespace MELMELIA.Controls.PinMapping
{
	using PinMapping = MELMELIA.PinMap.PinMapping;

	/// <summary>
	/// Edits the mapping held in m_currentMapping; hosts read it back through PinMapping and learn
	/// of each change through TestResetSequenceEdited.
	/// </summary>
	[HelpTopic(HelpFile = "XJDeveloper.chm", Topic = "screens/pinmapscreen/trst.html", AppId = MELMELIA.Common.AppId.XJDeveloper)]
	public class TestResetSequenceCtrl : UserControl
	{
		// to match PinMapSequence etc
		public delegate IEnumerable<string> XJEaseFunctionDelegate();

		/// <summary>
		/// Raised from OnModified after every change to the mapping, including changes the
		/// controller reports through its SequenceModified event.
		/// </summary>
		public event EventHandler TestResetSequenceEdited;
		/// <summary>
		/// Receives finished status text from SetStatusText; nothing is sent while no handler is
		/// attached.
		/// </summary>
		public event Action<string> StatusChanged;
		public XJEaseFunctionDelegate GetXJEaseFunctions { get; set; }

		/// <summary>
		/// Works on the same mapping and selected sequence as this control, so both must be pushed
		/// to it whenever they change, as SetPinMapping and SetSelectedSequence do.
		/// </summary>
		private readonly TestResetSequenceController m_controller;
		protected PinMapping m_currentMapping;
		private IEnumerable<Subchain> m_subchains = Enumerable.Empty<Subchain>();
		/// <summary>
		/// Where the next added step goes. Each drop-down's opening handler sets it before its
		/// items can be clicked, and AddPIOStep and AddStep read it.
		/// </summary>
		private NewItemInsert m_insertMode;
		/// <summary>
		/// Whether the subchain column and the Validate and Select Subchain items are shown;
		/// ToggleDynamicChainsMode compares against it so the Add button is never shifted twice.
		/// </summary>
		private bool m_dynamicMode;
		/// <summary>
		/// Full drawn size of the sequence, including the Add column; set during painting and used
		/// as the scroll bar maxima.
		/// </summary>
		private int m_graphicWidth;
		private int m_graphicHeight;
		/// <summary>
		/// X position where the pin-name column ends and steps begin, or -1 when no sequence is
		/// selected. It is set while painting, so hit-testing and tooltip placement use the layout
		/// of the last paint.
		/// </summary>
		private int m_optionDividePosition;
		private int m_verticalDividePosition;
		/// <summary>
		/// Pixel offsets subtracted from every drawn coordinate and added back during hit-testing;
		/// each is zero while its scroll bar is hidden.
		/// </summary>
		private int m_scrollOffsetX;
		private int m_scrollOffsetY;
		private ToolTip m_toolTip;

		/// <summary>
		/// After an edit clears SelectedCell, these hold the column and row to reselect; the next
		/// paint applies them through SetSelectedCellOptions and then lowers the flag.
		/// </summary>
		private bool m_useSavedSelection;
		private int m_savedSelectionRow;
		private int m_savedSelectionCol;
		/// <summary>
		/// Raised by OnModified; CheckForTMSResetAndWarn stays silent until the mapping has been
		/// changed at least once.
		/// </summary>
		private bool m_checkForTmsReset;

		public IEnumerable<Subchain> Subchains
		{
			get
			{
				return m_subchains;
			}
			set
			{
				// A null assignment is stored as an empty sequence, so the Any and FirstOrDefault
				// checks elsewhere need no null test.
				m_subchains = value != null ? value : Enumerable.Empty<Subchain>();
			}
		}
		public PinMapping PinMapping
		{
			get { return m_currentMapping; }
		}

		public ListViewSortOrder SequenceSortOrder
		{
			get { return m_listViewSequences.SortOrder; }
			set { m_listViewSequences.SortOrder = value; }
		}

		public int SelectedSequenceIndex
		{
			get
			{
				if (m_listViewSequences.SelectedIndices.Count == 0)
					return -1;

				return m_listViewSequences.SelectedIndices[0];
			}
			set
			{
				// Any index outside the list, including -1, clears both the list selection and
				// SelectedSequence.
				if (value < 0 || value >= m_listViewSequences.Items.Count)
				{
					m_listViewSequences.SelectedItems.Clear();
					SetSelectedSequence(-1);
				}
				else
				{
					m_listViewSequences.Items[value].Selected = true;
					SetSelectedSequence(value);
				}
			}
		}

		/// <summary>
		/// Gets the selected pin location row, or -1 if there is no current selection
		/// </summary>
		public int GetSelectedPinLocationRow
		{
			get { return SelectedCell != null ? SelectedCell.Row : -1; }
		}

		/// <summary>
		/// Gets the selected pin location column, or -1 if there is no current selection
		/// </summary>
		public int GetSelectedPinLocationColumn
		{
			get { return SelectedCell != null ? SelectedCell.Column : -1; }
		}

		/// <summary>
		/// The pair (-1, -1) clears the cell; any other pair goes to SetSelectedInfo, which takes
		/// the column first and reads it as one past the step index, so column 0 picks the pin-name
		/// column.
		/// </summary>
		public void SetSelectedPinLocation(int row, int column)
		{
			if (row == -1 && column == -1)
			{
				SelectedCell = null;
			}
			else
			{
				SetSelectedInfo(column, row);
			}
		}

		public int MainSplitterDistance
		{
			get { return m_splitContainerMain.SplitterDistance; }
			set { m_splitContainerMain.SplitterDistance = value; }
		}

		[Browsable(true)]
		[DefaultValue(true)]
		public bool XJEaseFunctionsAvailable { get; set; } = true;

		public Sequence SelectedSequence { get; private set; }
		public TestReset.Cell SelectedCell { get; private set; }
		public string SelectedFunction { get; private set; }

		/// <summary>
		/// The pin rows of the selected sequence in display order; when nothing is selected this is
		/// a fresh empty list, so callers can count and index without a null check.
		/// </summary>
		internal List<SetStepType> DisplayedPins { get { return SelectedSequence?.GetSetStepTypesInSequence() ?? new List<SetStepType>(0); } }

		public TestResetSequenceCtrl()
		{
			InitializeComponent();

			// Starts with an empty test-reset mapping so painting, dialogs and the controller have
			// one before SetPinMapping is called.
			m_currentMapping = PinmapFactory.Create(PinMappingType.TestResetSequence, false);
			// SelectedSequence is still null here; SetSelectedSequence hands the controller the
			// real sequence once a list row is chosen.
			m_controller = new TestResetSequenceController(SelectedSequence, m_currentMapping);
			m_controller.SequenceModified += (s, e) => OnModified();

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			m_listViewSequences.DeleteKeyPressed += m_buttonRemoveSequence_Click;

			ResetComboBoxStartSequence();

			// Forces the non-dynamic layout once even though m_dynamicMode already starts false,
			// so the designer's Subchain column is removed and the Add button shifted to match.
			ToggleDynamicChainsMode(false, true);
		}

		public void ToggleDynamicChainsMode(bool enableDynamicChains, bool firstTimeSetup = false)
		{
			// Repeating the current mode is ignored, because each switch moves the Add button by
			// EditButtonWidth and would otherwise move it twice.
			if (!firstTimeSetup && enableDynamicChains == m_dynamicMode)
				return;

			m_dynamicMode = enableDynamicChains;
			if (enableDynamicChains)
			{
				m_panelStartSequence.Visible = false;
				m_listViewSequences.Columns.Add(m_columnSubchain);
				// Example with a 255-pixel splitter: Name gets 255 / 2 = 127 and Subchain gets 255
				// - 127 - 8 = 120.
				m_columnName.Width = m_splitContainerMain.SplitterDistance / 2;
				m_columnSubchain.Width = m_splitContainerMain.SplitterDistance - m_columnName.Width - SplitterOffsetX;
				m_buttonEditSequence.Visible = true;
				m_buttonAddSequence.Left -= EditButtonWidth;
				m_toolStripMenuItemValidate.Visible = true;
				m_toolStripMenuItemSubchain.Visible = true;
			}
			else
			{
				m_panelStartSequence.Visible = true;
				m_listViewSequences.Columns.Remove(m_columnSubchain);
				// With only the Name column left it takes the splitter width less SplitterOffsetX,
				// 247 pixels for a 255-pixel splitter.
				m_columnName.Width = m_splitContainerMain.SplitterDistance - SplitterOffsetX;
				m_buttonEditSequence.Visible = false;
				m_buttonAddSequence.Left += EditButtonWidth;
				m_toolStripMenuItemValidate.Visible = false;
				m_toolStripMenuItemSubchain.Visible = false;
			}
		}

		/// <summary>
		/// Detaches the Delete-key hook added in the constructor, so the list view stops calling
		/// into this control.
		/// </summary>
		public void UnregisterEvents()
		{
			m_listViewSequences.DeleteKeyPressed -= m_buttonRemoveSequence_Click;
		}

		public void CheckForTMSResetAndWarn(IMessageBoxCheckStateProvider checkBoxProvider)
		{
			// Asks only when an edit has happened and the sequences report a missing TMS reset.
			// With a check-box provider the checked message box is used so the provider's state
			// travels with the dialog; a Yes appends a TMS reset to the sequence named in the
			// start combo.
			if (!m_checkForTmsReset || !PinMapping.Sequences.TrstIsMissingTms)
				return;

			var res = checkBoxProvider == null ? 
				DialogBoxHelper.Show(() => MessageBox.Show("No TMS Reset at the end of Test Reset Sequence.\nWould you like to append a TMS reset?", "No TMS Reset", MessageBoxButtons.YesNo, MessageBoxIcon.Warning), DialogResult.Yes) :
				DialogBoxHelper.Show(() => CheckedMessageBox.Show("No TMS Reset at the end of Test Reset Sequence.\nWould you like to append a TMS reset?", "No TMS Reset", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, checkBoxProvider), DialogResult.Yes);

			if (res == DialogResult.Yes)
			{
				AppendTMSReset();
			}
		}

		/// <summary>
		/// Checks whether each subchain has a validate step where necessary.
		/// </summary>
		public bool CheckForMissingValidateAndWarn(string helpPath, IMessageBoxCheckStateProvider checkBoxProvider)
		{
			// if the check box is checked, don't show the warning dialog
			if (checkBoxProvider != null && checkBoxProvider.Checked)
				return true;

			// With no subchains known nothing can be matched, so the call returns true. Otherwise
			// each subchain reset whose subchain, found by name, has a tap group that is not
			// NoPinsTapGroup must contain a single-subchain Validate step; resets whose subchain
			// is not found are skipped.
			if (m_subchains.Any())
			{
				var sequencesMissingValidateStep = new List<Sequence>();
				foreach (var subchainReset in PinMapping.Sequences.SubchainResets)
				{
					var subchainToResetUndersize = m_subchains.FirstOrDefault(s => s.Name == subchainReset.Key);
					if (subchainToResetUndersize != null && !subchainToResetUndersize.TapGroup.NoPinsTapGroup && 
						!subchainReset.Value.ContainsValidateSingleSubchain)
					{
						sequencesMissingValidateStep.Add(subchainReset.Value);
					}
				}

				if (sequencesMissingValidateStep.Count > 0)
				{
					// Offending sequences are joined through their ToString; OK means continue and
					// returns true, Cancel returns false.
					var msg = "No Validate step in the following subchain reset sequences: " +
						string.Join(", ", sequencesMissingValidateStep) + ".\n" +
						"Are you sure you want to continue?";

					var helpAttr = this.GetHelpAttribute(MELMELIA.Common.AppId.XJDeveloper);
					// The help keyword joins this control's own HelpTopic file and topic with the
					// subchainreset anchor, so Help opens that section.
					var keyword = string.Format("{0}::/{1}#subchainreset", helpAttr.HelpFile, helpAttr.Topic);

					var res = checkBoxProvider == null ?
						DialogBoxHelper.Show(() => MessageBox.Show(ParentForm, msg, "No Validate Step", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0, helpPath, keyword), DialogResult.OK) :
						DialogBoxHelper.Show(() => CheckedMessageBox.Show(ParentForm, msg, "No Validate Step", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0, helpPath, keyword, checkBoxProvider), DialogResult.OK);

					return res == DialogResult.OK;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks whether there are any unnecessary Validate steps inserted.
		/// </summary>
		public bool CheckForUnnecessaryValidateAndWarn(string helpPath, IMessageBoxCheckStateProvider checkBoxProvider)
		{
			// if the check box is checked, don't show the warning dialog
			if (checkBoxProvider != null && checkBoxProvider.Checked)
				return true;

			// Mirror of the missing-validate check: flags subchain resets that do contain a
			// Validate step although their subchain's tap group has no pins.
			if (m_subchains.Any())
			{
				var sequencesWithUnnecessaryValidateStep = new List<Sequence>();
				foreach (var subchainReset in PinMapping.Sequences.SubchainResets)
				{
					var subchainToResetUndersize = m_subchains.FirstOrDefault(s => s.Name == subchainReset.Key);
					if (subchainToResetUndersize != null && subchainToResetUndersize.TapGroup.NoPinsTapGroup &&
						subchainReset.Value.ContainsValidateSingleSubchain)
					{
						sequencesWithUnnecessaryValidateStep.Add(subchainReset.Value);
					}
				}

				if (sequencesWithUnnecessaryValidateStep.Count > 0)
				{
					var msg = "Validate steps have been included in subchains with no JTAG chain defined: " +
						string.Join(", ", sequencesWithUnnecessaryValidateStep) + ".\n" +
						"Are you sure you want to continue?";

					var helpAttr = this.GetHelpAttribute(MELMELIA.Common.AppId.XJDeveloper);
					var keyword = string.Format("{0}::/{1}#subchainreset", helpAttr.HelpFile, helpAttr.Topic);

					var res = checkBoxProvider == null ?
						DialogBoxHelper.Show(() => MessageBox.Show(ParentForm, msg, "Unnecessary Validate Step", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0, helpPath, keyword), DialogResult.OK) :
						DialogBoxHelper.Show(() => CheckedMessageBox.Show(ParentForm, msg, "Unnecessary Validate Step", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, 0, helpPath, keyword, checkBoxProvider), DialogResult.OK);

					return res == DialogResult.OK;
				}
			}
			return true;
		}

		/// <summary>
		/// Clears the list selection, sequence and cell together; the list's selection handler may
		/// also run and clear them again.
		/// </summary>
		public void ClearSelection()
		{
			m_listViewSequences.SelectedIndices.Clear();
			SelectedSequence = null;
			SelectedCell = null;
		}

		public void SetPinMapping(PinMapping newMapping)
		{
			// A null mapping is replaced with a fresh test-reset mapping so the rest of the
			// control never sees null.
			m_currentMapping = newMapping ?? PinmapFactory.Create(PinMappingType.TestResetSequence);
			m_controller.PinMapping = m_currentMapping;
			SelectedCell = null;

			// The selected name is captured before LoadSequences clears the list, so it can be
			// matched afterwards.
			var currentName = m_listViewSequences.SelectedIndices.Count == 1 ? m_listViewSequences.SelectedItems[0].SubItems[0].Text : null;

			int count = m_listViewSequences.Items.Count;
			SelectedSequence = null;
			LoadSequences();

			// Try to retain the selection (but without the graphical view)..
			if (count == m_listViewSequences.Items.Count)
			{
				// Reselection by name happens only when the item count is unchanged; setting
				// Selected raises the list's handler, which sets SelectedSequence again. The cell
				// selection stays cleared.
				foreach (ListViewItem x in m_listViewSequences.Items)
					if (x.SubItems[0].Text == currentName)
						x.Selected = true;
			}
			else
			{
				// When the count differs, the handler is run by hand to reset the sequence, cell
				// and toolbar for whatever selection the reload left.
				m_listViewSequences_SelectedIndexChanged(null, EventArgs.Empty);
			}

			// An empty list leaves nothing to remove, so the toolbar is set up as for no cell and
			// the Remove button is disabled.
			if (m_listViewSequences.Items.Count == 0)
			{
				UpdateToolbar(null);
				m_buttonRemoveSequence.Enabled = false;
			}

			Refresh();
		}

		public void AppendTMSReset()
		{
			// Appends to the sequence named in the start combo, also selecting its list row; the
			// forced AtEnd mode replaces whatever mode a drop-down left behind.
			m_insertMode = NewItemInsert.AtEnd;
			m_listViewSequences.SelectedItems.Clear();
			foreach (ListViewItem x in m_listViewSequences.Items)
				if (x.Text == m_comboBoxStartSequence.Text)
					x.Selected = true;

			Sequence s;
			// When the combo text names no sequence, for example the empty entry, nothing is
			// added. The TMS reset option needs no dialog in AddStep.
			if (m_currentMapping.Sequences.TryGetValue(m_comboBoxStartSequence.Text, out s))
			{
				SelectedSequence = s;
				AddStep(FixedOption.TmsReset);
				Refresh();
			}
		}

		internal Point GetPointForCell(int column, int row)
		{
			// Gives a point in this control's coordinates at the middle of the step column.
			// Example: divide 100, column 2, row 0 gives X = 100 + 140 - 35 = 205, the centre of
			// step index 1 (170 to 240), and Y = 25 + DisableOffset 11 = 36. Scroll offsets are
			// not applied.
			Point point = new Point(m_optionDividePosition + (column * CurrentStepSize - 35), ((row + 1) * OptionHeight + DisableOffset));

			// The sequence panel sits in the right split, so the splitter distance and width move
			// the point into this control's space.
			point.X += m_splitContainerMain.SplitterDistance + m_splitContainerMain.SplitterWidth;
			return point;
		}

		internal void RemovePin(SetStepType remove)
		{
			// Removes the pin from the selected sequence, then lets the mapping drop external pins
			// that no step uses any more.
			SelectedSequence.RemovePin(remove);
			m_currentMapping.RemoveUnusedExternalPins();

			// With no cell selected, the saved position from the previous edit is reused.
			int row = SelectedCell == null ? m_savedSelectionRow : SelectedCell.Row;
			int col = SelectedCell == null ? m_savedSelectionCol : SelectedCell.Column;
			// The selection moves up one row, clamped at 0: row 2 becomes row 1 and row 0 stays 0;
			// the column is kept.
			m_savedSelectionRow = Math.Max(0, row - 1);
			m_savedSelectionCol = col;
			SelectedCell = null;
			m_useSavedSelection = true;

			OnModified();

			Refresh();
		}

		#region Private Methods
		protected virtual void PopulateAddPinMenu()
		{
			m_toolStripDropDownAddPin.Items.Clear();

			// The menu is rebuilt on every opening from the pins the controller reports as not yet
			// in the sequence, sorted by display name; each item keeps its SetStepType in Tag for
			// Add_PIOPin_Click.
			foreach (var pin in m_controller.GetAvailableSequencePins(DisplayedPins, m_currentMapping).OrderBy(a => a.ToString()))
			{
				var item = new ToolStripMenuItem() { Text = pin.ToString(), Tag = pin, Name = pin.ToString() };
				item.Click += Add_PIOPin_Click;
				m_toolStripDropDownAddPin.Items.Add(item);
			}
		}

		protected virtual void UpdateToolbar(TestReset.Cell cellInfo)
		{
			var pins = DisplayedPins;

			// Add Step needs a sequence, Add Pin needs at least one unused pin, and Remove Pin
			// needs pins in the sequence; the step buttons depend on the cell checked below.
			var addEnabled = SelectedSequence != null;
			var addPinEnabled = SelectedSequence != null && pins != null &&
							m_controller.GetAvailableSequencePins(pins, m_currentMapping).Any();
			var pinsInSequence = SelectedSequence != null && pins?.Count > 0;
			var editStepEnabled = false;
			var removeStepEnabled = false;
			// Select Subchain and Validate are offered only when the selected sequence is one of
			// the subchain reset sequences.
			var deleteFunctionsEnabled = SelectedSequence != null &&
				m_currentMapping.Sequences.SubchainResets.Values.Contains(SelectedSequence);

			// Every caller passes SelectedCell or null, so the cast of SelectedCell below reads
			// the same cell that was tested.
			if (SelectedSequence != null && cellInfo != null && cellInfo is StepCell)
			{
				var sc = (StepCell)SelectedCell;
				var step = SelectedSequence.GetStep((int)sc.StepIndex);

				var fixedOption = SelectedCell as FixedOptionStepCell;

				// if we are highlighting a PIO, enable Edit/Delete
				if (step is SequenceSet)
				{
					editStepEnabled = true;
					removeStepEnabled = true;
				}
				// .. or a fixed step option
				else if (fixedOption != null && fixedOption.Matches(step))
				{
					// A fixed-option cell counts only when it matches the step actually stored at
					// that index.
					removeStepEnabled = true;

					// can edit steps which have data associated with them (ie not Tms Reset)
					editStepEnabled = fixedOption.Option != FixedOption.TmsReset;
				}
			}

			m_toolStripDropDownButtonAdd.Enabled = addEnabled;
			m_toolStripDropDownButtonAddPin.Enabled = addPinEnabled;
			m_toolStripDropDownButtonRemovePin.Enabled = pinsInSequence;
			m_toolStripButtonEdit.Enabled = editStepEnabled;
			m_toolStripButtonRemove.Enabled = removeStepEnabled;
			// Inserting before or after needs the same step selection that removing needs.
			m_toolStripDropDownButtonInsertStep.Enabled = removeStepEnabled;
			m_toolStripMenuItemSubchain.Enabled = deleteFunctionsEnabled;
			m_toolStripMenuItemValidate.Enabled = deleteFunctionsEnabled;
		}

		protected void AddPIOStep(SetStepType stepType)
		{
			var newSequence = new SequenceSet();
			string statusString = null;

			// AtStart adds the pin to the sequence's leading set through AddSetStepAtStart; the
			// other modes wrap one SetStep in a new SequenceSet, copy the pin's value from the
			// step before via the controller, resolve it against the mapping and insert it.
			switch (m_insertMode)
			{
				case NewItemInsert.AtStart:
					{
						// Add a step with same Value as existing ones..
						SelectedSequence.AddSetStepAtStart(new SetStep(stepType));
						// Column 1 is the first step, where the added pin shows.
						m_savedSelectionCol = 1;
						statusString = Properties.Resources.Status_TRSQ_InsertedStep;
					}
					break;
				case NewItemInsert.AtEnd:
					{
						// Add a step with the same value as the previous one..
						newSequence.AddStep(new SetStep(stepType, m_controller.GetPrevStepValue(stepType, SelectedSequence.Steps.Count)));
						newSequence.Resolve(this.PinMapping);
						SelectedSequence.AppendStep(newSequence);
						// Columns count from 1: with 3 steps, appending gives 4 and column 4
						// selects the new last step, index 3.
						m_savedSelectionCol = SelectedSequence.Steps.Count;
						statusString = Properties.Resources.Status_TRSQ_AddedStep;
					}
					break;
				case NewItemInsert.BeforeSelectedItem:
					{
						// Column - 1 is the selected step's index, so the value is taken from the
						// step just before the insertion point.
						newSequence.AddStep(new SetStep(stepType, m_controller.GetPrevStepValue(stepType, SelectedCell.Column - 1)));
						newSequence.Resolve(this.PinMapping);
						// Inserting at the selected step's index pushes that step right, and the
						// new step takes over the selected column.
						SelectedSequence.InsertStepAt((int)((StepCell)SelectedCell).StepIndex, newSequence);
						m_savedSelectionCol = SelectedCell.Column;
						statusString = Properties.Resources.Status_TRSQ_InsertedStep;
					}
					break;
				case NewItemInsert.AfterSelectedItem:
					{
						// The value comes from the selected step's column, since the new step
						// follows it.
						newSequence.AddStep(new SetStep(stepType, m_controller.GetPrevStepValue(stepType, SelectedCell.Column)));
						newSequence.Resolve(this.PinMapping);
						SelectedSequence.InsertStepAt((int)((StepCell)SelectedCell).StepIndex + 1, newSequence);
						m_savedSelectionCol = SelectedCell.Column + 1;
						statusString = Properties.Resources.Status_TRSQ_InsertedStep;
					}
					break;
			}

			// Row 0 and the saved column are applied at the next paint, after SelectedCell has
			// been cleared here.
			m_savedSelectionRow = 0;
			m_useSavedSelection = true;
			SelectedCell = null;

			// sequence is automatically resolved after modifying it
			SetStatusText(statusString, "Set waveform", SelectedSequence.Name);

			OnModified();
			Refresh();
		}

		protected void SetStatusText(string statusText, params object[] args)
		{
			// Formats only when arguments are given, so text containing braces passes through
			// unchanged when there are none. Example: a format "{0} in {1}" with ("Set waveform",
			// "Seq1") becomes "Set waveform in Seq1".
			if (StatusChanged != null)
			{
				if (args == null || args.Length == 0)
				{
					StatusChanged(statusText);
				}
				else
				{
					StatusChanged(string.Format(statusText, args));
				}
			}
		}
		#endregion

		#region PinMap persistency

		private void OnModified()
		{
			// Arms the TMS reset check before the host hears of the change.
			m_checkForTmsReset = true;
			TestResetSequenceEdited?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region Sequences

		private void ResetComboBoxStartSequence()
		{
			m_comboBoxStartSequence.Items.Clear();
			// The empty first entry means no test reset sequence; the combo's selection handler
			// maps it to SetTrst(null).
			m_comboBoxStartSequence.Items.Add(string.Empty);
		}

		private void LoadSequences()
		{
			// Rebuilds the list and the start combo from the mapping in its enumeration order.
			m_listViewSequences.Items.Clear();
			ResetComboBoxStartSequence();

			if (m_currentMapping?.Sequences != null)
			{
				foreach (var seq in m_currentMapping.Sequences)
				{
					string subchainName = null;
					// All subchain resets are scanned; if more than one names this sequence, the
					// last match supplies the Subchain column.
					foreach (var kvp in m_currentMapping.Sequences.SubchainResets)
					{
						if (kvp.Value.Name == seq.Name)
							subchainName = kvp.Key;
					}				

					ListViewItem item;
					if (subchainName == null)
						item = m_listViewSequences.Items.Add(new ListViewItem(new string[] { seq.Key, "" }));
					else
						item = m_listViewSequences.Items.Add(new ListViewItem(new string[] { seq.Key, subchainName }));
					
					item.Name = seq.Key;
					m_comboBoxStartSequence.Items.Add(seq.Key);
				}

				// Setting this index should not cause the sequence to be marked dirty..
				using (new ControlUpdater())
				{
					// Index counting starts at the empty entry in slot 0, so the first sequence is
					// index 1. The ControlUpdater scope makes the combo handler skip OnModified,
					// so loading does not mark the mapping changed.
					if (m_currentMapping.Sequences.TrstSequence != null)
					{
						int index = 0;
						foreach (var x in m_comboBoxStartSequence.Items)
						{
							if ((string)x == m_currentMapping.Sequences.TrstSequence.Name)
							{
								m_comboBoxStartSequence.SelectedIndex = index;
								break;
							}
							++index;
						}
					}
				}
			}
		}

		private Cell GetCellAtCursor()
		{
			// Hit-tests the current mouse position against the layout of the last paint.
			var point = m_sequence.PointToClient(MousePosition);

			int col = point.X;
			// Rows count from the top of the first pin row. Example: Y 60, no scroll, vertical
			// divide 25 gives floor(35 / 25) = 1, the second pin; anything in the header gives a
			// negative row and null.
			int row = (int)Math.Floor((point.Y + m_scrollOffsetY - m_verticalDividePosition) / (double)OptionHeight);
			if (row < 0)
			{
				return null;
			}

			var types = DisplayedPins;
			// Left of the divide is the pin-name column: a row within the pins gives a PinCell,
			// anything else gives null.
			if (col <= m_optionDividePosition)
			{
				if (row < types.Count)
					return new PinCell(types[row], row);

				return null;
			}

			col += m_scrollOffsetX;
			// Example: divide 100, cursor X 250, no scroll gives floor(150 / 70) = 2, step index
			// 2.
			uint step = (uint)(Math.Floor((double)(col - m_optionDividePosition) / CurrentStepSize));
			var stepSetting = SelectedSequence.GetStep((int)step);

			// Row 0 is let through even past the pin count, so a fixed-option step can still be
			// hit when the sequence shows no pins.
			if (row != 0 && row >= types.Count)
			{
				return null;
			}

			// A set step yields a cell for the pin in that row; a non-set step yields one cell
			// standing for its whole column.
			if (stepSetting is SequenceSet)
				return new PinStepCell(types[row], row, step);
			if (stepSetting == null && types.Count > 0)
			{
				// Past the last step only the Add column, where the index equals Steps.Count, is a
				// hit, and only as a pin cell; further right gives null.
				if (SelectedSequence.Steps.Count == step)
				{
					return new PinStepCell(types[row], row, step);
				}
				return null;
			}

			if (stepSetting != null)
			{
				return new FixedOptionStepCell(stepSetting, step);
			}

			return null;
		}

		private void SetSelectedInfo(int col, int row)
		{
			// Selects by 1-based column and row, column c meaning step c - 1; without a selected
			// sequence nothing changes.
			if (SelectedSequence == null)
				return;

			ISequenceStep step = SelectedSequence.GetStep(col - 1);
			var set = step as SequenceSet;
			if (set != null)
			{
				using (this.SelectedSequence.UnOptimisedOperation())
				{
					// The row is clamped to that set's entries: row 5 in a 3-pin set becomes 2,
					// and row -1 becomes 0.
					int resRow = row < 0 ? 0 : (row > set.Steps.Count - 1 ? set.Steps.Count - 1 : row);
					SelectedCell = new PinStepCell(set.Steps[resRow].Type, resRow, (uint)(col - 1));
				}
			}
			else if (step == null)
			{
				// Column 0 has no step, so a valid row there selects the pin name; other rows
				// leave the selection as it was.
				if (col == 0 && row >= 0 && row < DisplayedPins.Count)
				{
					SelectedCell = new PinCell(DisplayedPins[row], row);
				}
			}
			else
			{
				// A non-set step selects the whole column regardless of row.
				SelectedCell = new FixedOptionStepCell(step, (uint)(col - 1));
			}

			Refresh();
		}

		private int GetOptionDividePosition(Graphics graphics)
		{
			// The pin column is as wide as the widest of the placeholder text and every pin name,
			// plus a 10-pixel gap and room for the selected-cell drop-down button.
			int size = (int)graphics.MeasureString(NoPinsDefinedString, SequenceTextFont).Width;
			foreach (var type in DisplayedPins)
			{
				int pinNameSize = (int)graphics.MeasureString(type.ToString(), SequenceTextFont).Width;
				if (pinNameSize > size)
				{
					size = pinNameSize;
				}
			}

			return size + 10 + m_toolStripSelectedCell.Width;
		}

		/// <summary>
		/// The step-number header is one row high, so steps begin one OptionHeight down.
		/// </summary>
		private int GetVerticalDividePosition(Graphics graphics)
		{
			return OptionHeight;
		}

		private void SetSelectedCellOptions(Graphics graphics)
		{
			var pins = DisplayedPins;

			// Runs during paint: a selection saved by an edit is reapplied only once the cell was
			// cleared, a sequence is selected and it has pins.
			if (SelectedCell == null && SelectedSequence != null && m_useSavedSelection && pins.Count > 0)
			{
				SetSelectedInfo(m_savedSelectionCol, m_savedSelectionRow);
			}

			if (SelectedCell != null)
			{
				// The drop-down sits at the right edge of the pin column on the selected row.
				// Example: divide 120, strip width 16, row 2, header 25, no scroll gives (104,
				// 75).
				m_toolStripSelectedCell.Location = new Point(m_optionDividePosition - m_toolStripSelectedCell.Width, m_verticalDividePosition + (SelectedCell.Row * OptionHeight) - m_scrollOffsetY);

				var moreSequencePins = m_controller.GetAvailableSequencePins(pins, m_currentMapping).OrderBy(e => e.ToString());

				m_toolStripDropDownButtonSelectedCell.DropDown = SelectedCell.GetDropDown(m_currentMapping, moreSequencePins, ChangePin_Click, RemovePin_Click);
				// The drop-down's items come from the cell itself, given the unused pins; the
				// strip is hidden when it offers nothing.
				m_toolStripSelectedCell.Visible = m_toolStripDropDownButtonSelectedCell.DropDown.Items.Count > 0;
			}
			else
			{
				m_toolStripSelectedCell.Visible = false;
			}

			// The saved selection is used at most once, whether or not it applied.
			m_useSavedSelection = false;
		}

		private void ChangePin_Click(object sender, EventArgs e)
		{
			// Swaps the selected pin row's pin for the one in the clicked item's Tag; the cell is
			// updated first, then the controller applies the swap to the sequence.
			var item = sender as ToolStripItem;
			if (item == null)
				return;
			var pinCell = SelectedCell as PinCell;
			if (pinCell == null)
				return;

			var newSetType = item.Tag as SetStepType;
			var prevSetType = pinCell.SetType;
			pinCell.SetType = newSetType;

			m_controller.ChangePin(prevSetType, newSetType);

			OnModified();

			Refresh();
		}

		private void RemovePin_Click(object sender, EventArgs e)
		{
			// The clicked item's Tag carries the pin to remove; items without one are ignored.
			var item = sender as ToolStripItem;
			if (item == null)
				return;
			var stepType = item.Tag as SetStepType;
			if (stepType == null)
				return;

			RemovePin(stepType);
			SetStatusText(Properties.Resources.Status_TRSQ_RemovedPin, new object[] { stepType.ToString(), SelectedSequence.Name });
		}

		private void AddStep(FixedOption option)
		{
			// Builds the chosen fixed step, asking through a dialog where the step needs data. A
			// cancelled dialog gives null or 0, leaving step null, and the method returns with
			// nothing changed; a sleep of 0 ms counts as cancelled.
			ISequenceStep step = null;
			string stepName = null;

			switch (option)
			{
				case FixedOption.FunctionCall:
					string functionName = GetFunctionName();
					if (functionName != null)
					{
						step = new SequenceXJEase(functionName);
						stepName = "function " + functionName;
					}
					break;
				case FixedOption.Sequence:
					string sequenceName = GetSequenceName();
					if (sequenceName != null)
					{
						step = new SequenceNamed(sequenceName);
						stepName = "sequence " + sequenceName;
					}
					break;
				case FixedOption.Sleep:
					int sleepLength = GetSleepLength();
					if (sleepLength != 0)
					{
						step = new SequenceSleep((uint)sleepLength);
						stepName = "sleep (" + sleepLength.ToString() + "ms)";
					}
					break;
				case FixedOption.TmsReset:
					step = new SequenceTmsReset();
					stepName = "TMS Reset";
					break;
				case FixedOption.Validate:
					step = new SequenceValidateSubchain();
					stepName = "Validate Subchain";
					break;
				case FixedOption.SelectSubchain:
					string subchainName = GetSubchainName();
					if (subchainName != null)
					{
						step = new SequenceSelectSubchain(subchainName);
						stepName = "Select " + subchainName;
					}
					break;
				default:
					// Any FixedOption value other than the six handled here throws.
					throw new ArgumentException("Unknown FixedOption type");
			}

			if (step == null)
				return;

			string statusText = null;

			// The step is resolved against this mapping before it is placed in the sequence.
			step.Resolve(this.PinMapping);

			// The three placement modes mirror AddPIOStep; the status text names the step with
			// stepName, for example "sleep (50ms)".
			switch (m_insertMode)
			{
				case NewItemInsert.AtEnd:
					SelectedSequence.AppendStep(step);
					m_savedSelectionCol = SelectedSequence.Steps.Count;
					statusText = String.Format(Properties.Resources.Status_TRSQ_AddedStep, stepName, SelectedSequence.Name);
					break;
				case NewItemInsert.BeforeSelectedItem:
					SelectedSequence.InsertStepAt((int)((StepCell)SelectedCell).StepIndex, step);
					m_savedSelectionCol = SelectedCell.Column;
					statusText = String.Format(Properties.Resources.Status_TRSQ_InsertedStep, stepName, SelectedSequence.Name);
					break;
				case NewItemInsert.AfterSelectedItem:
					SelectedSequence.InsertStepAt((int)((StepCell)SelectedCell).StepIndex + 1, step);
					m_savedSelectionCol = SelectedCell.Column + 1;
					statusText = String.Format(Properties.Resources.Status_TRSQ_InsertedStep, stepName, SelectedSequence.Name);
					break;
			}

			SetStatusText(statusText);

			// No Refresh here: menu callers wrap this in RefreshAfter and the click on the Add
			// column refreshes itself, and that paint applies the saved selection.
			m_savedSelectionRow = 0;
			m_useSavedSelection = true;
			SelectedCell = null;

			OnModified();
		}

		private void Edit_TogglePin(PinStepCell pinStep)
		{
			// The controller finds the set step for this pin at the step index and toggles its
			// state there; a false result comes with an error text shown in an error dialog.
			using (this.SelectedSequence.UnOptimisedOperation())
			{
				var setStep = m_controller.GetSetStep(pinStep.SetType, (int)pinStep.StepIndex);
				if (setStep != null)
				{
					string error = null;
					if (m_controller.TogglePinState(setStep, (int)pinStep.StepIndex, out error))
					{
						// Status step numbers come from the cell's column, which is already
						// 1-based.
						SetStatusText(Properties.Resources.Status_TRSQ_EditedStep, pinStep.Column, SelectedSequence.Name);
					}
					else
					{
						ShowSynchronisationErrorMessage(error);
					}
				}
			}
		}

		private void ShowSynchronisationErrorMessage(string error)
		{
			ErrorHelper.ShowErrorMessage(this, "Error", error);
		}

		private void EditStep_Sleep(SequenceSleep sequenceSleep, uint stepNum)
		{
			// Opens the sleep dialog preset to the current time; a 0 result means cancelled and
			// leaves the step as it was.
			int time = GetSleepLength((int)sequenceSleep.Time);
			if (time != 0)
			{
				sequenceSleep.Time = (uint)time;
				OnModified();
				// Status step numbers are 1-based, so step index 2 shows as 3.
				SetStatusText(Properties.Resources.Status_TRSQ_EditedStep, stepNum + 1, SelectedSequence.Name);
			}
		}

		private void EditStep_Sequence(SequenceNamed sequenceNamed, uint stepNum)
		{
			// The dialog is preset to the step's current target; a null result means cancelled.
			string name = GetSequenceName(sequenceNamed.Target);
			if (name != null)
			{
				OnModified();
				// The step is resolved again after its name changes so it refers to the newly
				// chosen sequence.
				sequenceNamed.Name = name;
				sequenceNamed.Resolve(this.PinMapping);
				SetStatusText(Properties.Resources.Status_TRSQ_EditedStep, stepNum + 1, SelectedSequence.Name);
			}
		}

		private void EditStep_FunctionCall(SequenceXJEase sequenceXJEase, uint stepNum)
		{
			// A null name means cancelled; the panel is repainted either way.
			var name = GetFunctionName(sequenceXJEase.Function);
			if (name != null)
			{
				sequenceXJEase.Function = name;
				OnModified();
				SetStatusText(Properties.Resources.Status_TRSQ_EditedStep, stepNum + 1, SelectedSequence.Name);
			}

			Refresh();
		}

		private void EditStep_SelectSubchain(SequenceSelectSubchain sequenceSubchain, uint stepNum)
		{
			// The dialog starts on the step's current subchain; a null result leaves the step
			// unchanged.
			string subchain = GetSubchainName(sequenceSubchain.Subchain);
			if (subchain != null)
			{
				sequenceSubchain.Subchain = subchain;
				OnModified();
				SetStatusText(Properties.Resources.Status_TRSQ_EditedStep, stepNum + 1, SelectedSequence.Name);
			}
		}

		private string GetFunctionName()
		{
			return GetFunctionName(string.Empty);
		}

		private string GetFunctionName(string funcName)
		{
			// The function list comes from the host's delegate or is empty. funcName is
			// preselected whenever it is not null, including the empty string from the
			// parameterless overload; null is returned on cancel.
			using (PinMapSelectFunction psf = new PinMapSelectFunction(GetXJEaseFunctions?.Invoke() ?? Enumerable.Empty<string>()))
			{
				if (funcName != null)
					psf.SetFunction(funcName);

				if (psf.ShowDialog(ParentForm) == DialogResult.OK)
					return psf.SelectedFunction;
			}
			return null;
		}

		private int GetSleepLength()
		{
			return GetSleepLength(0);
		}

		private int GetSleepLength(int sleep)
		{
			// On the way in 0 means no preset; on the way out 0 means cancelled.
			using (PinMapSelectSleep psl = new PinMapSelectSleep())
			{
				if (sleep != 0)
					psl.SetSleep(sleep);

				if (psl.ShowDialog(ParentForm) == DialogResult.OK)
					return psl.SelectedSleep;
			}
			return 0;
		}

		private string GetSequenceName()
		{
			return GetSequenceName(null);
		}

		private string GetSequenceName(Sequence seq)
		{
			// The dialog gets all sequences and the selected one, and returns the chosen
			// sequence's name or null on cancel.
			using (PinMapSelectSequence psSeq = new PinMapSelectSequence(
				m_currentMapping.Sequences,
				SelectedSequence))
			{
				if (seq != null)
					psSeq.SetSequence(seq);

				if (psSeq.ShowDialog(this) == DialogResult.OK)
					return psSeq.SelectedSequenceCombo.Name;
			}
			return null;
		}

		private string GetSubchainName()
		{
			return GetSubchainName(null);
		}

		private string GetSubchainName(string subchainName)
		{
			// The dialog gets the known subchains, the existing subchain resets and the selected
			// sequence; it returns the chosen subchain's name or null on cancel.
			using (PinmapSelectSubchain psSub = new PinmapSelectSubchain(
				Subchains,
				m_currentMapping.Sequences.SubchainResets,
				SelectedSequence))
			{
				if (subchainName != null)
					psSub.SetSubchain(subchainName);

				if (psSub.ShowDialog(this) == DialogResult.OK)
					return psSub.SubchainToAdd.Name;
			}
			return null;
		}
		
		/// <summary>
		/// Returns a displayText that is truncated to fit in the width available within current step
		/// </summary>
		/// <param name="text">The text to be displayed.</param>
		/// <param name="CurrentStepSize">The current step size.</param>
		/// <param name="graphics">The graphics surface onto which the text is to be displayed.</param>
		/// <param name="font">The fontto be used for display.</param>
		/// <returns></returns>
		private string TruncateTextForDisplay(string text, int CurrentStepSize, Graphics graphics, Font font)
		{
			string result;

			// Two passes. First characters are dropped and an ellipsis added: if "SequenceOne" is
			// too wide it tries "Sequence...", then "Sequenc...", and so on until one fits. Text
			// shorter than 4 characters, or whose every prefix plus ellipsis is too wide, falls to
			// the second pass, which cuts characters without an ellipsis; when not even one
			// character fits the result is empty.
			SizeF size = graphics.MeasureString(text, font);

			// Is the full string wider than the current step size?
			if ((int)size.Width <= CurrentStepSize)
			{
				// No :) no truncation needed
				result = text;
			}
			else
			{
				// Is there room to add an elipsis to the end of the string, and if so then truncate to make room
				if (text.Length >= 4)
				{
					// Starting three characters short keeps the result no longer than the original
					// once "..." is added.
					result = text.Substring(0, text.Length - 3);

					while (result.Length > 0)
					{
						size = graphics.MeasureString(result + "...", font);

						if ((int)size.Width <= CurrentStepSize)
						{
							return result + "...";
						}

						result = result.Substring(0, result.Length - 1);
					}
				}

				// No, then just string characters from the start until we fill the space available...

				result = text;
				while (result.Length > 0)
				{
					result = result.Substring(0, result.Length - 1);

					size = graphics.MeasureString(result, font);

					if ((int)size.Width <= CurrentStepSize)
						return result;
				}

				result = String.Empty;
			}

			return result;
		}

		private void UpdateHScrollBar(int col)
		{
			// Nudges the horizontal scroll by one step width when the column lies off either edge.
			// Example: column 6 gives 5 × 70 = 350; with Value 0 and a 300-pixel bar, 350 > 300 so
			// Value becomes 70. The left check lowers Value by 70 but never below 0.
			col--;
			if (col * CurrentStepSize - m_scrollBarH.Value > m_scrollBarH.Width)
				m_scrollBarH.Value += CurrentStepSize;

			if (col * CurrentStepSize < m_scrollBarH.Value)
				m_scrollBarH.Value = Math.Max(0, m_scrollBarH.Value - CurrentStepSize);
		}

		private void UpdateVScrollBar(int row)
		{
			// Same for rows: row 8 ends at 9 × 25 = 225, so with Value 0 and a 200-pixel bar the
			// scroll moves down 25.
			if ((row + 1) * OptionHeight - m_scrollBarV.Value > m_scrollBarV.Height)
				m_scrollBarV.Value += OptionHeight;

			if ((row + 1) * OptionHeight < m_scrollBarV.Value)
				m_scrollBarV.Value = Math.Max(0, m_scrollBarV.Value - OptionHeight);
		}
		#endregion

		#region Events Handlers

		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			// All drawing goes through DrawTRSQControl, which also refreshes the layout state read
			// by hit-testing.
			DrawTRSQControl(e.Graphics);
		}

		private void m_buttonRemoveSequence_Click(object sender, System.EventArgs e)
		{
			// Also wired to the list's Delete key. Removal is refused while another sequence has a
			// named step pointing at this one, and needs confirmation when the start combo shows
			// it as the test reset sequence.
			if (m_listViewSequences.SelectedItems.Count == 1)
			{
				int index = m_listViewSequences.Items.IndexOf(m_listViewSequences.SelectedItems[0]);
				var seqName = m_listViewSequences.SelectedItems[0].SubItems[0].Text;
				var errResult = CheckIfSequenceReferenced("remove", seqName);

				if (errResult != null)
				{
					DialogBoxHelper.Show(() => MessageBox.Show(errResult.Message, "Remove Sequence Failure",
						MessageBoxButtons.OK, MessageBoxIcon.Error));
				}
				else
				{
					bool proceed = true;
					if (string.Equals(m_comboBoxStartSequence.Text, seqName, StringComparison.InvariantCulture))
					{
						proceed = DialogBoxHelper.Show(() => MessageBox.Show("Are you sure you want to remove sequence " + seqName +
							" which is in use?", "Removing sequence in use",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question), DialogResult.Yes) == DialogResult.Yes;
					}

					if (proceed)
						RemoveSequence(seqName, index);
				}
			}
		}

		private void m_buttonAddSequence_Click(object sender, System.EventArgs e)
		{
			// New sequences start empty; the dialog gets the subchains, existing sequences and
			// mode so it can offer a subchain in dynamic mode.
			using (PinMapAddEditSequence psAddSeq = new PinMapAddEditSequence(
				Subchains,
				m_currentMapping.Sequences,
				m_dynamicMode,
				null,
				null))
			{
				if (psAddSeq.ShowDialog(ParentForm) == DialogResult.OK)
					AddSequence(psAddSeq.SequenceName, psAddSeq.SubchainName);
			}
		}

		private void m_buttonEditSequence_Click(object sender, System.EventArgs e)
		{
			// Renames the selected sequence or changes its subchain. It is refused while another
			// sequence refers to it by name, since EditSequence removes the sequence and adds a
			// new one.
			if (m_listViewSequences.SelectedItems.Count == 1)
			{
				var seqName = m_listViewSequences.SelectedItems[0].SubItems[0].Text;
				var subchainName = m_listViewSequences.SelectedItems[0].SubItems[1].Text;
				int index = m_listViewSequences.Items.IndexOf(m_listViewSequences.SelectedItems[0]);
				var errResult = CheckIfSequenceReferenced("edit", seqName);

				if (errResult != null)
				{
					DialogBoxHelper.Show(() => MessageBox.Show(errResult.Message, "Edit Sequence Failure",
							MessageBoxButtons.OK, MessageBoxIcon.Error));
				}
				else
				{
					using (PinMapAddEditSequence psEditSeq = new PinMapAddEditSequence(
							Subchains,
							m_currentMapping.Sequences,
							m_dynamicMode,
							seqName,
							subchainName))
					{
						if (psEditSeq.ShowDialog(ParentForm) == DialogResult.OK)
							EditSequence(seqName, index, psEditSeq.SequenceName, psEditSeq.SubchainName);
					}
				}
			}
		}

		private void RemoveSequence(string sequenceName, int index)
		{
			// The index must be the selected item's list position; the item is deselected before
			// removal.
			m_currentMapping.Sequences.RemoveKey(sequenceName);
			m_listViewSequences.SelectedItems[0].Selected = false;
			m_listViewSequences.Items.RemoveAt(index);

			// Clearing the combo fires its handler, which calls SetTrst(null); the else branch
			// clears a test reset sequence that the combo was not showing.
			if (string.Compare(m_comboBoxStartSequence.Text, sequenceName, false, CultureInfo.InvariantCulture) == 0)
			{
				m_comboBoxStartSequence.SelectedIndex = -1;
			}
			else if (string.Compare(m_currentMapping.Sequences.GetTrst(), sequenceName, false, CultureInfo.InvariantCulture) == 0)
			{
				m_currentMapping.Sequences.SetTrst((string)null);
			}

			m_comboBoxStartSequence.Items.Remove(sequenceName);
			OnModified();
			SetStatusText(Properties.Resources.Status_TRSQ_SequenceRemoved, sequenceName);
		}

		private void EditSequence(string prevName, int index, string newName, string newSubchain)
		{
			// The old Sequence object is kept, removed, and an empty one added under the new name
			// at the same list position; the old steps are then copied across in order.
			Sequence editedSequence = m_currentMapping.Sequences[prevName];
			RemoveSequence(prevName, index);
			AddSequence(newName, newSubchain, index);

			foreach (ISequenceStep x in editedSequence)
				m_currentMapping.Sequences[newName].Add(x);

			OnModified();
			SetStatusText(Properties.Resources.Status_TRSQ_SequenceEdited, newName);
			Refresh();
		}

		private void AddSequence(string sequenceName, string subchainName)
		{
			AddSequence(sequenceName, subchainName, -1);
		}

		private void AddSequence(string sequenceName, string subchainName, int addIndex = -1)
		{
			// A subchain reset is registered only for a non-empty subchain name.
			m_currentMapping.Sequences.Add(new Sequence(sequenceName));
			if (!string.IsNullOrEmpty(subchainName))
			{
				m_currentMapping.Sequences.AddSubchainReset(subchainName, sequenceName);
			}

			ListViewItem item;
			// With addIndex -1 the row is appended; otherwise it is inserted so an edited sequence
			// keeps its place.
			if (addIndex == -1)
				item = m_listViewSequences.Items.Add(new ListViewItem(new string[] { sequenceName, subchainName }));
			else
				item = m_listViewSequences.Items.Insert(addIndex, new ListViewItem(new string[] { sequenceName, subchainName }));

			item.Name = sequenceName;
			// Selecting the new row makes it SelectedSequence through the list's selection
			// handler.
			item.Selected = true;
			m_comboBoxStartSequence.Items.Add(sequenceName);
			SetStatusText(Properties.Resources.Status_TRSQ_SequenceAdded, sequenceName);

			// The first sequence outside dynamic mode becomes the test reset sequence; setting the
			// combo fires its handler, which calls SetTrst and OnModified.
			if (m_listViewSequences.Items.Count == 1 && !m_dynamicMode)
			{
				int index = 0;
				foreach (var x in m_comboBoxStartSequence.Items)
				{
					if ((string)x == m_listViewSequences.Items[0].SubItems[0].Text)
					{
						m_comboBoxStartSequence.SelectedIndex = index;
						break;
					}
					++index;
				}
			}

			OnModified();
		}

		private void SetSelectedSequence(int index)
		{
			if (index == -1)
			{
				SelectedSequence = null;
				m_buttonRemoveSequence.Enabled = false;
			}
			else
			{
				// The sequence is looked up by the row's Name text and pushed to the controller so
				// its edits target the same sequence.
				SelectedSequence = m_currentMapping.Sequences[m_listViewSequences.Items[index].SubItems[0].Text];
				m_controller.Sequence = SelectedSequence;
				m_buttonRemoveSequence.Enabled = true;
			}
		}

		private Error CheckIfSequenceReferenced(string action, string seqName)
		{
			// Looks in every other sequence for a named step whose Name equals seqName and returns
			// an Error for the first one found, or null when none refers to it. The sequence
			// itself is skipped, so a reference to itself does not block the action.
			foreach (var seqToCheck in m_currentMapping.Sequences)
			{
				if (seqToCheck.Name == seqName)
					continue;

				var usedIn = seqToCheck.Steps.OfType<SequenceNamed>().FirstOrDefault(x => x.Name == seqName);
				if (usedIn != null)
				{
					return new Error("Cannot " + action + " sequence '" + seqName +
						"' as it is referenced in sequence '" + usedIn.Name + "'");
				}
			}
			return null;
		}

		private void m_listViewSequences_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any change of sequence drops the cell selection, since cells index into the old
			// sequence.
			SelectedCell = null;

			if (m_listViewSequences.SelectedItems.Count == 0)
				SetSelectedSequence(-1);
			else
				SetSelectedSequence(m_listViewSequences.SelectedIndices[0]);

			Refresh();

			UpdateToolbar(SelectedCell);
		}
		
		private void m_toolStripButtonEdit_Click(object sender, EventArgs e)
		{
			DoEditSelection();
		}

		private void m_toolStripButtonRemove_Click(object sender, EventArgs e)
		{
			DoRemoveSelection();
		}

		private void m_comboBoxStartSequence_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index -1 and the empty entry both clear the test reset sequence; any other text
			// names it.
			if (m_comboBoxStartSequence.SelectedIndex == -1)
			{
				m_currentMapping.Sequences.SetTrst((string)null);
			}
			else
			{
				switch (m_comboBoxStartSequence.Text)
				{
					case "":
						m_currentMapping.Sequences.SetTrst((string)null);
						SetStatusText("No reset sequence selected");
						break;

					default:
						m_currentMapping.Sequences.SetTrst(m_comboBoxStartSequence.Text);
						SetStatusText(Properties.Resources.Status_TRSQ_TRSTChanged, m_comboBoxStartSequence.Text);
						break;
				}
			}

			// Setting this index should not cause the sequence to be marked dirty..
			if (!ControlUpdater.Updating) OnModified();
		}

		private void m_contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Records the function of an XJEase step under the selected step cell in
			// SelectedFunction; any other selection leaves it null.
			SelectedFunction = null;
			if (SelectedSequence != null)
			{
				StepCell sc = SelectedCell as StepCell;
				if (sc != null)
				{
					SequenceXJEase step = SelectedSequence.GetStep((int)sc.StepIndex) as SequenceXJEase;
					if (step != null)
					{
						SelectedFunction = step.Function;
					}
				}
			}
		}

		private void m_sequence_Click(object sender, MouseEventArgs e)
		{
			// Wired to MouseDown. A step cell at or past Steps.Count is the Add column, so the
			// click appends at once: a pin cell adds a set step for that pin carrying its last
			// value. Without a sequence the cell is cleared.
			if (SelectedSequence != null)
			{
				SelectedCell = GetCellAtCursor();

				var stepCell = SelectedCell as StepCell;
				if (stepCell != null && stepCell.StepIndex >= SelectedSequence.Steps.Count)
				{
					// The add row has been selected, add this item to the end..
					m_insertMode = NewItemInsert.AtEnd;
					var setCell = SelectedCell as PinStepCell;
					if(setCell != null)
					{
						// Add the pin, and default to the last state..
						AddPIOStep(setCell.SetType);
					}
					else
					{
						var fixedCell = SelectedCell as FixedOptionStepCell;
						if (fixedCell != null)
						{
							AddStep(fixedCell.Option);
						}
					}
				}
			}
			else
				SelectedCell = null;

			UpdateToolbar(SelectedCell);

			Refresh();
		}

		private void m_sequence_DoubleClick(object sender, System.EventArgs e)
		{
			// The double click reuses the editing path of the Edit button for the cell under the
			// cursor.
			if (SelectedSequence != null)
				SelectedCell = GetCellAtCursor();
			else
				SelectedCell = null;

			DoEditSelection();
		}

		private void DoEditSelection()
		{
			// Extract the step number :(
			StepCell stepRem = SelectedCell as StepCell;
			// A pin cell in a set step toggles that pin; a fixed step opens its dialog by option.
			// TMS Reset and Validate have no data, so they have no case.
			if (stepRem != null)
			{
				var step = SelectedSequence.GetStep((int)stepRem.StepIndex);
				var pinStep = SelectedCell as PinStepCell;

				if (pinStep != null && step is SequenceSet)
					Edit_TogglePin(pinStep);
				else
				{
					var fixedOptionStep = SelectedCell as FixedOptionStepCell;
					if (fixedOptionStep != null)
					{
						switch (fixedOptionStep.Option)
						{
							case FixedOption.FunctionCall:
								var xjease = step as SequenceXJEase;
								if (xjease != null) EditStep_FunctionCall(xjease, stepRem.StepIndex);
								break;
							case FixedOption.Sequence:
								var sequence = step as SequenceNamed;
								if (sequence != null) EditStep_Sequence(sequence, stepRem.StepIndex);
								break;
							case FixedOption.Sleep:
								var sleep = step as SequenceSleep;
								if (sleep != null) EditStep_Sleep(sleep, stepRem.StepIndex);
								break;
							case FixedOption.SelectSubchain:
								var subchain = step as SequenceSelectSubchain;
								if (subchain != null) EditStep_SelectSubchain(subchain, stepRem.StepIndex);
								break;
						}
					}
				}
			}
			Refresh();
		}

		private void DoRemoveSelection()
		{
			// Extract the step number :(
			StepCell stepRem = SelectedCell as StepCell;
			// Only step cells can be removed here; pin rows go through RemovePin.
			if (stepRem != null)
			{
				DeleteStep((int)stepRem.StepIndex);
				SelectedCell = null;
				UpdateToolbar(SelectedCell);
			}
			Refresh();
		}

		private void DeleteStep(int stepNum)
		{
			// The saved column is clamped to 1 through Steps.Count - 1 before removal. Example:
			// with 5 steps, deleting column 5 saves column 4, the new last step; deleting column 2
			// keeps column 2.
			if (SelectedCell?.Column > 0)
			{
				m_savedSelectionRow = Math.Max(0, SelectedCell.Row);
				m_savedSelectionCol = Math.Max(1, Math.Min(SelectedCell.Column, SelectedSequence.Steps.Count - 1));
			}

			if (SelectedSequence != null)
			{
				using (this.SelectedSequence.UnOptimisedOperation())
				{
					SelectedSequence.RemoveStep(stepNum);
					SetStatusText(Properties.Resources.Status_TRSQ_RemovedStep, stepNum + 1, SelectedSequence.Name);
					OnModified();
				}
			}

			// The saved position is applied at the next paint, after DoRemoveSelection clears the
			// cell.
			m_useSavedSelection = true;
		}

		private void m_scrollBarV_Scroll(object sender, ScrollEventArgs e)
		{
			// Scrolling only repaints; DrawTRSQControl reads the scroll bar values itself.
			Refresh();
		}

		private void m_scrollBarH_Scroll(object sender, ScrollEventArgs e)
		{
			Refresh();
		}

		private void m_sequence_Resize(object sender, EventArgs e)
		{
			// A page of each scroll bar equals the visible panel size, and both positions return
			// to 0.
			m_scrollBarH.LargeChange = m_sequence.Width;
			m_scrollBarV.LargeChange = m_sequence.Height;
			m_scrollBarH.Value = 0;
			m_scrollBarV.Value = 0;
		}

		private void m_toolStripDropDownAddStep_Opening(object sender, CancelEventArgs e)
		{
			// One drop-down serves Add Step and both Insert Step entries; it is rebuilt on each
			// opening so Function Call appears only while XJEaseFunctionsAvailable is true.
			m_toolStripDropDownAddStep.Items.Clear();
			m_toolStripDropDownAddStep.Items.Add(m_toolStripMenuItemSequence);

			if (XJEaseFunctionsAvailable)
				m_toolStripDropDownAddStep.Items.Add(m_toolStripMenuItemFunctionCall);

			m_toolStripDropDownAddStep.Items.Add(m_toolStripMenuItemTMSReset);
			m_toolStripDropDownAddStep.Items.Add(m_toolStripMenuItemSleep);
			m_toolStripDropDownAddStep.Items.Add(m_toolStripMenuItemSet);
			m_toolStripDropDownAddStep.Items.Add(m_toolStripMenuItemSubchain);
			m_toolStripDropDownAddStep.Items.Add(m_toolStripMenuItemValidate);
		}

		private void m_toolStripDropDownMenuAddPin_Opening(object sender, CancelEventArgs e)
		{
			// The menu is filled before it shows; with no items the event's Cancel is left as it
			// was.
			PopulateAddPinMenu();
			if (m_toolStripDropDownAddPin.Items.Count > 0)
				e.Cancel = false;
		}

		private void m_toolStripDropDownRemovePin_Opening(object sender, CancelEventArgs e)
		{
			var pins = DisplayedPins;
			// Lists every pin of the selected sequence; each item carries its SetStepType in Tag
			// for RemovePin_Click.
			m_toolStripDropDownRemovePin.Items.Clear();

			foreach (var pin in pins)
			{
				var item = new ToolStripMenuItem() { Text = pin.ToString(), Tag = pin };
				item.Click += RemovePin_Click;
				m_toolStripDropDownRemovePin.Items.Add(item);
			}
		}

		private void Add_PIOPin_Click(object sender, EventArgs e)
		{
			// Runs in AtStart mode, set when the Add Pin drop-down opened, so the pin joins the
			// leading set step; the status from AddPIOStep is then replaced with an added-pin
			// message.
			SetStepType setType = (SetStepType)(sender as ToolStripMenuItem).Tag;

			AddPIOStep(setType);

			// add post status message..
			SetStatusText(Properties.Resources.Status_TRSQ_AddedPin, setType.ToString(), SelectedSequence.Name);
		}

		private void m_toolStripMenuItemSequence_Click(object sender, EventArgs e)
		{
			RefreshAfter(() => AddStep(FixedOption.Sequence));
		}

		private void m_toolStripMenuItemFunctionCall_Click(object sender, EventArgs e)
		{
			RefreshAfter(() => AddStep(FixedOption.FunctionCall));
		}

		private void m_toolStripMenuItemTMSReset_Click(object sender, EventArgs e)
		{
			RefreshAfter(() => AddStep(FixedOption.TmsReset));
		}

		private void m_toolStripMenuItemSleep_Click(object sender, EventArgs e)
		{
			RefreshAfter(() => AddStep(FixedOption.Sleep));
		}

		private void m_toolStripMenuItemValidate_Click(object sender, EventArgs e)
		{
			RefreshAfter(() => AddStep(FixedOption.Validate));
		}

		private void m_toolStripMenuItemSubchain_Click(object sender, EventArgs e)
		{
			RefreshAfter(() => AddStep(FixedOption.SelectSubchain));
		}

		private void RefreshAfter(Action action)
		{
			// Every step-adding menu item repaints afterwards, which also applies the selection
			// saved by AddStep.
			action?.Invoke();
			Refresh();
		}

		private void m_toolStripMenuItemSet_Click(object sender, EventArgs e)
		{
			// Adds a set step for the pin on the selected row, or row 0; with no pins nothing
			// happens.
			var pins = DisplayedPins;
			if (pins.Count >= 1)
			{
				int row = SelectedCell?.Row ?? 0;
				if (row == -1)
					row = 0;

				SetStepType t;
				SetStepType pin = pins[row];
				// Flash command pins are named by their PIO pin, others by their usage; the
				// external flag is copied to the new type.
				if (pin.Usage == PinUsage.FlashCmd)
					t = new SetStepType(pin.PioPinName);
				else
					t = new SetStepType(pin.Usage);
				t.IsExternal = pin.IsExternal;
				
				AddPIOStep(t);
				Refresh();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Refresh();
		}

		private void m_toolStripDropDownButtonAdd_DropDownOpening(object sender, EventArgs e)
		{
			// Each drop-down that shows the shared step menu sets the insert mode first; Set
			// Waveform is disabled while the sequence has no pins.
			m_toolStripMenuItemSet.Enabled = DisplayedPins.Count >= 1;
			m_insertMode = NewItemInsert.AtEnd;
		}

		private void m_toolStripDropDownButtonAddPin_DropDownOpening(object sender, EventArgs e)
		{
			// The Add Pin menu always adds at the start, into the leading set step.
			m_insertMode = NewItemInsert.AtStart;
		}

		private void afterSelectedStepToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			m_toolStripMenuItemSet.Enabled = DisplayedPins.Count >= 1;
			m_insertMode = NewItemInsert.AfterSelectedItem;
		}

		private void beforeSelectedStepToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			m_toolStripMenuItemSet.Enabled = DisplayedPins.Count >= 1;
			m_insertMode = NewItemInsert.BeforeSelectedItem;
		}

		private void Sequence_OnKeyDown(object sender, KeyEventArgs e)
		{
			// Space and Return edit the selected cell; Delete removes a step cell or, for a
			// pin-name cell, the whole pin.
			if (SelectedSequence != null && SelectedCell != null)
			{
				switch (e.KeyData)
				{
					case Keys.Space:
						DoEditSelection();

						Refresh();
						break;
					case Keys.Return:
						DoEditSelection();
						break;
					case Keys.Delete:
						if (SelectedCell is StepCell)
							DoRemoveSelection();
						else
						{
							var pinCell = SelectedCell as PinCell;
							if (pinCell != null)
							{
								RemovePin(pinCell.SetType);
							}
						}
						break;
				}
			}
		}

		private void Sequence_OnKeyUp(object sender, KeyEventArgs e)
		{
			// Arrow keys move on key release. Left and Right stay between column 0 (pin names) and
			// Steps.Count (the last step), Up and Down stay within the pin rows, and the scroll
			// bars are then nudged toward the selection.
			if (SelectedSequence != null && SelectedCell != null)
			{
				switch (e.KeyData)
				{
					case Keys.Left:
						if (SelectedCell.Column > 0)
							SetSelectedInfo(SelectedCell.Column - 1, Math.Max(SelectedCell.Row, 0));

						UpdateHScrollBar(SelectedCell.Column - 1);
						break;

					case Keys.Right:
						if (SelectedCell.Column < SelectedSequence.Steps.Count)
							SetSelectedInfo(SelectedCell.Column + 1, Math.Max(SelectedCell.Row, 0));

						UpdateHScrollBar(SelectedCell.Column + 1);
						break;

					case Keys.Up:
						if (SelectedCell.Row > 0)
							SetSelectedInfo(SelectedCell.Column, SelectedCell.Row - 1);

						UpdateVScrollBar(SelectedCell.Row - 1);
						break;

					case Keys.Down:
						if (SelectedCell.Row < DisplayedPins.Count - 1)
							SetSelectedInfo(SelectedCell.Column, SelectedCell.Row + 1);

						UpdateVScrollBar(SelectedCell.Row + 1);
						break;
				}
			}
		}
		#endregion

		#region Drawing code

		/// <summary>
		/// Geometry in pixels: each pin row is 25 high and each step 70 wide. Waveform levels
		/// within a row are High at 2, Low at 25 - 2 = 23 and Disable at 25 / 2 - 2 / 2 = 12 - 1 =
		/// 11.
		/// </summary>
		private const int OptionHeight = 25;
		private const int PinOffsetX = 5;
		private const int PinOffsetY = 5;
		private const int SequenceOffsetX = 2;
		private const int HighOffset = 2;
		private const int LowOffset = OptionHeight - HighOffset;
		private const int DisableOffset = (OptionHeight / 2) - (HighOffset / 2);
		/// <summary>
		/// Fixed step width; the 35 used for mid-step edges and sleep curves is half of it.
		/// </summary>
		private const int CurrentStepSize = 70;
		private static readonly Font SequenceTextFont = new Font(FontFamily.GenericSansSerif, 8.0f, FontStyle.Regular);
		private static readonly Color SequenceSelectedBackGroundColor = Color.FromArgb(250, 250, 230);
		private static readonly Color SequenceDarkSelectedBackGroundColor = Color.FromArgb(250, 250, 180);
		private static readonly Color SequenceAddBackGroundColor = Color.FromArgb(250, 250, 250);
		/// <summary>
		/// SplitterOffsetX is taken off list column widths; EditButtonWidth is how far the Add
		/// button moves when Edit is shown or hidden.
		/// </summary>
		private const int SplitterOffsetX = 8;
		private const int EditButtonWidth = 80;
		private const string NoPinsDefinedString = "No Pins Defined";

		private void DrawTRSQControl(Graphics graphics)
		{
			// Set the scroll based on the current state of the scrollbar..
			if (m_panelHScrollBar.Visible)
			{
				m_scrollOffsetX = m_scrollBarH.Value;
			}
			else
			{
				m_scrollOffsetX = 0;
			}
			if (m_panelVScrollBar.Visible)
			{
				m_scrollOffsetY = m_scrollBarV.Value;
			}
			else
			{
				m_scrollOffsetY = 0;
			}
			if (SelectedSequence == null)
			{
				m_panelHScrollBar.Visible = false;
				m_panelVScrollBar.Visible = false;
			}

			Rectangle size = new Rectangle(0, 0, 0, 0);
			if (SelectedSequence != null)
			{
				var types = DisplayedPins;

				// The divide depends on measured pin names, so it is recomputed on every paint.
				m_optionDividePosition = GetOptionDividePosition(graphics);
				m_verticalDividePosition = GetVerticalDividePosition(graphics);

				// Example: divide 120 with 4 steps gives 120 + 5 × 70 = 470, the extra step being
				// the Add column; 3 pins give 25 + 75 = 100, and no pins still reserve one row.
				m_graphicWidth = m_optionDividePosition + (SelectedSequence.Steps.Count + 1) * CurrentStepSize;
				m_graphicHeight = m_verticalDividePosition + (Math.Max(types.Count, 1) * OptionHeight);

				size = new Rectangle(0, 0, m_graphicWidth, m_graphicHeight);
				m_scrollBarH.Maximum = m_graphicWidth;
				m_scrollBarV.Maximum = m_graphicHeight;

				// Determine if we have to show the scrolls..
				m_panelVScrollBar.Visible = m_graphicHeight > m_sequence.Height;
				m_panelHScrollBar.Visible = m_graphicWidth > m_sequence.Width;

				m_panelVScrollBar.Visible = m_graphicHeight > m_sequence.Height;
				m_panelHScrollBar.Visible = m_graphicWidth > m_sequence.Width;

				// Offsets are reread after the visibility change so a bar that just appeared
				// applies its current value.
				if (m_panelVScrollBar.Visible) m_scrollOffsetY = m_scrollBarV.Value;
				if (m_panelHScrollBar.Visible) m_scrollOffsetX = m_scrollBarH.Value;

				// Set the scroll dimensions..
				if (m_panelHScrollBar.Visible)
				{
					m_scrollBarH.Dock = DockStyle.None;
					// The horizontal bar starts at the divide so it lines up under the step area,
					// and is shortened when the vertical bar also shows.
					m_scrollBarH.Location = new Point(m_optionDividePosition, 0);
					if (!m_panelVScrollBar.Visible)
						m_scrollBarH.Size = new System.Drawing.Size(m_panelHScrollBar.Width - m_optionDividePosition, m_panelHScrollBar.Height);
					else
						m_scrollBarH.Size = new System.Drawing.Size(m_panelHScrollBar.Width - m_scrollBarV.Width - m_optionDividePosition, m_panelHScrollBar.Height);
				}
			}
			else
			{
				// -1 marks the step area as absent, and scrolling is reset with it.
				m_optionDividePosition = -1;
				m_scrollOffsetX = 0;
				m_scrollOffsetY = 0;
			}

			// Selection restore and the cell drop-down run before drawing, so the background below
			// already shows the restored selection.
			SetSelectedCellOptions(graphics);

			DrawStepsBackground(graphics);

			if (SelectedSequence != null)
			{
				DrawSequence(graphics, SelectedSequence, size);
			}

			UpdateToolbar(SelectedCell);
		}

		private void DrawStepsBackground(Graphics grph)
		{
			// White fill first, then alternating stripes per pin row, then the selected step
			// column on top.
			using (SolidBrush brush = new SolidBrush(Color.White))
			{
				grph.FillRectangle(brush, new Rectangle(0, 0, m_sequence.Width, m_sequence.Height));
			}
			int i = 0;
			foreach (SetStepType type in DisplayedPins)
			{
				DrawStepsBackground(grph, i);
				i++;
			}
			if (SelectedCell is StepCell)
			{
				DrawSelectedStep(grph, SelectedCell.Column);
			}
		}

		private void DrawSequence(Graphics graphics, Sequence seq, Rectangle size)
		{
			if (DisplayedPins.Count > 0)
			{
				// The Add column is drawn only when there are pins, matching the hit-test, which
				// makes the Add column clickable only as a pin cell.
				DrawAddStepColumn(graphics, seq.Steps.Count, size);
			}
			int curStep = 0;
			// One list of pin states lives across all steps, so each set step draws from the
			// levels the earlier set steps left.
			List<TestReset.PinState> curPinStates = new List<TestReset.PinState>();
			foreach (ISequenceStep step in seq.Steps)
			{
				DrawStep(graphics, curStep, curPinStates, step, size);
				curStep++;
			}
			for (int i = 0; i < seq.Steps.Count; i++)
			{
				DrawStepNum(graphics, i);
			}
			// The pin column is painted after the steps, so steps scrolled left under it are
			// covered before the names go on top.
			DrawPinsBackGround(graphics);
			DrawPins(graphics, size);
			DrawHeading(graphics, size);
		}

		private void DrawPins(Graphics graphics, Rectangle size)
		{
			var types = DisplayedPins;

			DrawPinTitle(graphics);

			int pinNumber = 0;
			foreach (SetStepType pin in types)
			{
				DrawPinName(graphics, pinNumber, pin.ToString());
				pinNumber++;
			}

			// A sequence with no pins shows the placeholder text in the first row.
			if (types.Count == 0)
			{
				DrawPinName(graphics, 0, NoPinsDefinedString);
			}

			// The divide line is drawn at the measured position over the height of the given
			// rectangle.
			DrawDivide(graphics, GetOptionDividePosition(graphics), 5, size);
		}

		private void DrawStepsBackground(Graphics graphics, int stepSection)
		{
			using (SolidBrush offWhiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255)),
							  offGreyBrush = new SolidBrush(Color.FromArgb(240, 240, 240)))
			{
				// Even rows are white and odd rows light grey; the stripe spans the steps only,
				// not the Add column.
				bool isEven = ((stepSection % 2) == 0);
				SolidBrush brush = null;
				if (isEven)
				{
					brush = offWhiteBrush;
				}
				else
				{
					brush = offGreyBrush;
				}

				Rectangle step = new Rectangle(m_optionDividePosition - m_scrollOffsetX, m_verticalDividePosition + (OptionHeight * stepSection) - m_scrollOffsetY, SelectedSequence.Steps.Count * CurrentStepSize, OptionHeight);
				graphics.FillRectangle(brush, step);
			}
		}

		private void DrawPinsBackGround(Graphics graphics)
		{
			var types = DisplayedPins;

			// The header cell above the pin names is blanked so scrolled step numbers do not show
			// through.
			Rectangle pinTitleBlock = new Rectangle(0, -m_scrollOffsetY, m_optionDividePosition, OptionHeight);
			using (SolidBrush offWhiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255)))
				graphics.FillRectangle(offWhiteBrush, pinTitleBlock);

			int i = 0;
			foreach (SetStepType type in types)
			{
				DrawPinsBackGround(graphics, i);
				i++;
			}
			if (SelectedCell is PinCell)
			{
				DrawSelectedPin(graphics, SelectedCell.Row);
			}
		}

		private void DrawPinsBackGround(Graphics graphics, int stepSection)
		{
			using (SolidBrush offWhiteBrush = new SolidBrush(Color.FromArgb(255, 255, 255)),
							  offGreyBrush = new SolidBrush(Color.FromArgb(240, 240, 240)))
			{
				bool isEven = ((stepSection % 2) == 0);
				SolidBrush brush = null;
				if (isEven)
				{
					brush = offWhiteBrush;
				}
				else
				{
					brush = offGreyBrush;
				}

				Rectangle step = new Rectangle(0, m_verticalDividePosition + (OptionHeight * stepSection) - m_scrollOffsetY, m_optionDividePosition, OptionHeight);
				graphics.FillRectangle(brush, step);
			}
		}

		private void DrawHeading(Graphics graphics, Rectangle size)
		{
			DrawHorizontalDivide(graphics, m_verticalDividePosition, 3, size);
		}

		private void DrawAddStepColumn(Graphics graphics, int numSteps, Rectangle size)
		{
			// The label is centred in the column after the last step, vertically across all pin
			// rows.
			int horizPosition = CentralInStepHorizPosition(graphics, "Add", numSteps);
			int verticalPosition = CentralInStepVerticalPosition(graphics, "Add");
			horizPosition -= m_scrollOffsetX;
			verticalPosition -= m_scrollOffsetY;

			// The column's shading spans every pin row; the 1-pixel insets keep the divide lines
			// visible.
			Rectangle rect = new Rectangle(m_optionDividePosition + (numSteps * CurrentStepSize) + 1, m_verticalDividePosition + 1, CurrentStepSize - 1, OptionHeight * DisplayedPins.Count - 1);
			rect.X -= m_scrollOffsetX;
			rect.Y -= m_scrollOffsetY;

			using (SolidBrush brush = new SolidBrush(SequenceAddBackGroundColor))
				graphics.FillRectangle(brush, rect);

			using (SolidBrush textBrush = new SolidBrush(System.Drawing.Color.Black))
				graphics.DrawString("Add", SequenceTextFont, textBrush, horizPosition, verticalPosition);
		}

		private void DrawDivide(Graphics graphics, int dividePosition, int thickness, Rectangle size)
		{
			using (Pen pen = new Pen(new SolidBrush(Color.FromArgb(206, 206, 206)), thickness))
			{
				graphics.DrawLine(pen, dividePosition, size.Top, dividePosition, size.Bottom);
			}
		}

		private void DrawHorizontalDivide(Graphics graphics, int dividePosition, int thickness, Rectangle size)
		{
			using (Pen pen = new Pen(new SolidBrush(Color.FromArgb(206, 206, 206)), thickness))
			{
				// The line stops one step short of the right edge so it does not run across the
				// Add column.
				graphics.DrawLine(pen, size.Left, dividePosition - m_scrollOffsetY, size.Right - CurrentStepSize, dividePosition - m_scrollOffsetY);
			}
		}

		private void DrawStepNum(Graphics graphics, int curStep)
		{
			// Numbers are 1-based and centred in their column within the header row: step index 0
			// with a 10-pixel label at divide 120 starts at 120 + 30 = 150.
			string stepNumString = (curStep + 1).ToString();

			float numStringLength = graphics.MeasureString(stepNumString, SequenceTextFont).Width;

			using (SolidBrush textBrush = new SolidBrush(System.Drawing.Color.Black))
				graphics.DrawString(stepNumString, SequenceTextFont, textBrush, m_optionDividePosition + (curStep * CurrentStepSize) + ((CurrentStepSize - numStringLength) / 2) - m_scrollOffsetX, PinOffsetY - m_scrollOffsetY);
		}

		private void DrawPinName(Graphics graphics, int rowPosition, string name)
		{
			using (SolidBrush textBrush = new SolidBrush(Color.Black))
				graphics.DrawString(name, SequenceTextFont, textBrush, PinOffsetX, m_verticalDividePosition + (rowPosition * OptionHeight) + PinOffsetY - m_scrollOffsetY);
		}

		private void DrawPinTitle(Graphics graphics)
		{
			using (SolidBrush textBrush = new SolidBrush(Color.Black))
				graphics.DrawString("Pins", SequenceTextFont, textBrush, PinOffsetX, PinOffsetY - m_scrollOffsetY);
		}

		private void DrawSelectedStep(Graphics graphics, int col)
		{
			var pins = DisplayedPins;
			// The column is 1-based, so column 1 shades the first step; with no pins one row is
			// still shaded.
			Rectangle rect = new Rectangle(m_optionDividePosition + (col - 1) * CurrentStepSize + 1, m_verticalDividePosition + 1, CurrentStepSize - 1, OptionHeight * Math.Max(1, pins.Count) - 1);
			rect.X -= m_scrollOffsetX;
			rect.Y -= m_scrollOffsetY;
			using (SolidBrush brush = new SolidBrush(SequenceSelectedBackGroundColor))
				graphics.FillRectangle(brush, rect);

			if (SelectedCell is PinStepCell)
			{
				// A pin cell within the step gets a darker shade on its own row.
				DrawSelectedStepPin(graphics, col, SelectedCell.Row);
			}
		}

		private void DrawSelectedStepPin(Graphics graphics, int col, int row)
		{
			Rectangle rect = new Rectangle(m_optionDividePosition + (col - 1) * CurrentStepSize + 1, m_verticalDividePosition + OptionHeight * row + 1, CurrentStepSize - 1, OptionHeight - 1);
			rect.X -= m_scrollOffsetX;
			rect.Y -= m_scrollOffsetY;
			using (SolidBrush brush = new SolidBrush(SequenceDarkSelectedBackGroundColor))
				graphics.FillRectangle(brush, rect);
		}

		private void DrawSelectedPin(Graphics graphics, int row)
		{
			// The pin names are redrawn over the shading, with this rectangle as the bounds for
			// the divide line.
			Rectangle rect = new Rectangle(1, m_verticalDividePosition + 1 + OptionHeight * row, m_optionDividePosition - 1, OptionHeight - 1);
			rect.Y -= m_scrollOffsetY;
			using (SolidBrush brush = new SolidBrush(SequenceSelectedBackGroundColor))
				graphics.FillRectangle(brush, rect);

			DrawPins(graphics, rect);
		}

		private void DrawStep(Graphics graphics, int stepPosition, List<TestReset.PinState> curPinStates, ISequenceStep nextStep, Rectangle size)
		{
			// The sequence step calls exactly one of these handlers for its kind, in the order
			// named, set, sleep, TMS reset, XJEase, validate and select subchain.
			nextStep.Switch(
				x => DrawNamed(graphics, stepPosition, x),
				x => DrawSet(graphics, stepPosition, curPinStates, x),
				x => DrawSleep(graphics, stepPosition, x.Time, DisplayedPins.Count),
				x => DrawTmsReset(graphics, stepPosition),
				x => DrawXJEase(graphics, stepPosition, x),
				x => DrawValidateSubchain(graphics, stepPosition),
				x => DrawSelectSubchain(graphics, stepPosition, x));

			// Step divide
			DrawDivide(graphics, m_optionDividePosition + (stepPosition * CurrentStepSize) - m_scrollOffsetX, 1, size);
			// Both borders of the step are drawn, so adjacent steps share a line.
			DrawDivide(graphics, m_optionDividePosition + ((stepPosition + 1) * CurrentStepSize) - m_scrollOffsetX, 1, size);
		}

		private void DrawSleep(Graphics graphics, int stepPosition, uint time, int numPins)
		{
			string str = TruncateTextForDisplay(string.Format("{0} ms", time), CurrentStepSize, graphics, SequenceTextFont);

			int horizPosition = CentralInStepHorizPosition(graphics, str, stepPosition);
			// The sleep text sits in the last pin row: with 3 pins, row 2.
			int verticalPosition = CentralInStepVerticalPosition(graphics, str, Math.Max(numPins - 1, 0));
			horizPosition -= m_scrollOffsetX;
			verticalPosition -= m_scrollOffsetY;

			// Two curves sit 3 pixels either side of the step's centre and run from the header
			// down (pins - 1) × 25 pixels, so with one pin or none nothing is drawn; the curve
			// size is the header height plus 15.
			DrawSleepStateSymbol(graphics, new Point(m_optionDividePosition + (stepPosition * CurrentStepSize) + 35 - 3 - m_scrollOffsetX, m_verticalDividePosition - m_scrollOffsetY), OptionHeight * (Math.Max(1, DisplayedPins.Count) - 1), m_verticalDividePosition + 15);
			DrawSleepStateSymbol(graphics, new Point(m_optionDividePosition + (stepPosition * CurrentStepSize) + 35 + 3 - m_scrollOffsetX, m_verticalDividePosition - m_scrollOffsetY), OptionHeight * (Math.Max(1, DisplayedPins.Count) - 1), m_verticalDividePosition + 15);

			using (SolidBrush brush = new SolidBrush(Color.Black))
				graphics.DrawString(str, SequenceTextFont, brush, horizPosition, verticalPosition);
		}

		private void DrawTmsReset(Graphics graphics, int stepPosition)
		{
			DrawTextStep(graphics, stepPosition, "TMS Reset");
		}

		private void DrawNamed(Graphics graphics, int stepPosition, SequenceNamed named)
		{
			string str = TruncateTextForDisplay(named.Name, CurrentStepSize - SequenceOffsetX, graphics, SequenceTextFont);
			DrawTextStep(graphics, stepPosition, str);
		}

		private void DrawXJEase(Graphics graphics, int stepPosition, SequenceXJEase xjease)
		{
			string str = TruncateTextForDisplay(xjease.Function, CurrentStepSize - SequenceOffsetX, graphics, SequenceTextFont);
			DrawTextStep(graphics, stepPosition, str);
		}

		private void DrawValidateSubchain(Graphics graphics, int stepPosition)
		{
			DrawTextStep(graphics, stepPosition, "Validate");
		}

		private void DrawSelectSubchain(Graphics graphics, int stepPosition, SequenceSelectSubchain subchain)
		{
			string str = TruncateTextForDisplay("Select " + subchain.Subchain, CurrentStepSize - SequenceOffsetX, graphics, SequenceTextFont);
			DrawTextStep(graphics, stepPosition, str);
		}

		private void DrawSet(Graphics graphics, int stepPosition, List<TestReset.PinState> curPinStates, SequenceSet set)
		{
			// The first set step seeds the states from its own entries, so only pins present in it
			// get a state; later entries for other pins find no match and are skipped.
			if (curPinStates.Count == 0)
			{
				foreach (SetStep step in set.Steps)
				{
					curPinStates.Add(new TestReset.PinState(step.Type, step.Value));
				}
			}
			foreach (SetStep step in set.Steps)
			{
				foreach (TestReset.PinState pinState in curPinStates)
				{
					if ((step.Type).Equals(pinState.SetType))
					{
						// Prev takes the old current level so DrawSetStep can draw the edge from
						// the old level to the new one.
						pinState.PrevDriveValue = pinState.CurDriveValue;
						pinState.CurDriveValue = step.Value;
						break;
					}
				}
			}

			DrawSetStep(graphics, m_optionDividePosition + (stepPosition * CurrentStepSize), curPinStates);
		}

		private void DrawTextStep(Graphics graphics, int stepPosition, string displayText)
		{
			int horizPosition = CentralInStepHorizPosition(graphics, displayText, stepPosition);
			int verticalPosition = CentralInStepVerticalPosition(graphics, displayText);
			horizPosition -= m_scrollOffsetX;
			verticalPosition -= m_scrollOffsetY;

			using (SolidBrush textBrush = new SolidBrush(Color.Black))
				graphics.DrawString(displayText, SequenceTextFont, textBrush, horizPosition, verticalPosition);
		}

		private void DrawSetStep(Graphics graphics, int x, List<TestReset.PinState> curPinStates)
		{
			// Draws each tracked pin: the old level over the first half of the step and the new
			// level over the second half.
			x -= m_scrollOffsetX;
			int index = 0;

			int GetDriveValueYPosition(DriveValue value)
			{
				int offset;
				switch (value)
				{
					case DriveValue.Disable: offset = DisableOffset; break;
					case DriveValue.High: offset = HighOffset; break;
					case DriveValue.Low: offset = LowOffset; break;
					default: throw new ArgumentException(string.Format("Unhandled DriveValue: {0}", value));
				}

				// Example: row 1 at High with a 25-pixel header and no scroll gives 2 + 25 + 25 =
				// 52; the same row at Low gives 73.
				return offset + (m_verticalDividePosition + index * OptionHeight - m_scrollOffsetY);
			}

			foreach (TestReset.PinState pinState in curPinStates)
			{
				int prevValueYPosition = GetDriveValueYPosition(pinState.PrevDriveValue);
				int currValueYPosition = GetDriveValueYPosition(pinState.CurDriveValue);

				using (Pen pen = new Pen(Color.Black, 2F))
				{
					graphics.DrawLine(pen, x, prevValueYPosition, x + 35, prevValueYPosition);
					graphics.DrawLine(pen, x + 35, currValueYPosition, x + CurrentStepSize, currValueYPosition);
					// A vertical edge at mid-step marks a level change; afterwards Prev equals Cur
					// for that pin.
					if (pinState.PrevDriveValue != pinState.CurDriveValue)
					{
						graphics.DrawLine(pen, x + 35, prevValueYPosition, x + 35, currValueYPosition);
						pinState.PrevDriveValue = pinState.CurDriveValue;
					}
				}
				index++;
			}
		}

		private void DrawSleepStateSymbol(Graphics gr, Point start, int length, int curveSize)
		{
			// A non-positive length draws nothing.
			if (length <= 0)
			{
				return;
			}

			// The control points pull the curve left near the top and right near the bottom,
			// giving an S shape from start straight down to end.
			Point cntPointOne = new Point(start.X - curveSize, start.Y + curveSize);
			Point end = new Point(start.X, start.Y + length);
			Point cntPointTwo = new Point(end.X + curveSize, end.Y - curveSize);

			using (Pen pen = new Pen(Color.Black, 2F))
				gr.DrawBezier(pen, start, cntPointOne, cntPointTwo, end);
		}

		private int CentralInStepHorizPosition(Graphics graphics, string str, int stepPosition)
		{
			// Example: divide 120, step 2 and text 30 wide gives 120 + 140 + (70 - 30) / 2 = 280.
			return m_optionDividePosition + stepPosition * CurrentStepSize + (int)((CurrentStepSize - graphics.MeasureString(str, SequenceTextFont).Width) / 2);
		}

		private int CentralInStepVerticalPosition(Graphics graphics, string str, int rowPosition)
		{
			// Centres text within one pin row: row 1 with 13-pixel text gives 25 + 25 + 6 = 56.
			return m_verticalDividePosition + (rowPosition * OptionHeight) + (int)((OptionHeight - graphics.MeasureString(str, SequenceTextFont).Height) / 2);
		}

		private int CentralInStepVerticalPosition(Graphics graphics, string str)
		{
			// Centres text across all pin rows, at least one: 3 pins and 13-pixel text give 25 +
			// (75 - 13) / 2 = 56.
			return m_verticalDividePosition + (OptionHeight * Math.Max(1, DisplayedPins.Count) - (int)graphics.MeasureString(str, SequenceTextFont).Height) / 2;
		}

		#endregion

		#region Drag and drop events

		private void m_sequence_DragDrop(object sender, DragEventArgs e)
		{
			// DragOver allows a drop only over a step cell, which the cast below relies on. The
			// change is queued with BeginInvoke so it runs after the drop event returns: pin drags
			// spread a pin's value over steps, fixed-step drags move the step.
			if (SelectedSequence == null)
				return;

			TestReset.Cell finalCellInfo = GetCellAtCursor();
			int finalStepNum = (int)((StepCell)finalCellInfo).StepIndex;

			TestReset.Cell dragCell = SelectedCell;
			if (dragCell is PinStepCell pinCell)
			{
				this.BeginInvoke(() =>
				{
					ExtendPinAcrossSteps(pinCell, finalStepNum);
				});
			}
			else if (dragCell is FixedOptionStepCell fixedOptionCell)
			{
				this.BeginInvoke(() =>
				{
					MoveDraggedStep(fixedOptionCell, finalStepNum);
				});
			}
		}

		private void ExtendPinAcrossSteps(PinStepCell pinCell, int finalStepNum)
		{
			// The controller finds the set step for this pin at the start index; a missing one or
			// a drop on the same step does nothing.
			var step = m_controller.GetSetStep(pinCell.SetType, (int)pinCell.StepIndex);
			if (step == null)
			{
				return;
			}
			var startStepNum = (int)pinCell.StepIndex;
			if (finalStepNum == startStepNum)
			{
				return;
			}

			if (m_controller.MoveSetStep(step, startStepNum, finalStepNum, out var error))
			{
				// Status shows a 1-based range: dragging from index 1 to index 4 reports "2-5".
				var minStep = Math.Min(startStepNum, finalStepNum) + 1;
				var maxStep = Math.Max(startStepNum, finalStepNum) + 1;
				SetStatusText(Properties.Resources.Status_TRSQ_EditedStep, $"{minStep}-{maxStep}", SelectedSequence.Name);
			}
			else
			{
				ShowSynchronisationErrorMessage(error);
			}
			
			Refresh();
		}

		private void MoveDraggedStep(FixedOptionStepCell cell, int finalStepNum)
		{
			var startStepNum = (int)cell.StepIndex;
			var stepToMove = SelectedSequence.GetStep(startStepNum);
			
			// Moving right inserts after the target before removing, so the later removal shifts
			// it into place. Example: start 1, target 3 inserts at 4, and removing index 1 leaves
			// the step at index 3. Moving left removes first, then inserts at the target; equal
			// indexes change nothing.
			if (finalStepNum > startStepNum)
			{
				SelectedSequence.InsertStepAt(finalStepNum + 1, stepToMove);
				SelectedSequence.RemoveStep(startStepNum);
				OnModified();
			}
			else if (finalStepNum < startStepNum)
			{
				SelectedSequence.RemoveStep(startStepNum);
				SelectedSequence.InsertStepAt(finalStepNum, stepToMove);
				OnModified();
			}

			Refresh();
		}

		private void m_sequence_DragOver(object sender, DragEventArgs e)
		{
			// this should match the drag start cell type.. no mixing.

			if (SelectedSequence != null && SelectedCell != null)
			{
				// find the cell at the current mouse point..
				TestReset.Cell dragCell = GetCellAtCursor();

				bool allowDrag = false;
				if (dragCell != null)
				{
					if (dragCell is StepCell stepCell)
					{
						// A pin value can only be dragged along its own row onto a set step, and
						// every step from the lower column up to but not including the higher one,
						// checked as GetStep(i), must be a set step.
						if (SelectedCell is PinStepCell && SelectedSequence.GetStep((int)stepCell.StepIndex) is SequenceSet && dragCell is PinStepCell && dragCell.Row == SelectedCell.Row)
						{
							bool containsSets = true;
							for (int i = Math.Min(SelectedCell.Column, dragCell.Column); i < Math.Max(SelectedCell.Column, dragCell.Column); i++)
							{
								if (!(SelectedSequence.GetStep(i) is SequenceSet))
								{
									containsSets = false;
									break;
								}
							}
							allowDrag = containsSets;
						}
						else if (SelectedCell is FixedOptionStepCell)
						{
							// A fixed step may be dropped on any step cell.
							allowDrag = true;
						}
					}
				}

				e.Effect = allowDrag ? DragDropEffects.Move : DragDropEffects.None;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		private void m_sequence_DragEnter(object sender, DragEventArgs e)
		{
			// A drag can start only from a step cell; pin-name cells refuse it.
			if (SelectedSequence != null)
			{
				// can allow drag if user has clicked in the sequence and in the step area..
				if (SelectedCell is StepCell)
					e.Effect = DragDropEffects.Move;
				else
					e.Effect = DragDropEffects.None;
			}
		}

		private void m_sequence_MouseMove(object sender, MouseEventArgs e)
		{
			// Any move with the left button held starts a drag carrying a placeholder object; the
			// drop handlers use SelectedCell, not the data. With no button held, hovering shows
			// pin tooltips.
			if (e.Button == MouseButtons.Left)
			{
				DoDragDrop(new object(), DragDropEffects.All);
			}
			else if(e.Button == MouseButtons.None)
			{
				ShowPinCellToolTip();
			}
		}

		private void ShowPinCellToolTip()
		{
			// Tooltips appear only for external pins in the pin-name column and only once the
			// sequence has steps.
			if (!(SelectedSequence?.Steps.Count > 0))
				return;

			var hoverCell = GetCellAtCursor() as PinCell;
			var externalPinCell = hoverCell?.SetType.IsExternal ?? false;
			if (externalPinCell)
			{
				var msg = hoverCell.GetToolTipText(m_currentMapping);

				// A tooltip is kept while its text stays the same; a pin with other text replaces
				// it, and leaving external pins hides and disposes it.
				if (m_toolTip != null && m_toolTip.GetToolTip(this) != msg)
				{
					// save to tooltips between: starting from pin A; hovering to pin B; hovering to the space above pin MM.
					HideToolTip();
				}
				if (m_toolTip == null)
				{
					var point = GetToolTipPointForCell(hoverCell.Column, hoverCell.Row);
					m_toolTip = new ToolTip();
					m_toolTip.Show(msg, this, point);
				}
			}
			else
			{
				HideToolTip();
			}
		}

		private Point GetToolTipPointForCell(int column, int row)
		{
			// Places the tooltip one row below the hovered row: row 0 gives Y = 50, under the
			// header and the row itself.
			Point point = new Point(m_optionDividePosition + ((column - 1) * CurrentStepSize), ((row + 2) * OptionHeight));
			point.X += m_splitContainerMain.SplitterDistance + m_splitContainerMain.SplitterWidth;
			return point;
		}

		private void HideToolTip()
		{
			if (m_toolTip != null)
			{
				m_toolTip.Hide(this);
				m_toolTip.Dispose();
				m_toolTip = null;
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The three drop-down menus are built without the components container, so they
				// are disposed here alongside it.
				m_toolStripDropDownAddPin?.Dispose();
				m_toolStripDropDownRemovePin?.Dispose();
				m_toolStripDropDownAddStep?.Dispose();
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private XJPanel developerPanel1;
		private System.Windows.Forms.ComboBox m_comboBoxStartSequence;
		private System.Windows.Forms.Label m_labelStartSequence;
		private System.Windows.Forms.Button m_buttonAddSequence;
		private System.Windows.Forms.Button m_buttonRemoveSequence;
		private MELMELIAListView m_listViewSequences;
		/// <summary>
		/// The panel the sequence is painted on; its paint, mouse, key and drag events are wired to
		/// the handlers above.
		/// </summary>
		private SequenceDrawingPanel m_sequence;
		private System.Windows.Forms.SplitContainer m_splitContainerMain;
		private System.Windows.Forms.HScrollBar m_scrollBarH;
		private System.Windows.Forms.VScrollBar m_scrollBarV;
		private System.Windows.Forms.Panel m_panelVScrollBar;
		private System.Windows.Forms.Panel m_panelHScrollBar;
		private ClickThruToolStrip m_toolStripSelectedCell;
		private System.Windows.Forms.ToolStripDropDownButton m_toolStripDropDownButtonSelectedCell;
		private ClickThruToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripDropDownButton m_toolStripDropDownButtonAdd;
		private System.Windows.Forms.ToolStripButton m_toolStripButtonEdit;
		private System.Windows.Forms.ToolStripButton m_toolStripButtonRemove;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemSleep;
		private System.Windows.Forms.ToolStripDropDownButton m_toolStripDropDownButtonInsertStep;
		private System.Windows.Forms.ToolStripMenuItem afterSelectedStepToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem beforeSelectedStepToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemTMSReset;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemSequence;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemFunctionCall;
		/// <summary>
		/// One drop-down shared by Add Step and both Insert Step entries; the opening handler of
		/// each sets m_insertMode before an item is clicked.
		/// </summary>
		private System.Windows.Forms.ToolStripDropDownMenu m_toolStripDropDownAddStep;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemSet;
		protected System.Windows.Forms.ToolStripDropDownButton m_toolStripDropDownButtonAddPin;
		protected System.Windows.Forms.ToolStripDropDownMenu m_toolStripDropDownAddPin;
		private System.Windows.Forms.ToolStripDropDownButton m_toolStripDropDownButtonRemovePin;
		private System.Windows.Forms.ToolStripDropDownMenu m_toolStripDropDownRemovePin;
		private System.Windows.Forms.ColumnHeader m_columnName;
		private System.Windows.Forms.ColumnHeader m_columnSubchain;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemSubchain;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemValidate;
		private System.Windows.Forms.Panel m_panelStartSequence;
		private System.Windows.Forms.Button m_buttonEditSequence;
		private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;

		/// <summary>
		/// Designer layout: the split container holds the sequence list and start combo on the
		/// left, and the drawing panel, its scroll-bar panels and the toolbar on the right. The
		/// Subchain column is created here but removed by the constructor's first
		/// ToggleDynamicChainsMode call.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.Panel m_panelDisplay;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestResetSequenceCtrl));
			this.m_toolStripSelectedCell = new ClickThruToolStrip();
			this.m_toolStripDropDownButtonSelectedCell = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_sequence = new SequenceDrawingPanel();
			this.m_panelVScrollBar = new System.Windows.Forms.Panel();
			this.m_scrollBarV = new System.Windows.Forms.VScrollBar();
			this.m_panelHScrollBar = new System.Windows.Forms.Panel();
			this.m_scrollBarH = new System.Windows.Forms.HScrollBar();
			this.toolStrip1 = new ClickThruToolStrip();
			this.m_toolStripDropDownButtonAddPin = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_toolStripDropDownAddPin = new System.Windows.Forms.ToolStripDropDownMenu();
			this.m_toolStripDropDownButtonRemovePin = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_toolStripDropDownRemovePin = new System.Windows.Forms.ToolStripDropDownMenu();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_toolStripDropDownButtonAdd = new System.Windows.Forms.ToolStripDropDownButton();
			this.m_toolStripDropDownAddStep = new System.Windows.Forms.ToolStripDropDownMenu();
			this.m_toolStripMenuItemSequence = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripMenuItemFunctionCall = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripMenuItemTMSReset = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripMenuItemSleep = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripMenuItemSet = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripMenuItemSubchain = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripMenuItemValidate = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripDropDownButtonInsertStep = new System.Windows.Forms.ToolStripDropDownButton();
			this.afterSelectedStepToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.beforeSelectedStepToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
			this.m_toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
			this.m_splitContainerMain = new System.Windows.Forms.SplitContainer();
			this.developerPanel1 = new XJPanel();
			this.m_buttonEditSequence = new System.Windows.Forms.Button();
			this.m_buttonAddSequence = new System.Windows.Forms.Button();
			this.m_buttonRemoveSequence = new System.Windows.Forms.Button();
			this.m_listViewSequences = new MELMELIAListView();
			this.m_columnName = new System.Windows.Forms.ColumnHeader();
			this.m_columnSubchain = new System.Windows.Forms.ColumnHeader();
			this.m_panelStartSequence = new System.Windows.Forms.Panel();
			this.m_labelStartSequence = new System.Windows.Forms.Label();
			this.m_comboBoxStartSequence = new System.Windows.Forms.ComboBox();
			this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			m_panelDisplay = new System.Windows.Forms.Panel();
			m_panelDisplay.SuspendLayout();
			this.m_toolStripSelectedCell.SuspendLayout();
			this.m_panelVScrollBar.SuspendLayout();
			this.m_panelHScrollBar.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.m_toolStripDropDownAddStep.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainerMain)).BeginInit();
			this.m_splitContainerMain.Panel1.SuspendLayout();
			this.m_splitContainerMain.Panel2.SuspendLayout();
			this.m_splitContainerMain.SuspendLayout();
			this.developerPanel1.ContentPanel.SuspendLayout();
			this.developerPanel1.SuspendLayout();
			this.m_panelStartSequence.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelDisplay
			// 
			m_panelDisplay.Controls.Add(this.m_toolStripSelectedCell);
			m_panelDisplay.Controls.Add(this.m_sequence);
			m_panelDisplay.Controls.Add(this.m_panelVScrollBar);
			m_panelDisplay.Controls.Add(this.m_panelHScrollBar);
			m_panelDisplay.Controls.Add(this.toolStrip1);
			m_panelDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			m_panelDisplay.Location = new System.Drawing.Point(0, 0);
			m_panelDisplay.Name = "m_panelDisplay";
			m_panelDisplay.Size = new System.Drawing.Size(445, 234);
			m_panelDisplay.TabIndex = 5;
			// 
			// m_toolStripSelectedCell
			// 
			this.m_toolStripSelectedCell.ClickThrough = true;
			this.m_toolStripSelectedCell.Dock = System.Windows.Forms.DockStyle.None;
			this.m_toolStripSelectedCell.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.m_toolStripSelectedCell.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_toolStripDropDownButtonSelectedCell});
			this.m_toolStripSelectedCell.Location = new System.Drawing.Point(74, 46);
			this.m_toolStripSelectedCell.Name = "m_toolStripSelectedCell";
			this.m_toolStripSelectedCell.Size = new System.Drawing.Size(16, 25);
			this.m_toolStripSelectedCell.TabIndex = 3;
			this.m_toolStripSelectedCell.Text = "toolStrip2";
			// 
			// m_toolStripDropDownButtonSelectedCell
			// 
			this.m_toolStripDropDownButtonSelectedCell.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
			this.m_toolStripDropDownButtonSelectedCell.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripDropDownButtonSelectedCell.Image")));
			this.m_toolStripDropDownButtonSelectedCell.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripDropDownButtonSelectedCell.Name = "m_toolStripDropDownButtonSelectedCell";
			this.m_toolStripDropDownButtonSelectedCell.Size = new System.Drawing.Size(13, 22);
			this.m_toolStripDropDownButtonSelectedCell.ToolTipText = "Change/remove the pin";
			// 
			// m_sequence
			// 
			this.m_sequence.AllowDrop = true;
			this.m_sequence.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_sequence.Location = new System.Drawing.Point(0, 0);
			this.m_sequence.Margin = new System.Windows.Forms.Padding(0);
			this.m_sequence.Name = "m_sequence";
			this.m_sequence.Size = new System.Drawing.Size(428, 191);
			this.m_sequence.TabIndex = 1;
			this.m_sequence.TabStop = false;
			this.m_sequence.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_sequence_DragDrop);
			this.m_sequence.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_sequence_DragEnter);
			this.m_sequence.DragOver += new System.Windows.Forms.DragEventHandler(this.m_sequence_DragOver);
			this.m_sequence.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			this.m_sequence.DoubleClick += new System.EventHandler(this.m_sequence_DoubleClick);
			this.m_sequence.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Sequence_OnKeyDown);
			this.m_sequence.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Sequence_OnKeyUp);
			this.m_sequence.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_sequence_Click);
			this.m_sequence.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_sequence_MouseMove);
			this.m_sequence.Resize += new System.EventHandler(this.m_sequence_Resize);
			// 
			// m_panelVScrollBar
			// 
			this.m_panelVScrollBar.Controls.Add(this.m_scrollBarV);
			this.m_panelVScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_panelVScrollBar.Location = new System.Drawing.Point(428, 0);
			this.m_panelVScrollBar.Margin = new System.Windows.Forms.Padding(0);
			this.m_panelVScrollBar.Name = "m_panelVScrollBar";
			this.m_panelVScrollBar.Size = new System.Drawing.Size(17, 191);
			this.m_panelVScrollBar.TabIndex = 0;
			// 
			// m_scrollBarV
			// 
			this.m_scrollBarV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_scrollBarV.Location = new System.Drawing.Point(0, 0);
			this.m_scrollBarV.Name = "m_scrollBarV";
			this.m_scrollBarV.Size = new System.Drawing.Size(17, 191);
			this.m_scrollBarV.TabIndex = 4;
			this.m_scrollBarV.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_scrollBarV_Scroll);
			// 
			// m_panelHScrollBar
			// 
			this.m_panelHScrollBar.BackColor = System.Drawing.SystemColors.Window;
			this.m_panelHScrollBar.Controls.Add(this.m_scrollBarH);
			this.m_panelHScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelHScrollBar.Location = new System.Drawing.Point(0, 191);
			this.m_panelHScrollBar.Margin = new System.Windows.Forms.Padding(0);
			this.m_panelHScrollBar.Name = "m_panelHScrollBar";
			this.m_panelHScrollBar.Size = new System.Drawing.Size(445, 18);
			this.m_panelHScrollBar.TabIndex = 1;
			// 
			// m_scrollBarH
			// 
			this.m_scrollBarH.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_scrollBarH.Location = new System.Drawing.Point(0, 0);
			this.m_scrollBarH.Name = "m_scrollBarH";
			this.m_scrollBarH.Size = new System.Drawing.Size(428, 17);
			this.m_scrollBarH.TabIndex = 3;
			this.m_scrollBarH.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_scrollBarH_Scroll);
			// 
			// toolStrip1
			// 
			this.toolStrip1.ClickThrough = true;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_toolStripDropDownButtonAddPin,
			this.m_toolStripDropDownButtonRemovePin,
			this.toolStripSeparator1,
			this.m_toolStripDropDownButtonAdd,
			this.m_toolStripDropDownButtonInsertStep,
			this.m_toolStripButtonEdit,
			this.m_toolStripButtonRemove});
			this.toolStrip1.Location = new System.Drawing.Point(0, 209);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(445, 25);
			this.toolStrip1.TabIndex = 4;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// m_toolStripDropDownButtonAddPin
			// 
			this.m_toolStripDropDownButtonAddPin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripDropDownButtonAddPin.DropDown = this.m_toolStripDropDownAddPin;
			this.m_toolStripDropDownButtonAddPin.Enabled = false;
			this.m_toolStripDropDownButtonAddPin.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripDropDownButtonAddPin.Image")));
			this.m_toolStripDropDownButtonAddPin.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripDropDownButtonAddPin.Name = "m_toolStripDropDownButtonAddPin";
			this.m_toolStripDropDownButtonAddPin.Size = new System.Drawing.Size(62, 22);
			this.m_toolStripDropDownButtonAddPin.Text = "Add Pin";
			this.m_toolStripDropDownButtonAddPin.DropDownOpening += new System.EventHandler(this.m_toolStripDropDownButtonAddPin_DropDownOpening);
			// 
			// m_toolStripDropDownAddPin
			// 
			this.m_toolStripDropDownAddPin.Name = "m_toolStripAddStep";
			this.m_toolStripDropDownAddPin.OwnerItem = this.m_toolStripDropDownButtonAddPin;
			this.m_toolStripDropDownAddPin.Size = new System.Drawing.Size(61, 4);
			this.m_toolStripDropDownAddPin.Text = "toolStrip2";
			this.m_toolStripDropDownAddPin.Opening += new System.ComponentModel.CancelEventHandler(this.m_toolStripDropDownMenuAddPin_Opening);
			// 
			// m_toolStripDropDownButtonRemovePin
			// 
			this.m_toolStripDropDownButtonRemovePin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripDropDownButtonRemovePin.DropDown = this.m_toolStripDropDownRemovePin;
			this.m_toolStripDropDownButtonRemovePin.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripDropDownButtonRemovePin.Image")));
			this.m_toolStripDropDownButtonRemovePin.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripDropDownButtonRemovePin.Name = "m_toolStripDropDownButtonRemovePin";
			this.m_toolStripDropDownButtonRemovePin.Size = new System.Drawing.Size(83, 22);
			this.m_toolStripDropDownButtonRemovePin.Text = "Remove Pin";
			// 
			// m_toolStripDropDownRemovePin
			// 
			this.m_toolStripDropDownRemovePin.Name = "m_toolStripAddStep";
			this.m_toolStripDropDownRemovePin.OwnerItem = this.m_toolStripDropDownButtonRemovePin;
			this.m_toolStripDropDownRemovePin.Size = new System.Drawing.Size(61, 4);
			this.m_toolStripDropDownRemovePin.Text = "toolStrip2";
			this.m_toolStripDropDownRemovePin.Opening += new System.ComponentModel.CancelEventHandler(this.m_toolStripDropDownRemovePin_Opening);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// m_toolStripDropDownButtonAdd
			// 
			this.m_toolStripDropDownButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripDropDownButtonAdd.DropDown = this.m_toolStripDropDownAddStep;
			this.m_toolStripDropDownButtonAdd.Enabled = false;
			this.m_toolStripDropDownButtonAdd.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripDropDownButtonAdd.Image")));
			this.m_toolStripDropDownButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripDropDownButtonAdd.Name = "m_toolStripDropDownButtonAdd";
			this.m_toolStripDropDownButtonAdd.Size = new System.Drawing.Size(68, 22);
			this.m_toolStripDropDownButtonAdd.Text = "Add Step";
			this.m_toolStripDropDownButtonAdd.DropDownOpening += new System.EventHandler(this.m_toolStripDropDownButtonAdd_DropDownOpening);
			// 
			// m_toolStripDropDownAddStep
			// 
			this.m_toolStripDropDownAddStep.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.m_toolStripMenuItemSequence,
			this.m_toolStripMenuItemFunctionCall,
			this.m_toolStripMenuItemTMSReset,
			this.m_toolStripMenuItemSleep,
			this.m_toolStripMenuItemSet,
			this.m_toolStripMenuItemSubchain,
			this.m_toolStripMenuItemValidate});
			this.m_toolStripDropDownAddStep.Name = "m_toolStripAddStep";
			this.m_toolStripDropDownAddStep.OwnerItem = this.beforeSelectedStepToolStripMenuItem;
			this.m_toolStripDropDownAddStep.Size = new System.Drawing.Size(158, 158);
			this.m_toolStripDropDownAddStep.Text = "toolStrip2";
			this.m_toolStripDropDownAddStep.Opening += new System.ComponentModel.CancelEventHandler(this.m_toolStripDropDownAddStep_Opening);
			// 
			// m_toolStripMenuItemSequence
			// 
			this.m_toolStripMenuItemSequence.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripMenuItemSequence.Name = "m_toolStripMenuItemSequence";
			this.m_toolStripMenuItemSequence.Size = new System.Drawing.Size(157, 22);
			this.m_toolStripMenuItemSequence.Text = "Sequence";
			this.m_toolStripMenuItemSequence.Click += new System.EventHandler(this.m_toolStripMenuItemSequence_Click);
			// 
			// m_toolStripMenuItemFunctionCall
			// 
			this.m_toolStripMenuItemFunctionCall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripMenuItemFunctionCall.Name = "m_toolStripMenuItemFunctionCall";
			this.m_toolStripMenuItemFunctionCall.Size = new System.Drawing.Size(157, 22);
			this.m_toolStripMenuItemFunctionCall.Text = "Function Call";
			this.m_toolStripMenuItemFunctionCall.Click += new System.EventHandler(this.m_toolStripMenuItemFunctionCall_Click);
			// 
			// m_toolStripMenuItemTMSReset
			// 
			this.m_toolStripMenuItemTMSReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripMenuItemTMSReset.Name = "m_toolStripMenuItemTMSReset";
			this.m_toolStripMenuItemTMSReset.Size = new System.Drawing.Size(157, 22);
			this.m_toolStripMenuItemTMSReset.Text = "TMS Reset";
			this.m_toolStripMenuItemTMSReset.Click += new System.EventHandler(this.m_toolStripMenuItemTMSReset_Click);
			// 
			// m_toolStripMenuItemSleep
			// 
			this.m_toolStripMenuItemSleep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripMenuItemSleep.Name = "m_toolStripMenuItemSleep";
			this.m_toolStripMenuItemSleep.Size = new System.Drawing.Size(157, 22);
			this.m_toolStripMenuItemSleep.Text = "Sleep";
			this.m_toolStripMenuItemSleep.Click += new System.EventHandler(this.m_toolStripMenuItemSleep_Click);
			// 
			// m_toolStripMenuItemSet
			// 
			this.m_toolStripMenuItemSet.Name = "m_toolStripMenuItemSet";
			this.m_toolStripMenuItemSet.Size = new System.Drawing.Size(157, 22);
			this.m_toolStripMenuItemSet.Text = "Set Waveform";
			this.m_toolStripMenuItemSet.Click += new System.EventHandler(this.m_toolStripMenuItemSet_Click);
			// 
			// m_toolStripMenuItemSubchain
			// 
			this.m_toolStripMenuItemSubchain.Name = "m_toolStripMenuItemSubchain";
			this.m_toolStripMenuItemSubchain.Size = new System.Drawing.Size(157, 22);
			this.m_toolStripMenuItemSubchain.Text = "Select Subchain";
			this.m_toolStripMenuItemSubchain.Click += new System.EventHandler(this.m_toolStripMenuItemSubchain_Click);
			// 
			// m_toolStripMenuItemValidate
			// 
			this.m_toolStripMenuItemValidate.Name = "m_toolStripMenuItemValidate";
			this.m_toolStripMenuItemValidate.Size = new System.Drawing.Size(157, 22);
			this.m_toolStripMenuItemValidate.Text = "Validate";
			this.m_toolStripMenuItemValidate.Click += new System.EventHandler(this.m_toolStripMenuItemValidate_Click);
			// 
			// m_toolStripDropDownButtonInsertStep
			// 
			this.m_toolStripDropDownButtonInsertStep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripDropDownButtonInsertStep.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.afterSelectedStepToolStripMenuItem,
			this.beforeSelectedStepToolStripMenuItem});
			this.m_toolStripDropDownButtonInsertStep.Enabled = false;
			this.m_toolStripDropDownButtonInsertStep.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripDropDownButtonInsertStep.Image")));
			this.m_toolStripDropDownButtonInsertStep.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripDropDownButtonInsertStep.Name = "m_toolStripDropDownButtonInsertStep";
			this.m_toolStripDropDownButtonInsertStep.Size = new System.Drawing.Size(75, 22);
			this.m_toolStripDropDownButtonInsertStep.Text = "Insert Step";
			// 
			// afterSelectedStepToolStripMenuItem
			// 
			this.afterSelectedStepToolStripMenuItem.DropDown = this.m_toolStripDropDownAddStep;
			this.afterSelectedStepToolStripMenuItem.Name = "afterSelectedStepToolStripMenuItem";
			this.afterSelectedStepToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.afterSelectedStepToolStripMenuItem.Text = "After Selected Step";
			this.afterSelectedStepToolStripMenuItem.DropDownOpening += new System.EventHandler(this.afterSelectedStepToolStripMenuItem_DropDownOpening);
			// 
			// beforeSelectedStepToolStripMenuItem
			// 
			this.beforeSelectedStepToolStripMenuItem.DropDown = this.m_toolStripDropDownAddStep;
			this.beforeSelectedStepToolStripMenuItem.Name = "beforeSelectedStepToolStripMenuItem";
			this.beforeSelectedStepToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
			this.beforeSelectedStepToolStripMenuItem.Text = "Before Selected Step";
			this.beforeSelectedStepToolStripMenuItem.DropDownOpening += new System.EventHandler(this.beforeSelectedStepToolStripMenuItem_DropDownOpening);
			// 
			// m_toolStripButtonEdit
			// 
			this.m_toolStripButtonEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripButtonEdit.Enabled = false;
			this.m_toolStripButtonEdit.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripButtonEdit.Image")));
			this.m_toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripButtonEdit.Name = "m_toolStripButtonEdit";
			this.m_toolStripButtonEdit.Size = new System.Drawing.Size(57, 22);
			this.m_toolStripButtonEdit.Text = "Edit Step";
			this.m_toolStripButtonEdit.Click += new System.EventHandler(this.m_toolStripButtonEdit_Click);
			// 
			// m_toolStripButtonRemove
			// 
			this.m_toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_toolStripButtonRemove.Enabled = false;
			this.m_toolStripButtonRemove.Image = ((System.Drawing.Image)(resources.GetObject("m_toolStripButtonRemove.Image")));
			this.m_toolStripButtonRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.m_toolStripButtonRemove.Name = "m_toolStripButtonRemove";
			this.m_toolStripButtonRemove.Size = new System.Drawing.Size(80, 22);
			this.m_toolStripButtonRemove.Text = "Remove Step";
			this.m_toolStripButtonRemove.Click += new System.EventHandler(this.m_toolStripButtonRemove_Click);
			// 
			// m_splitContainerMain
			// 
			this.m_splitContainerMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_splitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.m_splitContainerMain.Location = new System.Drawing.Point(0, 0);
			this.m_splitContainerMain.Name = "m_splitContainerMain";
			// 
			// m_splitContainerMain.Panel1
			// 
			this.m_splitContainerMain.Panel1.Controls.Add(this.developerPanel1);
			this.m_splitContainerMain.Panel1.Controls.Add(this.m_panelStartSequence);
			this.m_splitContainerMain.Panel1MinSize = 250;
			// 
			// m_splitContainerMain.Panel2
			// 
			this.m_splitContainerMain.Panel2.Controls.Add(m_panelDisplay);
			this.m_splitContainerMain.Panel2MinSize = 250;
			this.m_splitContainerMain.Size = new System.Drawing.Size(708, 238);
			this.m_splitContainerMain.SplitterDistance = 255;
			this.m_splitContainerMain.TabIndex = 2;
			// 
			// developerPanel1
			// 
			// 
			// developerPanel1.ContentPanel
			// 
			this.developerPanel1.ContentPanel.Controls.Add(this.m_buttonEditSequence);
			this.developerPanel1.ContentPanel.Controls.Add(this.m_buttonAddSequence);
			this.developerPanel1.ContentPanel.Controls.Add(this.m_buttonRemoveSequence);
			this.developerPanel1.ContentPanel.Controls.Add(this.m_listViewSequences);
			this.developerPanel1.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.developerPanel1.ContentPanel.Location = new System.Drawing.Point(0, 25);
			this.developerPanel1.ContentPanel.Name = "ContentPanel";
			this.developerPanel1.ContentPanel.Size = new System.Drawing.Size(251, 184);
			this.developerPanel1.ContentPanel.TabIndex = 1;
			this.developerPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.developerPanel1.HeaderText = "Sequences";
			this.developerPanel1.Location = new System.Drawing.Point(0, 0);
			this.developerPanel1.Name = "developerPanel1";
			this.developerPanel1.Size = new System.Drawing.Size(251, 209);
			this.developerPanel1.TabIndex = 0;
			// 
			// m_buttonEditSequence
			// 
			this.m_buttonEditSequence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonEditSequence.Location = new System.Drawing.Point(95, 155);
			this.m_buttonEditSequence.Name = "m_buttonEditSequence";
			this.m_buttonEditSequence.Size = new System.Drawing.Size(71, 23);
			this.m_buttonEditSequence.TabIndex = 3;
			this.m_buttonEditSequence.Text = "Edit...";
			this.m_buttonEditSequence.UseVisualStyleBackColor = true;
			this.m_buttonEditSequence.Click += new System.EventHandler(this.m_buttonEditSequence_Click);
			// 
			// m_buttonAddSequence
			// 
			this.m_buttonAddSequence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonAddSequence.Location = new System.Drawing.Point(18, 155);
			this.m_buttonAddSequence.Name = "m_buttonAddSequence";
			this.m_buttonAddSequence.Size = new System.Drawing.Size(71, 23);
			this.m_buttonAddSequence.TabIndex = 1;
			this.m_buttonAddSequence.Text = "Add...";
			this.m_buttonAddSequence.UseVisualStyleBackColor = true;
			this.m_buttonAddSequence.Click += new System.EventHandler(this.m_buttonAddSequence_Click);
			// 
			// m_buttonRemoveSequence
			// 
			this.m_buttonRemoveSequence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_buttonRemoveSequence.Enabled = false;
			this.m_buttonRemoveSequence.Location = new System.Drawing.Point(172, 155);
			this.m_buttonRemoveSequence.Name = "m_buttonRemoveSequence";
			this.m_buttonRemoveSequence.Size = new System.Drawing.Size(76, 23);
			this.m_buttonRemoveSequence.TabIndex = 2;
			this.m_buttonRemoveSequence.Text = "Remove";
			this.m_buttonRemoveSequence.UseVisualStyleBackColor = true;
			this.m_buttonRemoveSequence.Click += new System.EventHandler(this.m_buttonRemoveSequence_Click);
			// 
			// m_listViewSequences
			// 
			this.m_listViewSequences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_listViewSequences.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.m_columnName,
			this.m_columnSubchain});
			this.m_listViewSequences.ColumnSortingEnabled = true;
			this.m_listViewSequences.CursorState = MELMELIAListView.ListViewCursorState.Default;
			this.m_listViewSequences.FullRowSelect = true;
			this.m_listViewSequences.GridLines = true;
			this.m_listViewSequences.HideSelection = false;
			this.m_listViewSequences.Location = new System.Drawing.Point(0, 0);
			this.m_listViewSequences.MultiSelect = false;
			this.m_listViewSequences.Name = "m_listViewSequences";
			this.m_listViewSequences.Size = new System.Drawing.Size(251, 149);
			this.m_listViewSequences.TabIndex = 0;
			this.m_listViewSequences.UseCompatibleStateImageBehavior = false;
			this.m_listViewSequences.View = System.Windows.Forms.View.Details;
			this.m_listViewSequences.SelectedIndexChanged += new System.EventHandler(this.m_listViewSequences_SelectedIndexChanged);
			// 
			// m_columnName
			// 
			this.m_columnName.Text = "Name";
			this.m_columnName.Width = 100;
			// 
			// m_columnSubchain
			// 
			this.m_columnSubchain.Text = "Subchain";
			this.m_columnSubchain.Width = 135;
			// 
			// m_panelStartSequence
			// 
			this.m_panelStartSequence.Controls.Add(this.m_labelStartSequence);
			this.m_panelStartSequence.Controls.Add(this.m_comboBoxStartSequence);
			this.m_panelStartSequence.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_panelStartSequence.Location = new System.Drawing.Point(0, 209);
			this.m_panelStartSequence.Name = "m_panelStartSequence";
			this.m_panelStartSequence.Size = new System.Drawing.Size(251, 25);
			this.m_panelStartSequence.TabIndex = 4;
			// 
			// m_labelStartSequence
			// 
			this.m_labelStartSequence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_labelStartSequence.AutoSize = true;
			this.m_labelStartSequence.Location = new System.Drawing.Point(3, 3);
			this.m_labelStartSequence.Name = "m_labelStartSequence";
			this.m_labelStartSequence.Size = new System.Drawing.Size(114, 13);
			this.m_labelStartSequence.TabIndex = 3;
			this.m_labelStartSequence.Text = "Test Reset Sequence:";
			// 
			// m_comboBoxStartSequence
			// 
			this.m_comboBoxStartSequence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.m_comboBoxStartSequence.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.m_comboBoxStartSequence.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.m_comboBoxStartSequence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_comboBoxStartSequence.FormattingEnabled = true;
			this.m_comboBoxStartSequence.Location = new System.Drawing.Point(120, 0);
			this.m_comboBoxStartSequence.Name = "m_comboBoxStartSequence";
			this.m_comboBoxStartSequence.Size = new System.Drawing.Size(128, 21);
			this.m_comboBoxStartSequence.TabIndex = 3;
			this.m_comboBoxStartSequence.SelectedIndexChanged += new System.EventHandler(this.m_comboBoxStartSequence_SelectedIndexChanged);
			// 
			// m_contextMenuStrip
			// 
			this.m_contextMenuStrip.Name = "m_contextMenuStrip";
			this.m_contextMenuStrip.Size = new System.Drawing.Size(153, 26);
			this.m_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuStrip_Opening);
			// 
			// TestResetSequenceCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ContextMenuStrip = this.m_contextMenuStrip;
			this.Controls.Add(this.m_splitContainerMain);
			this.Name = "TestResetSequenceCtrl";
			this.Size = new System.Drawing.Size(708, 238);
			m_panelDisplay.ResumeLayout(false);
			m_panelDisplay.PerformLayout();
			this.m_toolStripSelectedCell.ResumeLayout(false);
			this.m_toolStripSelectedCell.PerformLayout();
			this.m_panelVScrollBar.ResumeLayout(false);
			this.m_panelHScrollBar.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.m_toolStripDropDownAddStep.ResumeLayout(false);
			this.m_splitContainerMain.Panel1.ResumeLayout(false);
			this.m_splitContainerMain.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainerMain)).EndInit();
			this.m_splitContainerMain.ResumeLayout(false);
			this.developerPanel1.ContentPanel.ResumeLayout(false);
			this.developerPanel1.ResumeLayout(false);
			this.m_panelStartSequence.ResumeLayout(false);
			this.m_panelStartSequence.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
