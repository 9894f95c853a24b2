using System;
using System.Windows.Forms;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.CircuitView
{
    /// <summary>
    /// Handles circuit-view requests that arrive by name or URL.
    /// </summary>
    public interface ICircuitViewManager
    {
        /// <summary>
        /// Returns the path for the project which is loaded in the correct order of project, 
        /// variant or piggy back board.
        /// </summary>
        string ProjectPath { get; }

        /// <summary>
        /// Returns the value for whether the user wants to view in current variant or base project
        /// </summary>
        bool ViewInCurrentVariant { get; set; }

        /// <summary>
        /// Goto Net
        /// </summary>
        /// <param name="netDescription">Net Name</param>
        /// <returns>true if the goto was successful</returns>
        (bool Success, Error Error) GotoNet(string netDescription);

        /// <summary>
        /// Gets a the Device ContextMenuStrip
        /// </summary>
        /// <param name="component">Device to check</param>
        /// <param name="error">returns an error object filled in if an error occurred</param>
        /// <returns>ContextMenuStrip for the device</returns>
        ContextMenuStrip GetDeviceContextMenu(string component, out Error error);

        /// <summary> 
        /// Gets a the Net ContextMenuStrip
        /// </summary>
        /// <param name="netNames">Nets to check</param>
        /// <param name="error">returns an error object filled in if an error occurred</param>
        /// <returns>ContextMenuStrip for the Net</returns>
        ContextMenuStrip GetNetContextMenu(string netNames, out Error error);

        /// <summary>
        /// Gets a the Pin ContextMenuStrip
        /// </summary>
        /// <param name="pin">Pin to check</param>
        /// <param name="error">returns an error object filled in if an error occurred</param>
        /// <returns>ContextMenuStrip for the Pin</returns>
        ContextMenuStrip GetPinContextMenu(string pin, out Error error);

        /// <summary>
        /// Goto Url
        /// </summary>
        /// <param name="url">url to process</param>
        /// <returns>true if the goto was successful</returns>
        (bool Success, Error Error) HandleUrl(Uri url);
    }
}
