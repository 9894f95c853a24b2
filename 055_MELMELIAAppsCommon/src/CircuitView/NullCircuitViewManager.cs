/*
 * Circuit view manager that does nothing. The project path is empty, and the variant flag always
 * reads false and drops writes. Every context menu is a new empty strip with a null error, and
 * GotoNet and HandleUrl report success without acting.
 */
using System;
using System.Windows.Forms;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.CircuitView
{
    internal class NullCircuitViewManager : ICircuitViewManager
    {
        public string ProjectPath
        {
            get
            {
                return string.Empty;
            }
        }

        public bool ViewInCurrentVariant
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        public ContextMenuStrip GetDeviceContextMenu(string component, out Error error)
        {
            return GetEmptyContextMenu(out error);
        }

        public ContextMenuStrip GetNetContextMenu(string netNames, out Error error)
        {
            return GetEmptyContextMenu(out error);
        }

        public ContextMenuStrip GetPinContextMenu(string pin, out Error error)
        {
            return GetEmptyContextMenu(out error);
        }

        public (bool Success, Error Error) GotoNet(string netDescription)
        {
            return (true, null);
        }

        public (bool Success, Error Error) HandleUrl(Uri url)
        {
            return (true, null);
        }

        /// <summary>
        /// Each call builds a fresh strip, so disposing one menu has no effect on later calls.
        /// </summary>
        private ContextMenuStrip GetEmptyContextMenu(out Error error)
        {
            error = null;
            return new ContextMenuStrip();
        }
    }
}
