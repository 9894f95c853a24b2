using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	/// <summary>
	/// This represents the whole IDE window that we can navigate to e.g. the Analyser, Rebuilder etc
	/// </summary>
	public interface INavigationView
	{
		/// <summary>
		/// Whether we can correctly navigate based on a location or adorned location.
		/// </summary>
		bool CanNavigate { get; }
		
		/// <summary>
		/// Perform actual navigation to a `DisplayLocation` given a `ScreenId` (that describes which screen to show).
		/// `Task&lt;IDisplayLocation&gt;` is returned as we don't always, immediately know the exact fine-grained
		/// location for which we are asking e.g. we might be setting up an asynchronous search to display that.
		/// </summary>
		Task<IDisplayLocation> NavigateToDisplayLocationAsync(ScreenId screen);
		
		/// <summary>
		/// Perform actual asynchronous navigation to a line within a BSDL source text file. The display location
		/// of the `BsdlFile` features different semantics to most others in that they rely on the source text to
		/// be already displayed and present (generally they only ever wish to navigate to external files in
		/// the identifier case). In the event that we need to also switch context e.g. from the Logic View to the
		/// BSDL view within the IDE application, in general the string must already be built for this, so this
		/// method is purely a callback after such navigation to allow the microscopic part of the navigation to
		/// be completed - i.e. selecting the line in the display/logical view control.
		/// </summary>
		Task NavigateToBsdlFileLocationAsync(FileLocation location);
		
		/// <summary>
		/// Displays a screen, without performing an fine-grained navigation.
		/// </summary>
		Task<bool> DisplayScreenAsync(ScreenId screen);

		/// <summary>
		/// If the current location is already valid, then just brings forward a suitable window. If we
		/// can navigate within a particular window then the implementation should bring this forward. If we 
		/// are some kind of Dialog then we should bring this forward. Used for example when the user drops a device
		/// onto the pins watch window - the pins watch window asks the selection service to navigate to the
		/// new pin list, which either navigates within the watch window if the user is currently using that place,
		/// and if not then simply brings it forwards
		/// </summary>
		void EnsureVisible();
	}
}
