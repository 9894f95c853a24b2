/*
 * Declares the contract for handling a set of layout viewers addressed by board name. Callers can
 * check whether viewers are available or already exist, open and close them, and build embedded
 * viewers from a directory. Pins, nets and devices each have Select, AddToSelection and Deselect
 * members that take one reference or a sequence. Colour, title, view refresh, transparency and
 * clearing the selection are set per board. Two events let listeners follow viewer activation and
 * changes to the linked-nets setting.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using MELMELIA.Controls.Forms;
using MELMELIA.ProjectClasses;

namespace MELMELIA.Controls.PCBInvestigator
{
    public interface ILayoutViewerCollectionController
    {
        LayoutViewerSettings Settings { get; set; }

        bool LayoutViewerAvailable();

        bool LayoutViewerAvailable(string boardName);

        bool LayoutViewerExists(string boardName);

        void DisplayLayoutViewer(string boardName, bool itemSelected);

        void CloseLayoutViewer(string boardName);

        void CloseAllLayoutViewers();

        /// <summary>
        /// Gives two results: the returned sequence, and the pack file entries through the out
        /// parameter; the token lets a caller cancel the work.
        /// </summary>
        IEnumerable<string> CreateEmbeddedViewers(string directory, CancellationToken ct, out IEnumerable<PackFileEntry> entries);

        bool ShowAllLinkedNets {get; set; }

        event EventHandler ShowAllLinkedNetsChanged;

        void Select(PinRef pinDesc);

        void Select(IEnumerable<PinRef> pinDesc);

        void Select(NetRef netDesc, bool displayComponents);

        /// <summary>
        /// This is the only Select overload with a clearSelection flag, so the caller decides on
        /// each call whether the earlier selection is kept.
        /// </summary>
        void Select(IEnumerable<NetRef> nets, bool displayComponents, bool clearSelection);

        void Select(DeviceRef deviceDesc);

        void Select(IEnumerable<DeviceRef> deviceDesc);

        void AddToSelection(PinRef pinDesc);

        void AddToSelection(IEnumerable<PinRef> pins);

        void AddToSelection(NetRef netDesc, bool displayComponents);

        void AddToSelection(DeviceRef deviceDesc);

        void AddToSelection(IEnumerable<DeviceRef> devices);

        void Deselect(IEnumerable<NetRef> nets);

        void Deselect(IEnumerable<DeviceRef> devices);

        void Deselect(IEnumerable<PinRef> pins);

        void ClearSelection(string boardName);

        void SetNetColour(string boardName, IEnumerable<NetRef> nets, System.Drawing.Color colour,
            bool displayComponents, bool activateLayers);

        void ResetColorSettings(string boardName);

        /// <summary>
        /// Sets a View Title for all active views
        /// </summary>
        /// <param name="boardName">The name of the board to edit</param>
        /// <param name="add">Any additional text to add to the formrmatted title</param>
        void SetViewTitle(string boardName, string add);

        void UpdateView(string boardName);

        /// <summary>
        /// Takes a sequence of board names and returns one string, so a caller can choose a single
        /// board from several.
        /// </summary>
        string SelectBoard(IEnumerable<string> boards);

        event EventHandler ViewerActivated;

        bool AnyActivated { get; }

        void ChangeDisplayTransparency(string boardName, int cmps, int nets);
    }
}
