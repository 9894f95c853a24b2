/*
 * Implements the collection controller interface with no viewer behind it. Availability and
 * existence checks return false; display, close, selection, colouring, title and plugin calls do
 * nothing; and the asynchronous methods return already-completed tasks. It is registered as a
 * single instance. The availability, display, close and selection members are virtual, so a
 * subclass can give some of them behaviour while the rest stay inert.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.LayoutViewer.Controllers
{
    [Lifetime(Lifetime.SingleInstance)]
    public class NullLayoutViewerCollectionController : ILayoutViewerCollectionController
    {
        /// <summary>
        /// Never assigned here, so it stays null unless a caller sets it.
        /// </summary>
        public LayoutViewerSettings Settings { get; set; }

        public virtual bool LayoutViewerAvailable() => false;

        public virtual bool LayoutViewerAvailable(string boardName) => false;

        public virtual bool LayoutViewerExists(string boardName) => false;

        public virtual void DisplayLayoutViewer(string boardName, bool itemSelected, Action successAction, Func<Task> successTask) {}

        public virtual void DisplayLayoutViewer() { }

        public virtual void CloseLayoutViewer(string boardName) { }

        public virtual void CloseAllLayoutViewers() { }

        /// <summary>
        /// Completes at once, since no viewer is ever open.
        /// </summary>
        public Task WaitForFullCloseCompletionAsync() => Task.CompletedTask;

        public bool AnyActivated => false;

        public virtual void Select(IEnumerable<PinRef> pins) { }

        public virtual void Select(IEnumerable<NetRef> nets, bool displayComponents) { }

        public virtual void Select(IEnumerable<DeviceRef> devices) { }

        public virtual void AddToSelection(IEnumerable<PinRef> pins) { }

        public virtual void AddToSelection(IEnumerable<NetRef> nets, bool displayComponents) { }

        public virtual void AddToSelection(IEnumerable<DeviceRef> devices) { }

        public virtual void Deselect(IEnumerable<NetRef> nets) { }

        public virtual void Deselect(IEnumerable<DeviceRef> devices) { }

        public virtual void Deselect(IEnumerable<PinRef> pins) { }

        public virtual void ClearSelection(string boardName) { }

        public void SetComponentColours(string boardName, Color colour, DFTView dftView) { }

        public Task SetNetColourAsync(string boardName, IEnumerable<NetRef> nets, Color colour, bool displayComponents, bool activateLayers, bool highlight) => Task.CompletedTask;

        /// <summary>
        /// highlight defaults to false here but to true in LayoutViewerCollectionController.
        /// </summary>
        public Task SetPinColourAsync(string boardName, IEnumerable<NCPin> pins, Color colour, DFTView view, bool highlight = false) => Task.CompletedTask;

        public void SetViewTitle(string boardName, string add) { }

        public void UpdateView(string boardName) { }

        /// <summary>
        /// Returns an empty string rather than the null that
        /// LayoutViewerCollectionController.SelectBoard gives when no board is chosen.
        /// </summary>
        public string SelectBoard(IEnumerable<string> boards, bool userSelectedElements = false) => "";

        public void ResetColorSettings(string boardName, bool clearHighlights = false) { }

        public void OpacifyAll(string boardName) { }

        public void AddPlugin(string boardName, ILayoutViewerPlugin plugin) { }

        public void RemovePlugin(string boardName) { }

        /// <summary>
        /// Plugin calls are ignored, so no board ever reports an active plugin.
        /// </summary>
        public bool HasActivePlugin(string boardName) => false;
    }
}
