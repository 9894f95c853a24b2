using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MELMELIA.LayoutViewer.Controllers;
using MELMELIA.ProjectClasses;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Routes selection, deselection and colouring requests to the layout viewer controller of the
    /// board concerned, showing that board first where needed.
    /// </summary>
    internal class Selector : ISelector
    {
        public Selector(LayoutViewerCollectionController layoutViewerCollectionController)
        {
            _LayoutViewerControllerCollection = layoutViewerCollectionController;
        }

        // Summary:
        //     Devices will be added to the current selection using zoom and pan appropriate to
        //     the new selection.
        //
        // Parameters:
        //   devices:
        //     Devices to add to the selection.
        public void AddToSelection(IEnumerable<DeviceRef> devices)
        {
            // Passing false keeps the current device selection, so these devices are added to it
            // rather than replacing it.
            HighlightDevices(devices, false);
        }

        // Summary:
        //     Pins will be added to the current selection using zoom and pan appropriate to the
        //     new selection.
        //
        // Parameters:
        //   pins:
        //     Pins to add to the selection.
        public void AddToSelection(IEnumerable<PinRef> pins)
        {
            // clearSelection false keeps existing pins selected; select true marks these pins as
            // selected.
            HighlightPins(pins, false, true);
        }

        // Summary:
        //     Nets will be added to the current selection using zoom and pan appropriate to the
        //     new selection.
        //
        // Parameters:
        //   nets:
        //     Nets to add to the selection.
        //
        //   displayComponents:
        //     True if associated components should also be displayed.
        public void AddToSelection(IEnumerable<NetRef> nets, bool displayComponents)
        {
            // Passing false for clearSelection keeps the nets already selected.
            HighlightNets(nets, false, displayComponents);
        }

        // Summary:
        //     Clears the current selection.
        //
        // Parameters:
        //   boardName:
        //     The board whose selection should be cleared.
        public void ClearSelection(string boardName)
        {
            var controller = _LayoutViewerControllerCollection.GetController(boardName);
            // A board with no controller is silently skipped, as in the colour methods.
            controller?.ClearSelection();
        }

        // Helper method to generate a callback action to be called after the board has been refreshed.
        private System.Action OnSuccess(string boardName, System.Func<Task> task) => () =>
        {
            // The controller is fetched again when the callback runs rather than captured now, so
            // it is the one current after the board has been displayed.
            var controller = _LayoutViewerControllerCollection.GetController(boardName);
            controller.BeginTask(task);
        };

        // Summary:
        //     Deselects the specified devices.
        //
        //     This will show the first specified device board if necessary.
        //
        // Parameters:
        //   devices:
        //     Devices in the current selection to deselect.
        public void Deselect(IEnumerable<DeviceRef> devices)
        {
            // Only one board is shown at a time; devices on other boards are ignored by
            // ClearDevicesAsync only if the controller filters them, since the full list is
            // passed.
            var boardName = _LayoutViewerControllerCollection.SelectBoard(devices.Select(n => n.BoardName), true);
            // A null board name means no board could be chosen, so nothing is displayed or queued.
            if (boardName == null)
                return;

            // display the board, starting a task to deselect the specified devices
            _LayoutViewerControllerCollection.DisplayLayoutViewer(boardName,
                                                                  true,
                                                                  OnSuccess(boardName, async () =>
                                                                  {
                                                                      var controller = _LayoutViewerControllerCollection.GetController(boardName);
                                                                      await controller.ClearDevicesAsync(devices);
                                                                  }));
        }

        // Summary:
        //     Deselects the specified nets.
        //
        //     This will show the first specified net board if necessary.
        //
        // Parameters:
        //   nets:
        //     Nets in the current selection to deselect.
        public void Deselect(IEnumerable<NetRef> nets)
        {
            // Nets are expanded and filtered to a single board before anything is displayed.
            var (ncNets, boardName) = GetNetsToShow(nets);
            if (ncNets == null)
                return;

            // display board components and start a task to deselect the specified nets
            _LayoutViewerControllerCollection.DisplayLayoutViewer(boardName,
                                                                  true,
                                                                  OnSuccess(boardName, async () =>
                                                                  {
                                                                      var controller = _LayoutViewerControllerCollection.GetController(boardName);
                                                                      await controller.ClearNetsAsync(ncNets);
                                                                  }));
        }

        // Summary:
        //     Deselects the specified pins.
        //
        //     This will show first specified selected pin board if necessary.
        //
        // Parameters:
        //   pins:
        //     Pins in the current selection to deselect.
        public void Deselect(IEnumerable<PinRef> pins)
        {
            // Deselecting pins reuses the highlight path with select false, so the board is shown
            // and the pins cleared without clearing the rest of the selection.
            HighlightPins(pins, false, false);
        }

        // Resets the rendering colours; the highlights can optionally be cleared.
        public void ResetColorSettings(string boardName, bool clearHighlights)
        {
            var controller = _LayoutViewerControllerCollection.GetController(boardName);
            // A board with no controller is silently skipped.
            controller?.ResetColours(clearHighlights);
        }

        // Summary:
        //     Devices in the current selection will be cleared and specified devices will be selected,
        //     zooming and panning apprpriately.
        //
        //     The specified devices will become visible, which if necessary may cause a change in
        //     displayed board.
        //
        // Parameters:
        //   devices:
        //     Devices to select, cancelling the current selection.
        public void Select(IEnumerable<DeviceRef> devices)
        {
            // clear defaults to true, so the current device selection is replaced.
            HighlightDevices(devices);
        }

        // Summary:
        //     Nets in the current selection will be cleared and specified nets will be selected, zooming
        //     and panning appropriately.
        //
        //     The specified nets will become visible, which if necessary may cause a change in displayed
        //     board.
        //
        // Parameters:
        //   nets:
        //     Nets to select, cancelling the current selection.
        //
        //   displayComponents:
        //     True if component features should also be displayed.
        public void Select(IEnumerable<NetRef> nets, bool displayComponents)
        {
            HighlightNets(nets, true, displayComponents);
        }

        // Summary:
        //     Pins in the current selection will be cleared and specified pins will be selected,
        //     zooming and panning apprpriately.
        //
        //     The specified pins will become visible, which if necessary may cause a change in
        //     displayed board.
        //
        // Parameters:
        //   pins:
        //     Pins to select, cancelling the current selection.
        public void Select(IEnumerable<PinRef> pins)
        {
            // Both flags true: the existing selection is cleared and these pins become selected.
            HighlightPins(pins, true, true);
        }

        /// <summary>
        /// Shows the board holding the first chosen pins, then queues the pin display on that
        /// board's controller.
        /// </summary>
        private void HighlightPins(IEnumerable<PinRef> pins, bool clearSelection, bool select)
        {
            var boardName = _LayoutViewerControllerCollection.SelectBoard(pins.Select(p => p.Device.BoardName), true);
            if (boardName == null)
                return;

            // Only pins on the chosen board are passed on; pins on other boards are dropped. The
            // query is deferred and is evaluated when the task runs.
            var boardPins = pins.Where(p => p.Device.BoardName == boardName);
            _LayoutViewerControllerCollection.DisplayLayoutViewer(boardName,
                                                                  true,
                                                                  OnSuccess(boardName, async () =>
                                                                  {
                                                                      var controller = _LayoutViewerControllerCollection.GetController(boardName);
                                                                      // select chooses selecting or deselecting;
                                                                      // clearSelection decides whether the previous
                                                                      // selection is dropped first.
                                                                      await controller.DisplayPinsAsync(boardPins, select, clearSelection);
                                                                  }));
        }

        // Sets the pin(s) colour for the specified layout viewer.
        public async Task SetPinColoursAsync(string boardName, IEnumerable<NetClasses.NCPin> ncPins, System.Drawing.Color colour, bool highlight, DFTView view)
        {
            var controller = _LayoutViewerControllerCollection.GetController(boardName);
            // Returns a completed task without colouring when the board has no controller.
            if (controller != null)
                await controller.ColourPinsAsync(ncPins, colour, highlight, view);
        }

        // Sets the net(s) colour for the specified layout viewer.
        public async Task SetNetColourAsync(string boardName, IEnumerable<NetRef> nets, System.Drawing.Color colour, bool displayComponents, bool activateLayers, bool highlight)
        {
            var controller = _LayoutViewerControllerCollection.GetController(boardName);
            if (controller != null)
            {
                // Null NCNet values are passed through here, unlike GetNetsToShow, which filters
                // them out.
                var ncNets = nets.Select(n => n.NCNet);
                await controller.ColourNetsAsync(ncNets, colour, displayComponents, activateLayers, highlight);
            }
        }

        // Summary:
        //     Colours all the components in the specified layer on the specified board.
        //
        // Parameters:
        //   boardName:
        //     Name of the board.
        //
        //   layer:
        //     Name of layer.
        //
        //   colour:
        //     Colour to use to highlight components.
        public void SetComponentColours(string boardName, string layer, System.Drawing.Color colour)
        {
            var controller = _LayoutViewerControllerCollection.GetController(boardName);
            controller?.SetComponentColours(layer, colour);
        }

        // Show devices, deselect, then select boundaries are pushed to the controller
        private void HighlightDevices(IEnumerable<DeviceRef> devices, bool clear = true)
        {
            // SelectBoard picks one board from the device board names; the true argument is passed
            // to every SelectBoard call here.
            var boardName = _LayoutViewerControllerCollection.SelectBoard(devices.Select(n => n.BoardName), true);
            if (boardName == null)
                return;

            _LayoutViewerControllerCollection.DisplayLayoutViewer(boardName,
                                                                  true,
                                                                  OnSuccess(boardName, async () =>
                                                                  {
                                                                      var controller = _LayoutViewerControllerCollection.GetController(boardName);
                                                                      // Devices on other boards are filtered out, and only
                                                                      // their references are sent to the controller.
                                                                      var refs = devices.Where(d => d.BoardName == boardName).Select(d => d.Reference);
                                                                      await controller.DisplayDevicesAsync(refs, clear);
                                                                  }));
        }


        // Show nets, deselect, then select boundaries are pushed to the controller
        private void HighlightNets(IEnumerable<NetRef> nets, bool clearSelection, bool displayComponents)
        {
            // A null net list means no board could be chosen, so nothing is shown.
            var (ncNets, boardName) = GetNetsToShow(nets);
            if (ncNets == null)
                return;

            _LayoutViewerControllerCollection.DisplayLayoutViewer(boardName,
                                                                  true,
                                                                  OnSuccess(boardName, async () =>
                                                                  {
                                                                      var controller = _LayoutViewerControllerCollection.GetController(boardName);
                                                                      await controller.DisplayNetsAsync(ncNets, clearSelection, displayComponents);
                                                                  }));
        }

        // Returns the NCNets appropriate for the current setting of ShowLinkedNets and the name of
        // the board including them.
        private (IEnumerable<NetClasses.NCNet> nets, string boardName) GetNetsToShow(IEnumerable<NetRef> nets)
        {
            // default list derived from net/net segment descriptors
            var ncNets = nets.Where(n => n.NCNet != null)
                             .Select(n => n.NCNet)
                             .Distinct();

            // expand to the member nets of any super nets
            if (_LayoutViewerControllerCollection.Settings.ShowLinkedNets)
                ncNets = ncNets.Select(EnumerateLinkedNets)
                               .SelectMany(x => x);

            // Distinct runs again because member nets from different super nets, or a net given
            // both directly and via its super net, can repeat.
            ncNets = ncNets.Distinct();

            // select one board to display containing the nets
            var boardName = _LayoutViewerControllerCollection.SelectBoard(ncNets.Select(n => n.Board.Name),
                                                                          true);
            // Both tuple parts are null together, so callers only test the nets.
            if (boardName == null)
                return (null, null);

            // get the nets for this board
            var boardNets = ncNets.Where(n => n.Board.Name == boardName);

            // The returned sequence is deferred and is re-evaluated each time it is enumerated.
            return (boardNets, boardName);
        }

        // Helper method: returns the provided net, or all its constituent nets if it is a super net
        private IEnumerable<NetClasses.NCNet> EnumerateLinkedNets(NetClasses.NCNet net)
        {
            // A net whose SuperNet is itself stands alone and is yielded unchanged.
            if (net.SuperNet == net)
                yield return net;
            else
            {
                // Any other net is assumed to have an NCSuperNet as its SuperNet; a different type
                // makes the cast null and the access throw.
                var memberNets = (net.SuperNet as NetClasses.NCSuperNet).MemberNets;
                foreach (var n in memberNets)
                    yield return n;
            }
        }

        private readonly LayoutViewerCollectionController _LayoutViewerControllerCollection;
    }
}
