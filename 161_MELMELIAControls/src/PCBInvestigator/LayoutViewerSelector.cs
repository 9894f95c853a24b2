namespace MELMELIA.Controls.PCBInvestigator
{
    using PCBI.Automation;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using ProjectClasses;
    using MELMELIA.Common;
    using MELMELIA.NetClasses;

    /// <summary>
    /// Implments a LayoutViewerSelector which can be used to select items in a PCB-Investigator layout viewer.
    /// </summary>
    internal class LayoutViewerSelector
    {
        /// <summary>
        /// Stores a reference to a collection of PCB-Investigator layout viewers linked to XJDebug.
        /// </summary>
        private LayoutViewerControllerCollection m_controller;

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutViewerSelector"/> class.
        /// </summary>
        /// <param name="controller">
        /// The collection of PCB-Investigator layout viewers to control.
        /// </param>
        public LayoutViewerSelector(LayoutViewerControllerCollection controller)
        {
            m_controller = controller;
        }

        /// <summary>
        /// Selects and shows a single pin on a PCB-Investigator layout window which is linked to XJDebug.
        /// </summary>
        /// <param name="pinDesc">
        /// A description reference of the pin to select.
        /// </param>
        public void Select(PinRef pinDesc)
        {
            // Selecting clears the current selection and layers before showing the pin.
            HighlightPins(
                pinDesc.Singleton(),
                true,
                true);
        }

        /// <summary>
        /// Selects and shows pins on a PCB-Investigator layout window which is linked to XJDebug.
        /// </summary>
        /// <param name="pins">
        /// A enumeration of pin descriptions of pins to select.
        /// </param>
        public void Select(IEnumerable<PinRef> pins)
        {
            HighlightPins(
                pins,
                true,
                true);
        }

        /// <summary>
        /// Selects and shows a net on a PCB-Investigator layout window which is linked to XJDebug.
        /// </summary>
        /// <param name="netDesc">
        /// A description reference of the net to select.
        /// </param>
        /// <param name="displayComponents">
        /// True if components should be highlighted; False otherwise.
        /// </param>
        public void Select(NetRef netDesc, bool displayComponents)
        {
            // Passing true clears the previous selection, unlike AddToSelection.
            Select(netDesc.Singleton(), displayComponents, true);
        }

        /// <summary>
        /// Select and shows multiple nets on a PCB-Investigator layout window which is linked to XJDebug.
        /// </summary>
        /// <param name="nets">
        /// A description references of the nets to select.
        /// </param>
        /// <param name="displayComponents">
        /// True if components should be highlighted; False otherwise.
        /// </param>
        /// <param name="clearSelection">
        /// Whether or not the current selection should be cleared.
        /// </param>
        public void Select(IEnumerable<NetRef> nets, bool displayComponents, bool clearSelection)
        {
            string boardName;
            // The nets are narrowed to one board, and linked nets are expanded when the controller
            // asks for it.
            var netsToShow = GetNetsToShow(nets, out boardName);

            // Null means no board could be chosen, so nothing is shown.
            if (netsToShow == null)
            {
                return;
            }

            var netsShown =
                HighlightNets(
                    boardName,
                    netsToShow,
                    true,
                    clearSelection);

            if (displayComponents)
            {
                // Pins are highlighted only when the nets themselves were shown on a viewer.
                if (netsShown)
                {
                    // The pins of each net are added to the net selection without clearing it.
                    this.HighlightPinsInNets(netsToShow);
                }
            }
        }

        /// <summary>
        /// Selects and shows a single device on a PCB-Investigator layout window which is linked to XJDebug.
        /// </summary>
        /// <param name="deviceDesc">
        /// A description reference of the device to select.
        /// </param>
        public void Select(DeviceRef deviceDesc)
        {
            HighlightDevices(
                deviceDesc.Singleton(),
                true,
                true);
        }

        /// <summary>
        /// Selects and shows multiple devices on a PCB-Investigator layout window which is linked to XJDebug.
        /// </summary>
        /// <param name="devices">
        /// A description references of the devices to select.
        /// </param>
        public void Select(IEnumerable<DeviceRef> devices)
        {
            HighlightDevices(devices, true, true);
        }

        /// <summary>
        /// Select and shows a single pin on a PCB-Investigator layout
        /// window which is linked to XJDebug.
        /// </summary>
        /// <param name="pinDesc">
        /// A description reference of the pin to select.
        /// </param>
        public void AddToSelection(PinRef pinDesc)
        {
            // Passing false for clearSelection adds the pin to the existing selection.
            HighlightPins(pinDesc.Singleton(), true, false);
        }

        /// <summary>
        /// Select and shows multiple pins on a PCB-Investigator layout
        /// window which is linked to XJDebug.
        /// </summary>
        /// <param name="pins">
        /// A description references of the pins to select.
        /// </param>
        public void AddToSelection(IEnumerable<PinRef> pins)
        {
            HighlightPins(
                pins,
                true,
                false);
        }

        /// <summary>
        /// Select and shows a single net on a PCB-Investigator layout
        /// window which is linked to XJDebug.
        /// </summary>
        /// <param name="netDesc">
        /// A description reference of the net to select.
        /// </param>
        /// <param name="displayComponents">
        /// True if components should be highlighted; False otherwise.
        /// </param>
        public void AddToSelection(NetRef netDesc, bool displayComponents)
        {
            // Passing false keeps the existing selection and adds this net to it.
            Select(netDesc.Singleton(), displayComponents, false);
        }

        /// <summary>
        /// Select and shows a single device on a PCB-Investigator layout
        /// window which is linked to XJDebug.
        /// </summary>
        /// <param name="deviceDesc">
        /// A description reference of the device to select.
        /// </param>
        public void AddToSelection(DeviceRef deviceDesc)
        {
            HighlightDevices(
                deviceDesc.Singleton(),
                true,
                false);
        }

        /// <summary>
        /// Select and shows multiple devices on a PCB-Investigator layout
        /// window which is linked to XJDebug.
        /// </summary>
        /// <param name="devices">
        /// A description references of the devices to select.
        /// </param>
        public void AddToSelection(IEnumerable<DeviceRef> devices)
        {
            HighlightDevices(
                devices,
                true,
                false);
        }

        /// <summary>
        /// Deselects multiple nets on a PCB-Investigator layout window which is linked to XJDebug.
        /// </summary>
        /// <param name="nets">
        /// A description references of the nets to select.
        /// </param>
        public void Deselect(IEnumerable<NetRef> nets)
        {
            string boardName;
            var netsToShow = GetNetsToShow(nets, out boardName);

            if (netsToShow == null)
            {
                return;
            }

            // Selection and layers are left untouched apart from the deselected nets and their
            // components.
            HighlightNets(
                    boardName,
                    netsToShow,
                    false,
                    false);
        }

        /// <summary>
        /// Deselects multiple devices on a PCB-Investigator layout
        /// window which is linked to XJDebug.
        /// </summary>
        /// <param name="devices">
        /// A description references of the devices to select.
        /// </param>
        public void Deselect(IEnumerable<DeviceRef> devices)
        {
            // Deselecting never clears the selection or zooms the view.
            HighlightDevices(devices, false, false);
        }

        /// <summary>
        /// Deselects multiple pins on a PCB-Investigator layout
        /// window which is linked to XJDebug.
        /// </summary>
        /// <param name="pins">
        /// A description references of the pins to select.
        /// </param>
        public void Deselect(IEnumerable<PinRef> pins)
        {
            HighlightPins(
                pins,
                false,
                false);
        }

        /// <summary>
        /// Clears the selection on a layout window by turning off all layers.
        /// </summary>
        /// <param name="boardName">
        /// The name of the board for which to clear the selection.
        /// </param>
        public void ClearSelection(string boardName)
        {
            // Only layers are turned off here. Selected elements remain selected in the step.
            var viewer = m_controller.GetViewer(boardName);

            if (viewer != null)
            {
                IStep iStep = viewer.Investigator.GetCurrentStep();

                // Without a current step there are no layers to turn off.
                if (iStep == null)
                {
                    return;
                }

                iStep.TurnOffAllLayer();
            }
        }

        /// <summary>
        /// Colours multiple nets in a specific layout window linked to XJDebug.
        /// </summary>
        /// <param name="boardName">
        /// The name of the board which the nets are on.
        /// </param>
        /// <param name="nets">
        /// A enumeration of net descriptions of nets to colour.
        /// </param>
        /// <param name="colour">
        /// colour to colour the nets with.
        /// </param>
        /// <param name="displayComponents">
        /// True if the components should be coloured in the colour specified; False otherwise.
        /// </param>
        /// <param name="activateLayers">
        /// A value indicating if the layers should be activated.
        /// </param>
        public void SetNetColour(string boardName, IEnumerable<NetRef> nets, Color colour, bool displayComponents, bool activateLayers)
        {
            // Nets with no NCNet are dropped before colouring by name.
            var netNames =
                from net in nets
                where net.NCNet != null
                select net.NCNet.Name;

            var netsColoured =
                this.ColourNets(boardName, netNames, colour, activateLayers);

            if (displayComponents)
            {
                // Component pins are coloured only when the viewer for the board exists and the
                // nets were coloured.
                if (netsColoured)
                {
                    // Only nets on the given board have their pins coloured.
                    var boardNets =
                        from n in nets
                        where n.NCNet != null && n.NCNet.Board.Name == boardName
                        select n;

                    ColourPinsInNets(boardNets, colour);
                }
            }
        }

        /// <summary>
        /// Resets the colour settings on the linked layout window.
        /// </summary>
        /// <param name="boardName">
        /// The name of the board for which to reset the colour setting.
        /// </param>
        public void ResetColorSettings(string boardName)
        {
            // The global pin-colouring flag is cleared even when no viewer exists for the board.
            IAutomation.ColorPins = false;

            var viewer = this.m_controller.GetViewer(boardName);

            if (viewer != null)
            {
                // Colours are reset before the view refreshes so the change is drawn.
                viewer.ResetColours();
                viewer.UpdateView();
            }
        }

        /// <summary>
        /// Highlights the nets in a specific layout viewer window on a given board.
        /// </summary>
        /// <param name="boardName">A board name to display the window for.</param>
        /// <param name="nets">A collection of net objects to be highlighted.</param>
        /// <param name="select">A value indicating if the object should be selected or deselected..</param>
        /// <param name="clearSelection">A value indicating if the selection should be cleared when selecting.</param>
        /// <returns>True if the specified nets get highlighted; false otherwise.</returns>
        private bool HighlightNets(string boardName, IEnumerable<NCNet> nets, bool select, bool clearSelection)
        {
            var ncBoard = this.m_controller.GetNCBoard(boardName);

            // The layout viewer for the board is displayed before the viewer and step are fetched.
            this.m_controller.DisplayLayoutViewer(boardName, true);
            LayoutViewer viewer = this.m_controller.GetViewer(boardName);

            // A missing viewer or board makes this return false, so callers skip highlighting
            // components.
            if (viewer != null && ncBoard != null)
            {
                IStep iStep = viewer.Investigator.GetCurrentStep();

                // With no current step the method still reports success. Select then goes on to
                // highlight the pins of these nets.
                if (iStep == null)
                {
                    return true;
                }

                if (select)
                {
                    // Clearing the selection and turning off every layer means only the layers
                    // activated for the new nets are visible afterwards.
                    if (clearSelection)
                    {
                        iStep.ClearSelection();
                        iStep.TurnOffAllLayer();
                    }

                    foreach (var net in nets)
                    {
                        // Nets are matched by name, so the net number comes from the name lookup
                        // in this step.
                        int netNumber = iStep.GetNetNrFromNetName(net.Name);
                        iStep.SelectNetElements(netNumber);
                        iStep.ActivateNetLayers(netNumber);
                    }

                    // The view zooms to the combined selection after all nets are selected.
                    viewer.Investigator.ZoomToSelection();
                }
                else
                {
                    // These queries are deferred. They run only when the loop over deselect
                    // enumerates them, which happens after the DeSelectNetElements loop has
                    // finished.
                    var netElements = iStep.GetSelectedElements();

                    // Net numbers of selected elements whose net is not being deselected, i.e. the
                    // nets that stay selected.
                    var toDeselectNetNumbers =
                        (from e in netElements
                         where !(from n in nets
                                 select n.Name).Contains(e.NetName)
                         select e.PcbNetNumber).Distinct();

                    // Components touching a remaining net are protected from deselection below.
                    var toDeselectComponents =
                        from n in toDeselectNetNumbers
                        from c in iStep.GetAllCMPsWithNetConnectionTo(n)
                        select c;

                    var selectedDevices = toDeselectComponents.Distinct();

                    var netNumbers =
                    from n in nets
                    select iStep.GetNetNrFromNetName(n.Name);

                    // Components on the nets being deselected, minus those still needed by
                    // remaining nets. Distinct drops components connected to several of these
                    // nets.
                    var comps =
                        from n in netNumbers
                        from c in iStep.GetAllCMPsWithNetConnectionTo(n)
                        where !selectedDevices.Contains(c)
                        select c;

                    var deselect = comps.Distinct();

                    foreach (int num in netNumbers)
                    {
                        iStep.DeSelectNetElements(num);
                    }

                    foreach (var dec in deselect)
                    {
                        dec.Select(false);
                    }
                }

                // The view is refreshed for both selecting and deselecting.
                viewer.UpdateView();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Highlights the devices in a layout viewer which is linked to XJDebug.
        /// </summary>
        /// <param name="devices">
        /// A collection of net objects to be highlighted.
        /// </param>
        /// <param name="select">
        /// A value indicating if the object should be selected or deselected.
        /// </param>
        /// <param name="clearSelection">
        /// A value indicating whether or not to clear the current selection.
        /// </param>
        /// <returns>
        /// True if the specified someDevices nets get highlighted; false otherwise.
        /// </returns>
        private bool HighlightDevices(IEnumerable<DeviceRef> devices, bool select, bool clearSelection)
        {
            // Devices are filtered to the single board chosen from their board names, and a null
            // choice aborts with false.
            string boardName = this.m_controller.SelectBoard(from n in devices select n.BoardName);

            if (boardName == null)
            {
                return false;
            }

            var boardDevices =
                from d in devices
                where d.BoardName == boardName
                select d;

            this.m_controller.DisplayLayoutViewer(boardName, true);
            LayoutViewer viewer = this.m_controller.GetViewer(boardName);

            if (viewer != null)
            {
                IStep iStep = viewer.Investigator.GetCurrentStep();

                if (iStep == null)
                {
                    return true;
                }

                if (select)
                {
                    if (clearSelection)
                    {
                        iStep.ClearSelection();
                        iStep.TurnOffAllLayer();
                    }

                    foreach (var device in boardDevices)
                    {
                        // Only the first component whose reference matches is selected. References
                        // not found in the step are skipped without error.
                        var cmpObject =
                            iStep.GetAllCMPObjects()
                            .Where(cmp => cmp.Ref == (device.Reference)).FirstOrDefault();

                        if (cmpObject != null)
                        {
                            cmpObject.Select(true);
                            // The component's layer is enabled so it shows after TurnOffAllLayer.
                            iStep.GetLayer(cmpObject.LayerName).EnableLayer(true);
                        }
                    }

                    viewer.UpdateView();
                    viewer.Investigator.ZoomToSelection();
                }
                else
                {
                    var deselectNames =
                        from d in boardDevices
                        select d.Reference;

                    // Only currently selected components whose reference is in the given set are
                    // deselected.
                    var deselect =
                        from d in iStep.GetSelectedCMPs()
                        where deselectNames.Contains(d.Ref)
                        select d;

                    foreach (var def in deselect)
                    {
                        def.Select(false);
                    }
                }

                viewer.UpdateView();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Highlights the pins in a layout viewer which is linked to XJDebug.
        /// </summary>
        /// <param name="pins">A collection of pin objects to be highlighted.</param>
        /// <param name="select">A value indicating if the object should be selected or deselected.</param>
        /// <param name="clearSelection">A value indicating whether or not to clear the current selection.</param>
        /// <returns>True if the specified someDevices pins get highlighted; false otherwise.</returns>
        private bool HighlightPins(IEnumerable<PinRef> pins, bool select, bool clearSelection)
        {
            // The board is chosen from the pins' device boards. Pins on other boards are ignored.
            string boardName = m_controller.SelectBoard(from p in pins select p.Device.BoardName);

            if (boardName == null)
            {
                return false;
            }

            var boardPins =
                from p in pins
                where p.Device.BoardName == boardName
                select p;

            this.m_controller.DisplayLayoutViewer(boardName, true);
            LayoutViewer viewer = this.m_controller.GetViewer(boardName);

            if (viewer != null)
            {
                IStep iStep = viewer.Investigator.GetCurrentStep();

                if (iStep == null)
                {
                    return true;
                }

                // Clearing happens only when selecting. Deselecting never clears the current
                // selection.
                if (select)
                {
                    if (clearSelection)
                    {
                        iStep.ClearSelection();
                        iStep.TurnOffAllLayer();
                    }
                }

                // The pad and its owning component are both looked up. If the component exists but
                // the pin has no pad on the top or bottom signal layer, only the component is
                // selected.
                foreach (var device in boardPins)
                {
                    ICMPObject cmp = null;
                    var pad = this.GetPinPad(viewer.Investigator, iStep, device, out cmp);

                    if (pad != null)
                    {
                        // When deselecting, only the pad is deselected. The component and layers
                        // are left as they are.
                        pad.Select(select);

                        if (select)
                        {
                            cmp.Select(true);
                            // Both the component layer and the pad's parent layer are enabled so
                            // the selection is visible after layers were turned off.
                            iStep.GetLayer(cmp.LayerName).EnableLayer(true);
                            iStep.GetLayer(pad.GetParentLayerName()).EnableLayer(true);
                        }
                    }
                    else if (cmp != null)
                    {
                        if (select)
                        {
                            cmp.Select(true);
                            iStep.GetLayer(cmp.LayerName).EnableLayer(true);
                        }
                    }
                }

                // The view zooms only on selection, so deselecting leaves the view where it is.
                if (select)
                {
                    viewer.Investigator.ZoomToSelection();
                }

                viewer.UpdateView();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Highlights pins in a layout viewer which is linked to XJDebug.
        /// </summary>
        /// <param name="nets">
        /// A collection of net objects containing the pins to be highlighted.
        /// </param>
        private void HighlightPinsInNets(IEnumerable<NCNet> nets)
        {
            foreach (NCNet net in nets)
            {
                // Pins are collected per net and added without clearing, so each net's pins extend
                // the existing selection.
                List<PinRef> netPins = new List<PinRef>();

                foreach (NCPin pin in net.AllConnectedPins)
                {
                    // Only pins whose component sits on the net's own board are kept, since
                    // HighlightPins works on one board.
                    if (pin.Component.Board.Name == net.Board.Name)
                    {
                        netPins.Add(new PinRef(
                            new DeviceRef(
                                pin.Component.Board.Name,
                                pin.Component.Reference),
                            pin.PinNum));
                    }
                }

                // Nets without pins on their board are skipped, because an empty pin list would
                // give no board to select.
                if (netPins.Count > 0)
                {
                    this.HighlightPins(netPins.AsEnumerable(), true, false);
                }
            }
        }

        /// <summary>
        /// Gets the nets to be shown, including all linked nets if ShowAllLinkedNets is true, or using the given nets.
        /// </summary>
        /// <param name="nets">
        /// The nets to focus on.
        /// </param>
        /// <param name="boardName">
        /// The name of the board.
        /// </param>
        /// <returns>
        /// All the nets to show.
        /// </returns>
        private IEnumerable<NCNet> GetNetsToShow(IEnumerable<NetRef> nets, out string boardName)
        {
            // With ShowAllLinkedNets, each net expands to every member of its super net. Distinct
            // removes repeats when two given nets share a super net. Entries with a null NCNet are
            // skipped in both branches.
            var netsToShow =
                this.m_controller.ShowAllLinkedNets ?
                   (from net in nets
                    where net.NCNet != null
                    from n in this.EnumerateLinkedNets(net.NCNet)
                    select n).Distinct() :
                    from net in nets
                    where net.NCNet != null
                    select net.NCNet;

            // Only one board is handled per call. Nets on any other board are filtered out below,
            // and a null board name makes this return null so callers do nothing.
            boardName = this.m_controller.SelectBoard(
                from n in netsToShow select n.Board.Name);

            if (boardName == null)
            {
                return null;
            }

            // An out parameter cannot be used inside a query or lambda, so it is copied to a local
            // for the filter.
            string localBoardName = boardName;
            var boardNets =
                from n in netsToShow
                where n.Board.Name == localBoardName
                select n;

            return boardNets;
        }

        /// <summary>
        /// Flattens the linked nets to get all related nets.
        /// </summary>
        /// <param name="net">
        /// The net to flatten.
        /// </param>
        /// <returns>
        /// A collection of nets.
        /// </returns>
        private IEnumerable<NCNet> EnumerateLinkedNets(NCNet net)
        {
            // A net that is its own super net stands alone and yields only itself. Otherwise every
            // member of its super net is yielded.
            if (net.SuperNet == net)
            {
                yield return net;
            }
            else
            {
                foreach (NCNet n in (net.SuperNet as NCSuperNet).MemberNets)
                {
                    yield return n;
                }
            }
        }

        /// <summary>
        /// Gets the pin pad and component of the specified pin if it exists.
        /// </summary>
        /// <param name="window">
        /// The window which holds the pin.
        /// </param>
        /// <param name="step">
        /// The step which holds the pin.
        /// </param>
        /// <param name="pin">
        /// The pin to get.
        /// </param>
        /// <param name="component">
        /// The component which contains the pin.
        /// </param>
        /// <returns>
        /// The pad of the specified pin; null otherwise.
        /// </returns>
        private IODBObject GetPinPad(IPCBIWindow window, IStep step, PinRef pin, out ICMPObject component)
        {
            component = null;
            IMatrix matrix = window.GetMatrix();

            // Only the first component whose reference matches is used.
            component =
                (from cmp in step.GetAllCMPObjects()
                 where cmp.Ref == (pin.Device.Reference)
                 select cmp).FirstOrDefault();

            if (component == null)
            {
                return null;
            }

            // A component without this pin number gives no pad.
            IPin iPin = component.GetPin(pin.Pin);

            if (iPin == null)
            {
                return null;
            }

            // The top signal layer is tried before the bottom one, and the first pad found is
            // returned.
            IEnumerable<string> layers = new string[]
                {
                    matrix.GetTopSignalLayer(),
                    matrix.GetBotSignalLayer()
                };

            if (!layers.Any())
            {
                return null;
            }

            foreach (var layer in layers)
            {
                var iLayer = step.GetLayer(layer) as IODBLayer;

                // If a signal layer is not an ODB layer in this step, the search stops with null
                // and the remaining layer is not tried.
                if (iLayer == null)
                {
                    return null;
                }

                var iPad = iPin.GetIPinPad(iLayer, component);
                
                if (iPad != null)
                {
                    return iPad;
                }
            }

            return null;
        }

        /// <summary>
        /// Colours all the pins within the nets in a specific layout viewer linked to XJDebug.
        /// </summary>
        /// <param name="nets">
        /// A enumeration of net object of nets to colour.
        /// </param>
        /// <param name="colour">
        /// colour to colour the pins with.
        /// </param>
        private void ColourPinsInNets(IEnumerable<NetRef> nets, Color colour)
        {
            List<PinRef> netPins = new List<PinRef>();

            foreach (NetRef net in nets)
            {
                if (net.NCNet != null)
                {
                    foreach (NCPin pin in net.NCNet.AllConnectedPins)
                    {
                        // Only pins whose component board matches the net's board are coloured.
                        if (pin.Component.Board.Name == net.Board)
                        {
                            netPins.Add(new PinRef(
                                new DeviceRef(
                                    pin.Component.Board.Name,
                                    pin.Component.Reference),
                                pin.PinNum));
                        }
                    }
                }
            }

            // With no pins there is nothing to pick a board from, so colouring is skipped.
            if (netPins.Count > 0)
            {
                this.ColourPins(netPins.AsEnumerable(), colour);
            }
        }

        /// <summary>
        /// Colours multiple pins in a specific layout window linked to XJDebug.
        /// </summary>
        /// <param name="pins">A enumeration of net descriptions of nets to colour.</param>
        /// <param name="colour">colour to colour the nets with.</param>
        /// <returns>
        /// A value indicating whether or not the nets can be highlighted.
        /// </returns>
        private bool ColourPins(IEnumerable<PinRef> pins, Color colour)
        {
            // The board is chosen from the pins' device boards, and a null choice returns false.
            string boardName = m_controller.SelectBoard(from p in pins select p.Device.BoardName);

            if (boardName == null)
            {
                return false;
            }

            LayoutViewer viewer = this.m_controller.GetViewer(boardName);

            if (viewer != null)
            {
                viewer.ColourPins(pins, colour);
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Colours multiple nets in a specific layout window linked to XJDebug.
        /// </summary>
        /// <param name="boardName">
        /// The name of the board which the nets are on.
        /// </param>
        /// <param name="nets">
        /// A enumeration of net descriptions of nets to colour.
        /// </param>
        /// <param name="colour">
        /// colour to colour the nets with.
        /// </param>
        /// <param name="activateLayers">
        /// A value indicating if the layers should be activated.
        /// </param>
        /// <returns>
        /// A value indicating whether or not any nets were coloured.
        /// </returns>
        private bool ColourNets(string boardName, IEnumerable<string> nets, Color colour, bool activateLayers)
        {
            LayoutViewer viewer = this.m_controller.GetViewer(boardName);

            if (viewer != null)
            {
                viewer.ColorNets(nets, colour, activateLayers);
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
