using System.Collections.Generic;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	/// <summary>
	/// Owns the warning list and its hidden set; clients keep their own lists in step through the
	/// add, remove, hide and unhide events.
	/// </summary>
	public interface IWarningsController
	{
		event System.EventHandler<Warning> WarningAdded;

		event System.EventHandler<Warning> WarningRemoved;
		
		event System.EventHandler<WarningsHiddenEventArgs> WarningsHidden;
		
		event System.EventHandler <WarningsHiddenEventArgs> WarningsUnhidden;

		event System.EventHandler CheckTerminationChanged;

		/// <summary>
		/// As project may be running macros which can create or destroy warnings, this is used to notify clients
		/// to repopulate the warnings list.
		/// </summary>
		void AddExistingWarnings();

		/// <summary>
		/// Warnings passed to HideWarnings and not yet unhidden.
		/// </summary>
		IEnumerable<Warning> HiddenWarnings { get; }

		void HideWarnings(IEnumerable<Warning> warnings);

		void UnHideWarnings(IEnumerable<Warning> warnings);

		/// <summary>
		/// Raises WarningsUnhidden for the given warnings; UnHideWarnings is the call that changes
		/// state.
		/// </summary>
		void OnWarningsUnhidden(IEnumerable<Warning> warnings);

		/// <summary>
		/// Hides, of the warnings a pane shows, those the project keeps hidden; with no project (null), forgets
		/// the warnings hidden so far.
		/// </summary>
		void SetupHiddenWarnings(IProjectState state, IEnumerable<Warning> displayedWarnings);

		IEnumerable<WarningId> BlockedList { get; }

		/// <summary>
		/// A settable flag; setting it raises CheckTerminationChanged.
		/// </summary>
		bool CheckTermination { get; set; }
	}
}
