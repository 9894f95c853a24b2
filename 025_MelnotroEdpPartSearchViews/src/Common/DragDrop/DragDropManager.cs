/*
 * Turns a press-and-move on a registered element into one of four drag-and-drop operations. Views
 * call Initialize once to hook mouse-move and mouse-up on the element, then report presses through
 * LeftMouseButtonDown. When the pointer moves past the system drag threshold while the button is
 * held, StartDragDropAsync picks a handler by source type. Each handler checks that its service is
 * available, asks the source for a request and hands it to the component placer or the supply-data
 * inserter. isMouseDown, selected and mouseDownPoint carry the gesture between these handlers.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion;
using Melnotro.Edp.PartSearch.Engine.Interfaces.PartDataDescriptors;
using Melnotro.Edp.PartSearch.Views.Common.Infrastructure;

namespace Melnotro.Edp.PartSearch.Views.Common.DragDrop
{
    public class DragDropManager
    {
        /// <summary>
        /// Obtained once for the type; the supply-data inserter, by contrast, is fetched on every
        /// drag.
        /// </summary>
        private static readonly IComponentPlacer ComponentPlacer = ServiceFactory.Instance.GetComponentPlacer();

        private bool isMouseDown;
        private DragDropSourceBase selected;
        /// <summary>
        /// Passed into every request as the drag origin; stays null until Initialize runs.
        /// </summary>
        private UIElement sourceElement;
        private Point mouseDownPoint;

        private static ISupplyDataInserter GetSupplyDataInserter()
        {
            return ServiceFactory.Instance.GetSupplyDataInserter();
        }

        /// <summary>
        /// Only move and up are hooked here; presses must arrive through LeftMouseButtonDown.
        /// </summary>
        public void Initialize(FrameworkElement element)
        {
            sourceElement = element;

            Mouse.AddMouseMoveHandler(element, MouseMove);
            Mouse.AddMouseUpHandler(element, MouseUp);
        }

        public void LeftMouseButtonDown(IDragDropInfo info)
        {
            // Ignores double clicks. A missing EventArgs gives a null count, which also differs
            // from 1 and returns.
            if (info.EventArgs?.ClickCount != 1)
            {
                return;
            }
            selected = info.Source;
            isMouseDown = true;
            // Positions are taken relative to the root so they compare with the ones read in
            // MouseMove.
            mouseDownPoint = info.EventArgs.GetPosition(null);
        }

        private async void MouseMove(object sender, MouseEventArgs mouseEventArgs)
        {
            // If the button was released outside the up handler's reach, the pending gesture is
            // dropped here.
            if (isMouseDown && mouseEventArgs.LeftButton != MouseButtonState.Pressed)
            {
                isMouseDown = false;
            }

            if (!isMouseDown) return;

            var mousePos = mouseEventArgs.GetPosition(null);
            // A position of exactly (0,0) is skipped rather than measured against the press point.
            if (mousePos == default(Point))
            {
                return;
            }

            var diff = Point.Subtract(mousePos, mouseDownPoint);

            // With a 4-pixel minimum, a 5-pixel horizontal move starts the drag and a 3-pixel one
            // does not.
            if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                // Cleared before awaiting so later move events cannot start a second drag while
                // this one runs.
                isMouseDown = false;
                await StartDragDropAsync().ConfigureAwait(true);
            }
        }

        private void MouseUp(object sender, MouseEventArgs mouseEventArgs)
        {
            isMouseDown = false;
        }

        private async Task StartDragDropAsync()
        {
            try
            {
                if (selected == null)
                {
                    return;
                }
                // The source's busy indicator stays on until the chosen operation returns or
                // throws.
                using (new BusyScope(selected.BusyIndicator))
                {
                    if (selected is ComponentDragDropSource componentDragDropSource)
                    {
                        await StartComponentDragDropAsync(componentDragDropSource).ConfigureAwait(true);
                    }
                    else if (selected is ParametersDragDropSource parametersDragDropSource)
                    {
                        StartParametersDragDrop(parametersDragDropSource);
                    }
                    else if (selected is SupplierLinksDragDropSource supplierLinksDragDropSource)
                    {
                        StartSupplierLinkDragDrop(supplierLinksDragDropSource);
                    }
                    else if (selected is DatasheetsDragDropSource datasheetsDragDropSource)
                    {
                        StartDatasheetsDragDrop(datasheetsDragDropSource);
                    }
                }
                // Clearing the source makes the next drag wait for a new press.
                selected = null;
            }
            catch (Exception ex)
            {
                // Any failure in the handlers is reported to the user instead of escaping the
                // async void caller.
                ExceptionHelper.ShowException(ex);
            }
        }

        private async Task StartComponentDragDropAsync(ComponentDragDropSource source)
        {
            // The placement check uses the component's VaultGuid before any request is built.
            if (!ComponentPlacer.IsServiceAvailable() ||
                !ComponentPlacer.IsPlacementPossible(source.Component.VaultGuid))
            {
                return;
            }

            var request = source.MakeRequest(sourceElement);
            if (request != null)
            {
                await ComponentPlacer.StartDragAndDropAsync(request).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// This handler and the two that follow share one shape: check the inserter, build a
        /// request, then start the drag only if one was returned.
        /// </summary>
        private void StartParametersDragDrop(ParametersDragDropSource source)
        {
            var supplyDataInserter = GetSupplyDataInserter();
            if (!supplyDataInserter.IsServiceAvailable())
            {
                return;
            }

            var request = source.MakeRequest(sourceElement);
            if (request != null)
            {
                supplyDataInserter.StartDragDrop(request);
            }
        }

        private void StartSupplierLinkDragDrop(SupplierLinksDragDropSource source)
        {
            var supplyDataInserter = GetSupplyDataInserter();
            if (!supplyDataInserter.IsServiceAvailable())
            {
                return;
            }

            var request = source.MakeRequest(sourceElement);
            if (request != null)
            {
                supplyDataInserter.StartDragDrop(request);
            }
        }

        private void StartDatasheetsDragDrop(DatasheetsDragDropSource source)
        {
            var supplyDataInserter = GetSupplyDataInserter();
            if (!supplyDataInserter.IsServiceAvailable())
            {
                return;
            }

            var request = source.MakeRequest(sourceElement);
            if (request != null)
            {
                supplyDataInserter.StartDragDrop(request);
            }
        }
    }
}
