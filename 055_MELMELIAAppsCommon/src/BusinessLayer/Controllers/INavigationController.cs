using System.Threading.Tasks;
using MELMELIA.AppsCommon.Categorisation;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	/// <summary>
	/// This interface corresponds to a "screen" such as the Explorer or Track Connections, to which we can navigate
	/// </summary>
	public interface INavigationController
	{
		/// <summary>
		/// Whether the interface is responding correctly. Might be false if e.g. we haven't called this interface's
		/// Navigate() method, or the user has currently disabled any navigation request.
		/// </summary>
		bool CanNavigate { get; }

		/// <summary>
		/// Goto an identifier
		/// </summary>
		Task GotoIdentifierAsync(IIdentifier id);

		/// <summary>
		/// If no arguments are specified then this indicates that we have just started navigation. This is called by
		/// ApplicationLocations requesting each screen to navigate to the previous (or next) location in the history. 
		/// If the user has just requested to navigate to a new "place", then we supply the arguments, namely the
		/// new location and optionally the current location.
		/// </summary>
		Task GotoLocationAsync(ApplicationLocation gotoLocation = null, ApplicationLocation curLocation = null,
		    							   bool clearHistory = true, NavigationDirection direction = NavigationDirection.None);


		/// <summary>
		/// Whether the controller can navigate to a previous location in the history
		/// </summary>
		bool CanGoBack { get; }

		/// <summary>
		/// Whether the controller curently knows how to navigate to a subsequent location in the history. This
		/// might be false if we backed navigated to a certain point, and then took some other action so our context
		/// is out of sync with the stored history. It is impossible to navigate forward to a location 
		/// if the system is in this state (and correctly `CanGoForward` is false).
		/// </summary>
		bool CanGoForward { get; }
		
		/// <summary>
		/// Simply displays a screen i.e. the analyser, logic view etc. without disturbing any existing user
		/// selection. Used when for example the user executes a macro that puts the system into analyser mode, or
		/// otherwise changes the current screen, or when we just need to ensure that the user can see the result
		/// of some action
		/// </summary>
		Task GoToScreenAsync(ScreenId screenId);

		/// <summary>
		/// If the current location is already valid, then just brings forward a suitable window. If we
		/// can navigate within a particular window then the implementation should bring this forward. If we 
		/// are some kind of Dialog then we should bring this forward. Used for example when the user drops a device
		/// onto the pins watch window - the pins watch window asks the selection service to navigate to the
		/// new pin list, which either navigates within the watch window if the user is currently using that place,
		/// and if not then simply brings it forwards
		/// </summary>
		void EnsureVisible();

		/// <summary>
		/// Effectively the same as GotoIdentifierAsync, but perhaps caters for some specific files that we discover
		/// after all
		/// </summary>
		Task GotoCategorisationAsync(CategorisationData categorisation);
	}
}
