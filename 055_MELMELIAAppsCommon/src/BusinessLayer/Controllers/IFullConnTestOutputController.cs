/*
 * Declares the controller behind the full connection-test output view. It reads a data file, sets
 * up against a FullConnTestOutputView with a starting mode, selects a mode's table and fills the
 * grid. It also manages frozen and hidden nets, filters, net and pin searches, and export, and it
 * exposes the table, current mode number, error map, view settings and font.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.ConnectionTest;
using MELMELIA.Controls.NetlistElement;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	
	public interface IFullConnTestOutputController
	{
		CTFullOutputTable Table { get; }
		
		INetlistElementController SearchComboBoxController { get; }
		
		int CurrentCTMode { get; }
		Dictionary<int, List<int>> Errors { get; }
		FullConnTestOutputDataViewSettings DataViewSettings { get; }
		System.Drawing.Font Font { get; }

		
		List<CTMode> Modes { get; }
		
		bool CanChangeDataSet { get; }
		
		bool ReadDataFile(string filepath);
		
		/// <summary>
		/// The export folder is optional and defaults to null when the caller omits it.
		/// </summary>
		bool InitialSetup(PresentationLayer.Dialogs.FullConnTestOutputView view, int startingMode, string exportFolder = null);
		
		bool SetCurrentTable(int startingMode);
		
		void Export();
		
		void EditView();
		
		void SetInitialFrozenNets(string netsString);
		
		void NetToggleFrozen(string netName, bool calledFromEditDialog = false);
		
		void NetToggleHidden(string netName, bool calledFromEditDialog = false);
		
		List<string> ModesPresent();
		
		/// <summary>
		/// Takes the mode as text, whereas SetCurrentTable takes the mode as an int.
		/// </summary>
		bool FillGrid(string modeText);
		
		int GetMaxRowHeight(int row);
		
		int GetFirstColumnMaxWidth();
		
		void FilterTestsWithoutErrors(bool hide);
		
		/// <summary>
		/// Adds, or if already exists, modifies the named filter to match the provided settings.
		/// </summary>
		void ApplyFilter(FullConnTestOutputFilter filter);
		
		bool CheckTestNumberValidity(List<int> testNumbers);
		
		void DeleteFilters(List<FullConnTestOutputFilter> filtersToRemove);
		
		ContextMenuStrip GetExplorerEtcLinks(DataGridViewSelectedCellCollection cells);
		
		List<int> GetColumnIndices(string netsString);
		
		void SearchNetsAndPins(string name);
		
		void RemoveFilters(List<FullConnTestOutputFilter> m_filtersToRemove);
		
		int GetCurrentDisplayIndexFromOriginalIndex(int originalIndex);
	}
}
