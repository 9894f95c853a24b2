/*
 * Passes go-to-pin, go-to-component and add-to-pin-watch requests on to whatever subscribed to the
 * matching event; a request with no subscriber does nothing.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
	[Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.BoundaryscanApp)]
	public class GotoAnalyserController : IGotoAnalyserController
	{
		public event Action<PinDescriptor> GotoPinRequested;
		public event Action<DeviceDescriptor> GotoComponentRequested;
		public event Action<PinDescriptor> AddPinToPinWatch;

		/// <summary>
		/// Callers can check these to offer a go-to action only when a handler is attached.
		/// </summary>
		public bool GotoPinAvailable => this.GotoPinRequested != null;
		public bool GotoComponentAvailable => this.GotoComponentRequested != null;

		public virtual void GotoPin(PinDescriptor pin)
		{
			if (this.GotoPinRequested != null)
				this.GotoPinRequested(pin);
		}
		public virtual void GotoComponent(DeviceDescriptor device)
		{
			if (this.GotoComponentRequested != null)
				this.GotoComponentRequested(device);
		}

		public void AddToPinWatch(PinDescriptor pin)
		{
			if (this.AddPinToPinWatch != null)
				this.AddPinToPinWatch(pin);
		}
	}
}
