/*
 * Adapts a delegate to the host's location-change event interface. The browser calls Invoke with
 * the new location, which is forwarded to the callback when one was given, and the service query
 * also answers yes for HTMLViewLocationChangeEvent.
 */
using System;
using System.Runtime.InteropServices;
using DXP;

namespace ProjectHistory.Utility
{
    internal class HTMLViewLocationChangeEvent : SupportService, IHTMLViewLocationChangeEvent
    {
        private readonly Action<string> callBack;

        public HTMLViewLocationChangeEvent(Action<string> callBack)
        {
            this.callBack = callBack;
        }

        [DispId(4565)]
        public void Invoke(string argNewLocation)
        {
            callBack?.Invoke(argNewLocation);
        }

        protected override bool SupportsServiceImpl(string argServiceName)
        {
            return base.SupportsServiceImpl(argServiceName) || argServiceName == "HTMLViewLocationChangeEvent";
        }
    }
}
