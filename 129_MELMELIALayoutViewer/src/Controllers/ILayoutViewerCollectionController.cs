using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using MELMELIA.Common;
using MELMELIA.Controls.Threading;
using MELMELIA.Hwif;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.LayoutViewer.PresentationLayer;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.LayoutViewer.Controllers
{
    /// <summary>Implemented by LayoutViewerCollectionController, NullLayoutViewerCollectionController.</summary>
    public interface ILayoutViewerCollectionController
    {
        LayoutViewerSettings Settings { get; }
        void OpacifyAll(string boardName);
        void ClearSelection(string boardName);
        void CloseAllLayoutViewers();
        void DisplayLayoutViewer();
        bool LayoutViewerAvailable(string boardName);
        bool LayoutViewerExists(string boardName);
        void AddToSelection(IEnumerable<PinRef> pins);
        void AddToSelection(IEnumerable<NetRef> nets, bool displayComponents);
        void AddToSelection(IEnumerable<DeviceRef> devices);
        void Select(IEnumerable<PinRef> pins);
        void Select(IEnumerable<NetRef> nets, bool displayComponents);
        void Select(IEnumerable<DeviceRef> devices);
        void Deselect(IEnumerable<NetRef> nets);
        void Deselect(IEnumerable<DeviceRef> devices);
        void Deselect(IEnumerable<PinRef> pins);
        void SetComponentColours(string board, System.Drawing.Color colour, DFTView dftView);
        void UpdateView(string boardName);
    }
}
