using PCBI.Automation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Controls.PCBInvestigator
{
    /// <summary>
    /// Provides a non-functional layout viewer interface. Does nothing the layout viewer cannot be used.
    /// 
    /// We need to "stub" out the layout viewer so that onboard users can use the application too.
    /// </summary>
    public class NullLayoutViewerCollectionController : ILayoutViewerCollectionController
    {
        /// <summary>
        /// Stored and returned unchanged. Nothing in this class reads it.
        /// </summary>
        public LayoutViewerSettings Settings { get; set; }

        /// <summary>
        /// Always false, so callers can check availability and skip viewer work without testing for
        /// this type.
        /// </summary>
        public virtual bool LayoutViewerAvailable()
        {
            return false;
        }

        public virtual bool LayoutViewerAvailable(string boardName)
        {
            return false;
        }

        public virtual bool LayoutViewerExists(string boardName)
        {
            return false;
        }

        public virtual void DisplayLayoutViewer(string boardName, bool itemSelected)
        {

        }

        public virtual void CloseLayoutViewer(string boardName)
        {
            
        }

        public virtual void CloseAllLayoutViewers()
        {
            
        }

        /// <summary>
        /// Returns empty, non-null collections so callers can enumerate without a null check. The
        /// token is ignored.
        /// </summary>
        public virtual IEnumerable<string> CreateEmbeddedViewers(string directory, CancellationToken ct, out IEnumerable<PackFileEntry> entries)
        {
            entries = new List<PackFileEntry>();
            return new List<string>();
        }

        /// <summary>
        /// Determines whether all linked nets shouyld be shown or just the nets on the board.
        /// </summary>
        public virtual bool ShowAllLinkedNets { get; set; }
        /// <summary>
        /// Occurs when the <see cref="ShowAllLinkedNets"/> property changes.
        /// </summary>
        public event EventHandler ShowAllLinkedNetsChanged;

        /// <summary>
        /// Occurs when any of the contained viewer become active
        /// </summary>
        public event EventHandler ViewerActivated;

        /// <summary>
        /// Gets a boolean flag that determines whether or not any of the contained viewers is active.
        /// </summary>
        public bool AnyActivated
        {
            // Always false, because no viewer ever exists to become active.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// All selection, deselection and display members below do nothing by design. This lets
        /// callers invoke them unconditionally.
        /// </summary>
        public virtual void Select(PinRef pinDesc)
        {
            
        }

        public virtual void Select(IEnumerable<PinRef> pinDesc)
        {

        }

        public virtual void Select(NetRef netDesc, bool displayComponents)
        {
            
        }

        public virtual void Select(IEnumerable<NetRef> nets, bool displayComponents, bool clearSelection)
        {
            
        }

        public virtual void Select(DeviceRef deviceDesc)
        {
            
        }

        public virtual void Select(IEnumerable<DeviceRef> deviceDesc)
        {

        }

        public virtual void AddToSelection(PinRef pinDesc)
        {
            
        }

        public virtual void AddToSelection(IEnumerable<PinRef> pins)
        {

        }

        public virtual void AddToSelection(NetRef netDesc, bool displayComponents)
        {
            
        }

        public virtual void AddToSelection(DeviceRef deviceDesc)
        {
            
        }

        public virtual void AddToSelection(IEnumerable<DeviceRef> devices)
        {
            
        }

        public virtual void Deselect(IEnumerable<NetRef> nets)
        {
            
        }

        public virtual void Deselect(IEnumerable<DeviceRef> devices)
        {
            
        }

        public virtual void Deselect(IEnumerable<PinRef> pins)
        {
            
        }

        public virtual void ClearSelection(string boardName)
        {
            
        }

        /// <summary>
        /// These members are not virtual, unlike the selection members, so a subclass cannot
        /// override them.
        /// </summary>
        public void SetNetColour(string boardName, IEnumerable<NetRef> nets, Color colour, bool displayComponents, bool activateLayers)
        {

        }

        public void SetViewTitle(string boardName, string add)
        {
            
        }

        public void UpdateView(string boardName)
        {
            
        }

        /// <summary>
        /// Returns an empty string rather than null, so callers get no board name without a null
        /// result.
        /// </summary>
        public string SelectBoard(IEnumerable<string> boards)
        {
            return "";
        }

        public void ApplyColorSettings(string boardName)
        {

        }

        public void ResetColorSettings(string boardName)
        {
            
        }

        public void ChangeDisplayTransparency(string boardName, int cmps, int nets)
        {
        }
    }
}
