/*
 * Declares storage of pin routes keyed by integer index, with a final pin per route, and raises
 * RouteChanged with the index of the route that changed.
 */
using System;
using System.Collections.Generic;
using MELMELIA.NetClasses;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    public interface IChainRoutesController
    {
        event Action<int> RouteChanged;

        void SetRoute(int index, List<PinDescriptor> route);
        List<PinDescriptor> GetRoute(int index);
        /// <summary>
        /// Yields every stored route as index-to-pin-list pairs.
        /// </summary>
        IEnumerable<KeyValuePair<int, List<PinDescriptor>>> GetAllRoutes();
        void SetFinalPin(int index, PinDescriptor finalPin);
        void UpdateFinalPinsBoardName(string previousName, string newName);
        void CheckFinalPins();
        /// <summary>
        /// Counts the JTAG devices on the chain at chainIndex.
        /// </summary>
        int CalculateNumberOfJtagDevicesInChain(int chainIndex);
        void ExtendToPin(int index, PinDescriptor pin, bool attemptToGetToTDO);
        void LoadRemainingChain();
        IEnumerable<PinDescriptor> SimplifyJtagChain(IEnumerable<PinDescriptor> chain);
    }
}
