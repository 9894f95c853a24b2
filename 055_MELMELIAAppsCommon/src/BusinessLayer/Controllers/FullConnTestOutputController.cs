/*
 * Loads a connection-test results file holding up to four tables, one per test mode, and drives a
 * grid view of the chosen table. In each table, row 0 holds net names, row 1 pin names, test n
 * sits at row n+3, and column 0 holds labels. Each mode keeps its own view settings (frozen and
 * hidden columns, filters, row heights): FillGrid swaps them in and ApplyDataViewSettings replays
 * them onto the view. Freeze and hide toggles are mirrored between this controller and an optional
 * edit dialog. Filters hide nets or tests by checking the driving and reading values in each cell.
 * ReadDataFile must load the tables before InitialSetup, which must run before anything that
 * touches the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;
using MELMELIA.AppsCommon.CircuitView;
using MELMELIA.AppsCommon.PresentationLayer.Dialogs;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using NetlistElementDisplay = MELMELIA.Controls.Controllers.NetlistElementDisplay;
using MELMELIA.Controls.NetlistElement;
using MELMELIA.Errors;
using MELMELIA.IO;
using NetlistElementDropDownItem = MELMELIA.Controls.NetlistElement.NetlistElementDropDownItem;


namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	[Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.RuntimeControlsApp)]
	public class FullConnTestOutputController : IFullConnTestOutputController
	{
		/// <summary>
		/// Source of the net context menu built in GetExplorerEtcLinks.
		/// </summary>
		private readonly ICircuitViewManager m_circuitView;
		/// <summary>
		/// Creates the edit dialog and hands it the live net-to-column map; EditView keeps only the
		/// dialog, not the Owned wrapper.
		/// </summary>
		private readonly Func<Dictionary<string, int>, Owned<FullConnTestOutputEditDialog>> m_editDialogFactory;

		/// <summary>
		/// One table per mode, indexed 0 DC, 1 AC, and 2 and 3 for the two logic phases. A slot is
		/// null when the file has no data for that mode. ReadDataFile replaces the whole array.
		/// </summary>
		private CTFullOutputTable[] m_tables = new CTFullOutputTable[4];
		/// <summary>
		/// Maps each row-0 net name to its column, rebuilt by FillGrid from column 1 on; when a
		/// name repeats, the last column wins. The same instance is shared with the edit dialog, so
		/// it is cleared and refilled but never replaced.
		/// </summary>
		private readonly Dictionary<string, int> m_netColumnIndices = new Dictionary<string, int>();
		/// <summary>
		/// Row-1 pin names in column order, used by the search box and the pin row height.
		/// </summary>
		private readonly List<string> m_pinNames = new List<string>();

		private FullConnTestOutputView m_view;
		/// <summary>
		/// The open edit dialog, or null; set in EditView and reset by its Disposed handler.
		/// </summary>
		private FullConnTestOutputEditDialog m_edit;

		/// <summary>
		/// Saved settings for each of the four modes. FillGrid stores the outgoing mode's
		/// DataViewSettings here and loads the incoming mode's.
		/// </summary>
		private readonly List<FullConnTestOutputDataViewSettings> m_dataViewSettings
			= new List<FullConnTestOutputDataViewSettings>
			{
				new FullConnTestOutputDataViewSettings(),
				new FullConnTestOutputDataViewSettings(),
				new FullConnTestOutputDataViewSettings(),
				new FullConnTestOutputDataViewSettings()
			};

		/// <summary>
		/// Folder handed to the export dialog; may be null.
		/// </summary>
		private string m_exportFolder;

		public CTFullOutputTable Table { get; private set; }
		public int CurrentCTMode { get; private set; }
		public Font Font { get; } = new Font(FontFamily.GenericMonospace, 9);
		/// <summary>
		/// Settings of the mode on screen. After FillGrid this is the same object as that mode's
		/// entry in m_dataViewSettings.
		/// </summary>
		public FullConnTestOutputDataViewSettings DataViewSettings { get; private set; } = new FullConnTestOutputDataViewSettings();
		public INetlistElementController SearchComboBoxController { get; }
		public List<CTMode> Modes { get; } = new List<CTMode>();
		/// <summary>
		/// FilterTestsWithoutErrors flattens all of these lists into one set of test numbers.
		/// </summary>
		public Dictionary<int, List<int>> Errors => Table.ErrorTests;
		public bool CanChangeDataSet => m_edit == null;

		public FullConnTestOutputController(ICircuitViewManager circuitView,
			Func<Dictionary<string, int>, Owned<FullConnTestOutputEditDialog>> editDialogFactory)
		{
			m_circuitView = circuitView;
			m_editDialogFactory = editDialogFactory;
			// The search box controller reads this controller's net and pin lists directly.
			SearchComboBoxController = new FullConnTestOutputSearchComboBoxController(this);
		}



		/// <summary>
		/// Fills the mode combo with the modes that have tables, then checks the starting mode's
		/// table. If that table has nothing to show, it returns false after a popup, and the view
		/// is not set up.
		/// </summary>
		public bool InitialSetup(FullConnTestOutputView view, int startingMode, string exportFolder = null)
		{
			m_view = view;
			m_exportFolder = exportFolder;

			m_view.FillComboBox(ModesPresent());
			if (SetCurrentTable(startingMode) == false)
				return false;

			m_view.SetUp();
			return true;
		}	

		public void Export()
		{
			using (FullConnTestOutputExportDialog exportDialog = new FullConnTestOutputExportDialog(m_view.Grid, m_exportFolder))
			{
				// no dialog pops-up if user doesn't have replace/remove items selected in the view manually
				bool filtersPresent = DataViewSettings.FilteredColumns.Any()
									  || DataViewSettings.HiddenPins.Any();
				// With no filtered or hidden columns, the export runs straight away; otherwise the
				// dialog is shown to the user first.
				if (filtersPresent)
					exportDialog.ShowDialog(m_view);
				else
					exportDialog.Export();
			}
		}

		public void EditView()
		{
			// Only one edit dialog exists at a time.
			if (m_edit != null)
			{
				// edit view already on screen - bring it to front
				m_edit.BringToFront();
				return;
			}

			// open new edit view
			m_edit = m_editDialogFactory(m_netColumnIndices).Value;
			// Clearing the field lets EditView open a fresh dialog next time and makes
			// CanChangeDataSet true again.
			m_edit.Disposed += (_, _) =>
							   {
								   // mark as not on screen
								   m_edit = null;
							   };
			m_edit.Show(m_view);
		}

		/// <summary>
		/// netsString holds tab-separated net names. Each is toggled, so a net that is already
		/// frozen would be unfrozen. The net-row cells of all matching columns are then selected
		/// and shown, passed as (column, row) pairs.
		/// </summary>
		public void SetInitialFrozenNets(string netsString)
		{
			if (netsString == null)
				return;
			string[] netsNames = netsString.Split('\t');

			foreach (string name in netsNames)
				NetToggleFrozen(name, false);

			List<int> indices = GetColumnIndices(netsString);
			IEnumerable<(int, int)> cellsToSelect = indices.Select(x => (x, 0));
			m_view.SelectAndShowCells(cellsToSelect.ToList());
		}

		/// <summary>
		/// netName may list several tab-separated names, and a net may span several columns. If
		/// every column is frozen, all are unfrozen; otherwise only the unfrozen ones are frozen,
		/// so a partly frozen net ends up fully frozen. A name with no columns takes the unfreeze
		/// branch, because All is true on an empty set, and nothing changes.
		/// </summary>
		public void NetToggleFrozen(string netName, bool calledFromEditDialog = false)
		{
			List<int> colsFromStr = GetColumnIndices(netName);
			// Lazy: rebuilt on each enumeration from the net and pin names in rows 0 and 1.
			IEnumerable<FullConnTestOutputColumn> freezableCells =
				colsFromStr.Select(c => new FullConnTestOutputColumn(Table[0, c], Table[1, c], c));

			bool allFrozen = freezableCells.All(p => DataViewSettings.FrozenPins.Contains(p));
			if (allFrozen)
			{
				// unfreeze all
				foreach (FullConnTestOutputColumn c in freezableCells)
				{
					DataViewSettings.FrozenPins.Remove(c);
					m_view.NetToggleFrozen(c);					
				}
			}
			else
			{
				// freeze all
				foreach (FullConnTestOutputColumn c in freezableCells)
				{
					if (!DataViewSettings.FrozenPins.Contains(c))
					{
						DataViewSettings.FrozenPins.Add(c);
						m_view.NetToggleFrozen(c);
					}
				}
			}
			// The dialog is told only when the change came from elsewhere, so a toggle that starts
			// in the dialog is not echoed back to it.
			if (!calledFromEditDialog &&
				m_edit != null)
				m_edit.NetToggleFrozen(netName);
		}

		/// <summary>
		/// Unlike freezing, each column of the net is toggled on its own in HiddenPins. Columns
		/// already in FilteredColumns are not passed to the view.
		/// </summary>
		public void NetToggleHidden(string netName, bool calledFromEditDialog = false)
		{
			List<FullConnTestOutputColumn> cols = new List<FullConnTestOutputColumn>();
			for(int i = 0; i < Table.NumCols; i++)
			{
				if (Table[0, i] == netName)
					cols.Add(new FullConnTestOutputColumn(Table[0, i], Table[1, i], i));
			}

			foreach(FullConnTestOutputColumn c in cols)
			{
				if (DataViewSettings.HiddenPins.Remove(c) == false)
					DataViewSettings.HiddenPins.Add(c);
			}

			IEnumerable<FullConnTestOutputColumn> cellsToHide = cols.Where(p => DataViewSettings.FilteredColumns.Contains(p) == false);
			m_view.NetToggleHidden(cellsToHide);
			if (!calledFromEditDialog &&
				m_edit != null)
				m_edit.NetToggleHidden(netName);
		}

		/// <summary>
		/// Lists a display name for each mode that has a table, in mode order. On every call it
		/// also appends the matching CTMode values to Modes.
		/// </summary>
		public List<string> ModesPresent()
		{
			List<string> modesPresent = new List<string>();
			for (int i = 0; i < 4; i++)
			{
				if (m_tables[i] != null)
				{
					switch (i)
					{
						case 0:
							modesPresent.Add("DC test data");
							Modes.Add(CTMode.kCTDCMode);
							break;
						case 1:
							modesPresent.Add("AC test data");
							Modes.Add(CTMode.kCTACMode);
							break;
						case 2:
							modesPresent.Add("Logic test data (phase 1)");
							Modes.Add(CTMode.kCTLogicMode_Phase0);
							break;
						case 3:
							modesPresent.Add("Logic test data (phase 2)");
							Modes.Add(CTMode.kCTLogicMode_Phase1);
							break;
					}
				}
			}
			return modesPresent;
		}

		/// <summary>
		/// Maps a combo label back to its mode index; an unknown label falls back to 0 (DC).
		/// </summary>
		public bool FillGrid(string modeText)
		{
			int mode = 0;
			switch (modeText)
			{
				case "DC test data":
					mode = 0;
					break;
				case "AC test data":
					mode = 1;
					break;
				case "Logic test data (phase 1)":
					mode = 2;
					break;
				case "Logic test data (phase 2)":
					mode = 3;
					break;
			}
			return FillGrid(mode);
		}

		/// <summary>
		/// Order matters here. The outgoing settings are saved under CurrentCTMode before it
		/// changes. The maps are rebuilt before ApplyDataViewSettings looks up nets. CurrentCTMode
		/// is updated last.
		/// </summary>
		private bool FillGrid(int currentMode)
		{
			if (SetCurrentTable(currentMode) == false)
				return false;

			m_dataViewSettings[CurrentCTMode] = DataViewSettings;
			DataViewSettings = m_dataViewSettings[currentMode];

			m_netColumnIndices.Clear();
			m_pinNames.Clear();
			// Column 0 is the label column, so nets start at 1.
			for (int i = 1; i < Table.NumCols; i++)
			{
				m_netColumnIndices[Table[0, i]] = i;
				m_pinNames.Add(Table[1, i]);
			}

			m_view.SetUpGrid(Table, Table.NumRows - 4);
			// DataViewSettings is passed as its own source; ApplyDataViewSettings copies the names
			// it needs before clearing them.
			ApplyDataViewSettings(DataViewSettings);
			CurrentCTMode = currentMode;

			// Refreshes the search list from the rebuilt maps.
			SearchComboBoxController.Invalidate();
			return true;
		}

		/// <summary>
		/// Ensures that the table for currentMode has data to display
		/// </summary>
		public bool SetCurrentTable(int currentMode)
		{
			// Table is switched even when the check below fails; the restore puts the previous
			// table back only when the mode differs.
			Table = m_tables[currentMode];

			string popupText;
			// A 1x1 table carries a message as its only cell, and that message is shown as is.
			// Fewer than 4 rows means there is no test data.
			if (Table.NumCols == 1 && Table.NumRows == 1)
				popupText = Table[0, 0];
			else if (Table.NumRows < 4)
				popupText = "No readable data in connection test run";
			else
				return true;

			// FillGrid on the old mode calls this method again, which sets Table and the view back
			// to that mode.
			if (currentMode != CurrentCTMode)
				FillGrid(CurrentCTMode); // reset view back to how it was before

			m_view.ShowPopup(popupText, "Unable to display Connection Test full output");
			return false;
		}

		/// <summary>
		/// Gives the height of the net (0) and pin (1) header rows: the measured width of the
		/// longest name plus 10. Other rows return 0. Aggregate without a seed needs at least one
		/// name, and on equal lengths the later name is kept.
		/// </summary>
		public int GetMaxRowHeight(int row)
		{
			if (row == 0)
			{
				string longestString = m_netColumnIndices.Keys.Aggregate((max, current) => max.Length > current.Length ? max : current);
				int netWidth = GetDisplayWidth(longestString);
				return netWidth + 10;
			}
			if(row == 1)
			{
				string longestString = m_pinNames.Aggregate((max, current) => max.Length > current.Length ? max : current);
				int pinWidth = GetDisplayWidth(longestString);
				return pinWidth + 10;
			}
			return 0;
		}

		public int GetFirstColumnMaxWidth()
		{
			int maxWidth = 0;
			// Column 0 must fit both labels and the last row's label.
			List<string> strs = new List<string> { "Net", "Pin", Table[Table.NumRows - 1, 0] }; // Net, Pin, last cell (typically diagnostics)
			foreach (string item in strs)
			{
				int currentWidth = GetDisplayWidth(item);
				if (maxWidth < currentWidth + 10)
					maxWidth = currentWidth + 10;
			}
			return maxWidth;
		}

		/// <summary>
		/// Measures the drawn width of item in Font, using graphics from a throwaway 1x1 bitmap. An
		/// empty string returns 0 without measuring.
		/// </summary>
		private int GetDisplayWidth(string item)
		{
			if (item == "")
				return 0;

			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics gfx = Graphics.FromImage(bmp))
			{
				StringFormat fmt = new StringFormat(StringFormat.GenericDefault);
				CharacterRange[] characterRanges = { new CharacterRange(0, item.Length) };
				fmt.SetMeasurableCharacterRanges(characterRanges);
				fmt.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

				// The right edge of the single measured range, truncated to int, is the width; the
				// 1000x1000 box is the layout area.
				Region[] stringRegion = gfx.MeasureCharacterRanges(item, Font, new RectangleF(0, 0, 1000, 1000), fmt);

				using (Region region = stringRegion[0])
				{
					RectangleF bounds = region.GetBounds(gfx);
					return (int)bounds.Right;
				}
			}
		}

		/// <summary>
		/// m_tables is replaced only if the read returns. On IOException the old tables stay and
		/// the user sees a message box.
		/// </summary>
		public bool ReadDataFile(string path)
		{
			try
			{
				IoHelpers.WrapIoExceptions(() => m_tables = FullDataOutputWriter.ReadFullConnTestDataFile(path));
			}
			catch(IOException)
			{
				MessageBox.Show("Unable to open the file", "Error");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Records the choice in the current settings. Hiding keeps a test row only if its test
		/// number (row minus 3) appears in any error list. Showing restores all tests and then
		/// replays the valid test filters, which ShowAllTests would otherwise undo.
		/// </summary>
		public void FilterTestsWithoutErrors(bool hide)
		{
			DataViewSettings.HideTestsWithoutErrors = hide;
			if(hide)
			{
				IEnumerable<int> errorTests = Errors.Values.SelectMany(v => v).Distinct();

				for (int i = 3; i < Table.NumRows; i++)
				{
					if (errorTests.Contains(i - 3) == false)
						m_view.HideTest(i);
				}
			}
			else
			{
				m_view.ShowAllTests();
				foreach (FullConnTestOutputTestFilter testFilter in DataViewSettings.Filters.OfType<FullConnTestOutputTestFilter>().Where(f => f.IsValid))
					ApplyFilter(testFilter);
			}
		}

		/// <summary>
		/// A net filter decides for each net column from the cells of its selected tests. A test
		/// filter decides for each test row from one net's column. Either way, rows or columns
		/// whose match result differs from Visible are hidden.
		/// </summary>
		public void ApplyFilter(FullConnTestOutputFilter filter)
		{
			if (filter.Enabled == false)
				return;

			if (filter is FullConnTestOutputNetFilter net)
			{
				bool visible = net.Visible;
				FullConnTestOutputFilter.WRCriteria drivingCriteria = net.Driving;
				bool hideNetIfAllTestsMatchCriteria = net.RequiresAllTestsToMatchCriteria;
				List<int> tests = net.Tests;
				
				// In this branch a column meets the condition only when every selected test row
				// meets it.
				if (hideNetIfAllTestsMatchCriteria)
				{
					for (int col = 1; col < Table.NumCols; col++)
					{
						// With no selected tests this stays true, so every column counts as
						// meeting the condition.
						bool AllMeetCondition = true;
						foreach (int testRow in tests)
						{
							// Test n is table row n+3; a cell holds the driving and reading values
							// separated by a space.
							string[] cellWR = Table[testRow + 3, col].Split(' ');
							if (CheckFilterCriteria(drivingCriteria, cellWR) == false)
							{
								AllMeetCondition = false;
								break;
							}
						}
						FilterNetIfNecessary(visible, col, AllMeetCondition);
					}
				}
				else /*do not require all return cells to match criteria to hide the net.*/
				{
					for (int col = 1; col < Table.NumCols; col++)
					{
						// One matching test is enough; with no tests the net never meets the
						// condition.
						bool meetsCondition = false;
						foreach (int testRow in tests)
						{
							string[] cellWR = Table[testRow + 3, col].Split(' ');
							meetsCondition = CheckFilterCriteria(drivingCriteria, cellWR);
							if (meetsCondition)
								break;
						}
						FilterNetIfNecessary(visible, col, meetsCondition);
					}
					return;
				}
			}
			else if (filter is FullConnTestOutputTestFilter test)
			{
				bool visible = test.Visible;
				FullConnTestOutputFilter.WRCriteria drivingCriteria = test.Driving;
				string netName = test.NetName;

				// find column index with specified net name
				int colNum = 0;
				// If no column carries netName, colNum stays 0 and the label column is checked.
				for (int i = 0; i < Table.NumCols; i++)
					if (Table[0, i] == netName)
					{
						colNum = i;
						break;
					}
				
				for (int row = 3; row < Table.NumRows; row++)
				{
					string[] cellWR = Table[row, colNum].Split(' ');
					bool meetsCondition = CheckFilterCriteria(drivingCriteria, cellWR);
					FilterTestIfNecessary(visible, row, meetsCondition);
				}
			}
		}

		/// <summary>
		/// Hides the row when the match result differs from Visible: with Visible set only matching
		/// tests stay, otherwise matching tests are hidden.
		/// </summary>
		private void FilterTestIfNecessary(bool visible, int rowIndex, bool conditionMet)
		{
			if ((visible && conditionMet == false) || /*visible but not met condition, hide*/
				(visible == false && conditionMet)) /*not visible but met condition, hide*/
				m_view.HideTest(rowIndex);
		}

		/// <summary>
		/// Same rule for a net column. Frozen columns stay on screen but are still recorded in
		/// FilteredColumns, which Export and RemoveFilters read.
		/// </summary>
		private void FilterNetIfNecessary(bool visible, int netIndex, bool conditionMet)
		{
			if ((visible && conditionMet == false) || /*visible but not met condition, hide*/
				(visible == false && conditionMet)) /*not visible but met condition, hide*/
			{
				FullConnTestOutputColumn currentPinInfo = new FullConnTestOutputColumn(Table[0, netIndex], Table[1, netIndex], netIndex);
				if (DataViewSettings.FrozenPins.Contains(currentPinInfo) == false) // don't hide frozen net
					m_view.HideNet(currentPinInfo);
				DataViewSettings.FilteredColumns.Add(currentPinInfo);
			}
		}

		/// <summary>
		/// A cell's first token is the driving value and its second the reading value, each 1, 0 or
		/// -. Driving criteria check the first token and every other criterion checks the second,
		/// which must exist. Example: cell "1 -" meets Driving, Driving1 and NotReading, but not
		/// Driving0 or Reading.
		/// </summary>
		private bool CheckFilterCriteria(FullConnTestOutputFilter.WRCriteria driving, string[] cellWR)
		{
			switch (driving)
			{
				case FullConnTestOutputFilter.WRCriteria.Driving:
				case FullConnTestOutputFilter.WRCriteria.Driving1:
				case FullConnTestOutputFilter.WRCriteria.Driving0:
				case FullConnTestOutputFilter.WRCriteria.NotDriving:
					switch (cellWR[0])
					{
						case "1":
							if (driving == FullConnTestOutputFilter.WRCriteria.Driving || driving == FullConnTestOutputFilter.WRCriteria.Driving1)
								return true;
							break;
						case "0":
							if (driving == FullConnTestOutputFilter.WRCriteria.Driving || driving == FullConnTestOutputFilter.WRCriteria.Driving0)
								return true;
							break;
						case "-":
							if (driving == FullConnTestOutputFilter.WRCriteria.NotDriving)
								return true;
							break;
					}
					break;
				default:
					switch (cellWR[1])
					{
						case "1":
							if (driving == FullConnTestOutputFilter.WRCriteria.Reading || driving == FullConnTestOutputFilter.WRCriteria.Reading1)
								return true;
							break;
						case "0":
							if (driving == FullConnTestOutputFilter.WRCriteria.Reading || driving == FullConnTestOutputFilter.WRCriteria.Reading0)
								return true;
							break;
						case "-":
							if (driving == FullConnTestOutputFilter.WRCriteria.NotReading)
								return true;
							break;
					}
					break;
			}
			return false;
		}

		/// <summary>
		/// Parses comma-separated test numbers and inclusive ranges: "2,5-7,5" gives [2, 5, 6, 7].
		/// Empty entries are skipped and repeats dropped in first-seen order. A reversed range such
		/// as 7-5 adds nothing, and "-3" parses as -3. Any other token makes the whole result null.
		/// </summary>
		public static List<int> ParseTestNumbers(string tests)
		{

			List<int> nums = new List<int>();
			string[] splitTests = tests.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);/*commas give more specific tests*/
			foreach (string item in splitTests)
			{
				if (int.TryParse(item, out int num))
					nums.Add(num);
				else
				{
					string[] block = item.Split('-');
					if (block.Count() == 2 && int.TryParse(block[0], out int low) && int.TryParse(block[1], out int upp))
						for (int i = low; i <= upp; i++)
							nums.Add(i);
					else /*neither individual nor block*/
						return null;
				}
			}
			return nums.Distinct().ToList();
		}

		/// <summary>
		/// Valid tests run from 0 to NumRows-4, the same bound ApplyDataViewSettings uses; with
		/// NumRows 10 that is 0 to 6. An empty list is invalid.
		/// </summary>
		public bool CheckTestNumberValidity(List<int> testNumbers)
		{
			if (testNumbers.Count == 0)
				return false;

			foreach (int test in testNumbers)
			{
				if (test < 0 || test + 4 > Table.NumRows)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Takes the effect of filters off the view without dropping them from the settings. The
		/// view is reset, FilteredColumns is rebuilt by replaying every other filter, and hidden
		/// nets come last.
		/// </summary>
		public void RemoveFilters(List<FullConnTestOutputFilter> filtersToRemove)
		{
			if (filtersToRemove.Any() == false)
				return;

			IEnumerable<FullConnTestOutputFilter> remainFilters = DataViewSettings.Filters.Except(filtersToRemove);
			m_view.ShowAllNets();
			m_view.ShowAllTests();
			DataViewSettings.FilteredColumns.Clear(); // not just hidden as a frozen net can filter out a net

			foreach (FullConnTestOutputFilter filter in remainFilters)
				ApplyFilter(filter);

			// other filters may unhide hidden nets, so reapply those
			foreach (FullConnTestOutputColumn col in DataViewSettings.HiddenPins)
				m_view.HideNet(col);
		}

		/// <summary>
		/// After the effect is removed, the filters leave the saved list so later replays skip
		/// them.
		/// </summary>
		public void DeleteFilters(List<FullConnTestOutputFilter> filtersToDelete)
		{
			RemoveFilters(filtersToDelete);

			foreach (FullConnTestOutputFilter filter in filtersToDelete)
				DataViewSettings.Filters.Remove(filter);
		}

		/// <summary>
		/// Replays settings onto the view. FilteredColumns starts empty, frozen and hidden columns
		/// are regrouped by net and toggled back, then filters, the hide-tests-without-errors
		/// choice and stored row heights follow. Net names are copied to lists before each Clear
		/// because settings can be DataViewSettings itself, as in FillGrid.
		/// </summary>
		public void ApplyDataViewSettings(FullConnTestOutputDataViewSettings settings)
		{

			DataViewSettings.FilteredColumns.Clear();

			List<string> frozenNets = settings.FrozenPins.Select(p => p.Net).Distinct().ToList();
			DataViewSettings.FrozenPins.Clear();
			foreach (string net in frozenNets)
				NetToggleFrozen(net, false);

			List<string> hiddenNets = settings.HiddenPins.Select(p => p.Net).Distinct().ToList();
			DataViewSettings.HiddenPins.Clear();
			// After the Clear each toggle hides every column of the net, even if only some were
			// hidden before.
			foreach (string net in hiddenNets)
				NetToggleHidden(net, false);

			foreach (FullConnTestOutputFilter filter in settings.Filters)
			{
				// some filters can be valid for multiple connectiontest configurations,
				// so check that the filter's still valid with the current configuration before applying.
				filter.IsValid = true;
				// Net filters naming a test past NumRows-4, and test filters whose net is not a
				// column here, are marked invalid and skipped. IsValid is reset first, so a filter
				// invalid under another mode can apply again.
				if (filter is FullConnTestOutputNetFilter nf && 
					nf.Tests.Any(t => t > Table.NumRows - 4))
					filter.IsValid = false;
				else if (filter is FullConnTestOutputTestFilter tf && 
						 m_netColumnIndices.Keys.Contains(tf.NetName) == false)
					filter.IsValid = false;
				else
					ApplyFilter(filter);
			}

			FilterTestsWithoutErrors(DataViewSettings.HideTestsWithoutErrors);

			// A stored height of 0 means none was saved, so the grid keeps its own height.
			if (DataViewSettings.NetRowHeight != 0)
				m_view.Grid.Rows[0].Height = DataViewSettings.NetRowHeight;
			if (DataViewSettings.PinRowHeight != 0)
				m_view.Grid.Rows[1].Height = DataViewSettings.PinRowHeight;
		}

		/// <summary>
		/// Takes each selected cell's NetLinkStrings entry by column, removes repeats and joins
		/// them with +, then asks the circuit view for a context menu for those nets.
		/// </summary>
		public ContextMenuStrip GetExplorerEtcLinks(DataGridViewSelectedCellCollection cells)
		{
			List<string> allSelectedNets_CommaDelim = new List<string>();
			foreach (DataGridViewCell cell in cells)
				allSelectedNets_CommaDelim.Add(Table.NetLinkStrings[cell.ColumnIndex]);
			string allSelectedNets = string.Join("+", allSelectedNets_CommaDelim.Distinct());

			ContextMenuStrip contextMenu = m_circuitView.GetNetContextMenu(allSelectedNets, out Errors.Error error);
			return contextMenu;
		}

		/// <summary>
		/// Returns the columns, column 0 included, whose row-0 name is one of the tab-separated
		/// names; null input gives null.
		/// </summary>
		public List<int> GetColumnIndices(string netsString)
		{
			if (netsString == null)
				return null;

			List<string> netNames = netsString.Split('\t').ToList();

			List<int> indices = new List<int>();
			for (int c = 0; c < Table.NumCols; c++)
			{
				if (netNames.Contains(Table[0, c]))
					indices.Add(c);
			}
			return indices.Distinct().ToList();
		}

		public void SearchNetsAndPins(string name)
		{
			List<(int,int)> matchingCells = FindMatchingCells(name);
			m_view.SelectAndShowCells(matchingCells);
		}

		/// <summary>
		/// Search items end in " (net)" or " (pin)", as built by GetNets. The six-character suffix
		/// picks row 0 or 1 and is stripped before comparing. For "CLK (pin)" it returns (column,
		/// 1) for each column whose pin is CLK. Other text gives an empty list.
		/// </summary>
		public List<(int,int)> FindMatchingCells(string name)
		{
			List<(int, int)> cells = new List<(int, int)>();

			int row;
			if (name.EndsWith(" (net)"))
				row = 0;
			else if (name.EndsWith(" (pin)"))
				row = 1;
			else
				return cells;

			for (int i = 0; i < Table.NumCols; i++)
			{
				if (Table[row, i] == name.Substring(0, name.Length - 6)) //strips off ' (net)' or ' (pin)'
					cells.Add((i, row));
			}
			return cells;
		}

		/// <summary>
		/// Maps a table column index to the position where the grid currently shows that column;
		/// the two can differ.
		/// </summary>
		public int GetCurrentDisplayIndexFromOriginalIndex(int originalIndex)
		{
			return m_view.Grid.Columns[originalIndex].DisplayIndex;
		}

		/// <summary>
		/// Controlling the net/pin search combo box
		/// </summary>
		private class FullConnTestOutputSearchComboBoxController : NetlistElementController
		{
			private readonly FullConnTestOutputController m_cont;

			public FullConnTestOutputSearchComboBoxController(FullConnTestOutputController cont)
			{
				m_cont = cont;
				// Only nets are shown; GetNets lists pins as nets with a " (pin)" suffix.
				base.Display = NetlistElementDisplay.Nets;
			}

			protected override NetlistElementDropDownItem MatchItem(IDescriptor item,
				string matchText, string displayText, string searchTerm, string rhsExtra = "", bool? checkForPerfectMatch = null)
			{
				// Case-insensitive match anywhere in the name, not only at its start.
				if (matchText.IndexOf(searchTerm, StringComparison.InvariantCultureIgnoreCase) >= 0)
				{
					return new NetlistElementDropDownItem("", "",
						matchText + rhsExtra, displayText, item, true);
				}
				return null;
			}

			/// <summary>
			/// Gets a list of all nets in the connectiontest, and a list of all pins
			/// </summary>
			protected override IEnumerable<NetDescriptor> GetNets()
			{
				// Reads the parent's private maps, so the list matches the table last loaded by
				// FillGrid.
				List<NetDescriptor> netAndPinNames = m_cont.m_netColumnIndices.Select(n => new NetDescriptor("", n.Key + " (net)")).Distinct().ToList();
				netAndPinNames.AddRange(m_cont.m_pinNames.Select(p => new NetDescriptor("", p + " (pin)")).Distinct());
				return netAndPinNames.Distinct();
			}

			/// <summary>
			/// Given a search term, scans the net/pin list for matching names
			/// </summary>
			protected override IEnumerable<NetlistElementDropDownItem> ScanLists(string searchTerm, bool a)
			{
				// An empty search term lists nothing.
				if (string.IsNullOrEmpty(searchTerm))
					return Enumerable.Empty<NetlistElementDropDownItem>();

				return ScanNetList(searchTerm, 1);
			}
		}
	}
}
