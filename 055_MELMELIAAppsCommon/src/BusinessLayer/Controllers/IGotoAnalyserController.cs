using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	/// <summary>
	/// A controller that knows how to switch to the analyser and display a
	/// device or pin
	/// </summary>
	public interface IGotoAnalyserController
	{
		/// <summary>
		/// Raised by GotoPin, so the analyser itself does the switch; the Available flags tell
		/// callers whether anything will act on a request.
		/// </summary>
		event System.Action<PinDescriptor> GotoPinRequested;
		event System.Action<DeviceDescriptor> GotoComponentRequested;
		/// <summary>
		/// Raised by AddToPinWatch.
		/// </summary>
		event System.Action<PinDescriptor> AddPinToPinWatch;

		bool GotoPinAvailable { get; }
		bool GotoComponentAvailable { get; }

		void GotoPin(PinDescriptor pin);

		void AddToPinWatch(PinDescriptor pin);

		void GotoComponent(DeviceDescriptor device);
	}
}
