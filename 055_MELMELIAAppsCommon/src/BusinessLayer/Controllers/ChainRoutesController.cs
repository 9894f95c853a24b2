using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using Autofac;
using MELMELIA.Common;
using MELMELIA.NetClasses;

using System;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    /// <summary>
    /// One instance per project scope, so routes and final pins are cached for the whole project.
    /// </summary>
    [Lifetime(Lifetime.Singleton, LifetimeScope.Project)]
    public class ChainRoutesController : IChainRoutesController
    {

        public event Action<int> RouteChanged;

        private readonly IProject m_project;
        private readonly IQueryPinController m_queryPin;
        private readonly INetClassesController m_netClasses;
        private Dictionary<int, List<PinDescriptor>> m_routes = new Dictionary<int, List<PinDescriptor>>();
        private Dictionary<int, PinDescriptor> m_finalPins = new Dictionary<int, PinDescriptor>();

        public ChainRoutesController(IProject project, IQueryPinController queryPin, INetClassesController netClasses)
        {
            m_project = project;
            m_queryPin = queryPin;
            m_netClasses = netClasses;
            // Routes are built while the controller is constructed, so the project chain must
            // already be available.
            LoadRemainingChain();
        }

        public void SetRoute(int index, List<PinDescriptor> route)
        {
            m_routes[index] = route;
        }

        public List<PinDescriptor> GetRoute(int index)
        {
            List<PinDescriptor> route;
            return m_routes.TryGetValue(index, out route) ? route : null;
        }

        public IEnumerable<KeyValuePair<int, List<PinDescriptor>>> GetAllRoutes()
        {
            return m_routes;
        }

        private PinDescriptor GetFinalPin(int index)
        {
            return m_finalPins.ContainsKey(index) ? m_finalPins[index] : null;
        }

        public void SetFinalPin(int index, PinDescriptor finalPin)
        {
            if (finalPin == null)
            {
                m_finalPins.Remove(index);
                return;
            }

            if (m_finalPins.ContainsKey(index))
            {
                m_finalPins[index] = finalPin;
            }
            else
            {
                m_finalPins.Add(index, finalPin);
            }
        }

        public void UpdateFinalPinsBoardName(string previousName, string newName)
        {
            // Changes are collected first because the dictionary cannot be modified while it is
            // being enumerated.
            var finalPinsToUpdate = new List<(int index, PinDescriptor)>();

            foreach (KeyValuePair<int, PinDescriptor> pinIt in m_finalPins)
            {
                int key = pinIt.Key;
                PinDescriptor finalPinDescriptor = pinIt.Value;

                if (finalPinDescriptor.Device.BoardName == previousName)
                {
                    DeviceDescriptor newDeviceDescriptor = new DeviceDescriptor(newName, finalPinDescriptor.Device.Reference);
                    PinDescriptor newFinalPin = new PinDescriptor(newDeviceDescriptor, finalPinDescriptor.PinKey);

                    finalPinsToUpdate.Add((key, newFinalPin));
                }
            }

            foreach ((var index, PinDescriptor finalPin) in finalPinsToUpdate)
            {
                m_finalPins[index] = finalPin;
            }
        }

        /// <summary>
        /// Drops the saved final pin when the device is gone, is unresolved, lacks that pin, or its
        /// board no longer exists. The break stops the scan after the first such pin, so at most
        /// one is dropped per call.
        /// </summary>
        public void CheckFinalPins()
        {
            var indexesToRemove = new List<int>();
            foreach (KeyValuePair<int, PinDescriptor> pair in m_finalPins)
            {
                PinDescriptor finalPinDescriptor = pair.Value;
                bool pinExistInCircuit = m_netClasses.GetNCPin(finalPinDescriptor) != null;
                if (pinExistInCircuit)
                {
                    if (m_project.Boards.ContainsKey(finalPinDescriptor.Device.BoardName))
                    {
                        Device device = m_project.FindDevice(finalPinDescriptor.Device);
                        if (device == null || !device.Resolved || device.NCComponent.Pins[finalPinDescriptor.PinKey] == null)
                        {
                            indexesToRemove.Add(pair.Key);
                            break;
                        }
                    }
                    else
                    {
                        indexesToRemove.Add(pair.Key);
                        break;
                    }
                }
            }

            foreach (var index in indexesToRemove)
            {
                m_finalPins.Remove(index);
            }
        }

        public int CalculateNumberOfJtagDevicesInChain(int chainIndex)
        {
            List<PinDescriptor> route = GetRoute(chainIndex);

            if (route == null)
            {
                return 0;
            }

            var numJtagDevices = 0;
            //Skip the last pin as we check pin with the next value in the array
            for (var j = 0; j < route.Count - 1; j++)
            {
                if (route[j].Device.Equals(route[j + 1].Device))
                {
                    NCComponent ncComponent = m_netClasses.GetNCComponent(route[j].Device);

                    if (ncComponent != null && ncComponent.IsJtagComponent)
                    {
                        bool tdiPinOnJtagDevice = (ncComponent.Bsdl.PortTdi != null && ncComponent.TapPin[NCPinType.PinTDI].PinNum.Equals(route[j].PinKey));
                        bool tdoPinOnJtagDevice = (ncComponent.Bsdl.PortTdo != null && ncComponent.TapPin[NCPinType.PinTDO].PinNum.Equals(route[j + 1].PinKey));

                        if (tdiPinOnJtagDevice && tdoPinOnJtagDevice)
                        {
                            numJtagDevices++;
                        }
                    }
                }
            }

            return numJtagDevices;
        }

        public void ExtendToPin(int index, PinDescriptor pin, bool attemptToGetToTDO)
        {
            List<NCPin> route = GenerateRoute(index, pin, attemptToGetToTDO);
            UpdateSavedRoute(index, route);
        }

        public void LoadRemainingChain()
        {
            var index = 0;
            foreach (ChainDescriptionPin chainDescriptionPin in m_project.Chain.TdiPins)
            {
                // Stale final pins are cleared before each chain looks up its saved final pin.
                CheckFinalPins();

                PinDescriptor tdoPinDescriptor = null;
                if (m_project.Chain.TDOPinDefined(index))
                {
                    tdoPinDescriptor = m_project.Chain.GetTDOPin(index).Pin.ToDescriptor();
                }

                List<NCPin> route = GenerateRoute(index, tdoPinDescriptor, true);
                var finalPinRoute = new List<NCPin>();
                PinDescriptor finalPinDescriptor = GetFinalPin(index);

                if (finalPinDescriptor != null)
                {
                    finalPinRoute = GenerateRoute(index, finalPinDescriptor, true);
                }

                // The saved final-pin route is kept only when it is longer than the TDO route and
                // starts with every pin of that route, meaning it extends the route.
                bool useFinalPinRoute = true;
                if (finalPinRoute.Count > route.Count)
                {
                    for (var i = 0; i < route.Count; i++)
                    {
                        if (route[i].Name != finalPinRoute[i].Name)
                        {
                            useFinalPinRoute = false;
                        }
                    }
                }
                else
                {
                    useFinalPinRoute = false;
                }

                UpdateSavedRoute(index, useFinalPinRoute ? finalPinRoute : route);

                index++;
            }
        }

        public IEnumerable<PinDescriptor> SimplifyJtagChain(IEnumerable<PinDescriptor> chain)
        {
            return chain.Where(p => !m_queryPin.IsInsideMcd(p));
        }

        private List<NCPin> GenerateRoute(int index, PinDescriptor finalPin, bool attemptToGetToTDO)
        {
            var route = new List<NCPin>();

            // With no usable target, the route starts at the chain's TDI pin and follows JTAG
            // devices for as long as the path is unambiguous.
            if (finalPin == null || !m_queryPin.PinExistsInCircuit(finalPin))
            {
                if (m_project.Chain.TDIPinDefined(index))
                {
                    var chainDescriptionPin = m_project.Chain.GetTDIPin(index);
                    if (chainDescriptionPin.Resolved)
                    {
                        route.Add(chainDescriptionPin.Pin.NCPin);
                        FindJTAGDevicesFromPin(route);
                    }
                }
            }
            else
            {
                var foundRoute = false;
                if (attemptToGetToTDO && m_project.Chain.TDOPinDefined(index))
                {
                    var chainDescriptionPin = m_project.Chain.GetTDOPin(index);
                    foundRoute = ConstructRoute(index, route, chainDescriptionPin.Pin.NCPin);
                }

                //If there is not chain between TDI and TDO or we do not want to attempt to get to the TDO pin, we will build a chain to the specified pin
                if (!foundRoute)
                {
                    // A failed attempt may have left partial pins in the route, so it is cleared
                    // before routing to the requested pin.
                    route.Clear();
                    NCPin pin = m_netClasses.GetNCPin(finalPin);
                    ConstructRoute(index, route, pin);
                }
            }

            return route;
        }


        /// <summary>
        /// This will detect JTAG devices on the same nets as the route and extend the route to these JTAG devices
        /// </summary>
        private void FindJTAGDevicesFromPin(List<NCPin> route)
        {
            NCPin currentPin = route[route.Count - 1];
            if (currentPin.Component.IsJtagComponent && currentPin == currentPin.Component.TapPin[NCPinType.PinTDI])
            {
                currentPin = currentPin.Component.TapPin[NCPinType.PinTDO];
                route.Add(currentPin);
            }
            
            NCNetBase currentNet = currentPin.Net.SuperNet;
            
            //Loop is here to catch multiple JTAG devices connected to the same net, without this we'll prematurely stop building the route
            while (true)
            {
                //We only find pins that are TDI pins on JTAG devices on this net, we cannot continue on a path if we find multiple, hence why we stop if we find more than 1.
                var jtagPins = (currentNet.AllConnectedPins.Where(pin => pin.Component.IsJtagComponent && pin.Component.Board.Type != BoardType.Virtual && pin.Type == NCPinType.PinTDI)).ToList();
                // Stops when no TDI pin is found or more than one is, since the path would be
                // ambiguous.
                if (jtagPins.Count != 1)
                {
                    //We could not find a connected TDI pin, so cannot continue on from the JTAG device and stop searching on this path
                    return;
                }

                NCPin foundTDIPin = jtagPins[0];

                // Reaching a TDI pin already on the route would loop forever, so the search stops.
                if (route.Contains(foundTDIPin))
                {
                    return;
                }

                if (!NCCircuit.FindRoute(route, foundTDIPin))
                {
                    return;
                }

                PinDescriptor tdoPinDescription = m_queryPin.GetTdoPin(foundTDIPin.ToDescriptor());
                if (tdoPinDescription == null)
                {
                    //No TDO pin defined so cannot continue on path. Stop processing this route.
                    return;
                }

                NCPin tdoPin = m_netClasses.GetNCPin(tdoPinDescription);
                if (tdoPin == null || tdoPin.Net.IsPowerGround || tdoPin.Net.Category == NetCategory.ChainSplitter)
                {
                    //No pin on this JTAG device for the TDO or the pin is a power/ground pin or a chain splitter, stop processing this route.
                    return;
                }

                if (!NCCircuit.FindRoute(route, tdoPin))
                {
                    //We could not find a route from the TDI pin to the TDO pin, so stop processing this route
                    return;
                }

                //If Route was succesfully found from pins TDI -> TDO then route to TDO pin net so can look for new JTAG devices using TDI pin on that net
                currentNet = tdoPin.Net.SuperNet;
            }
        }

        private bool ConstructRoute(int index, List<NCPin> route, NCPin finalPin)
        {
            //Use the first pin from the BSDL file, not the off chain pin

            if (m_project.Chain == null)
            {
                return false;
            }

            if (!m_project.Chain.TDIPinDefined(index))
            {
                return false;
            }

            ChainDescriptionPin firstPin = m_project.Chain.GetTDIPin(index);
            if (!firstPin.Resolved)
            {
                return false;
            }


            route.Add(firstPin.Pin.NCPin);
            var foundRoute = false;
            if (finalPin != null)
            {
                foundRoute = NCCircuit.FindRoute(route, finalPin);
            }

            if (foundRoute)
            {
                return true;
            }
            //It wasnt possible to find a route to the TDO pin so reset the route to be just the TDI pin and then look for JTAG devices connected to the same nets
            route.Clear();
            route.Add(firstPin.Pin.NCPin);
            FindJTAGDevicesFromPin(route);

            return false;
        }

        private void UpdateSavedRoute(int index, List<NCPin> route)
        {
            // The route is stored and the listeners are told before the final pin is updated. An
            // empty route clears the saved final pin.
            var savedRoute = route.Select(p => p.ToDescriptor()).ToList();
            SetRoute(index, savedRoute);
            RouteChanged?.Invoke(index);

            if (savedRoute.Count > 0)
            {
                SetFinalPin(index, savedRoute[savedRoute.Count - 1]);
            }
            else
            {
                SetFinalPin(index, null);
            }
        }
    }
}
