using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Controls.GridModel;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    /// <summary>
    /// Public interface for constant pin functions.
    /// </summary>
    public interface IConstantPinController
    {

        /// <summary>
        /// Raised after constant pins are added, edited or removed.
        /// </summary>
        event EventHandler<ConstantPinsChangedEventArgs> ConstantPinsChanged;
        /// <summary>
        /// Errors are reported here rather than thrown.
        /// </summary>
        event EventHandler<ErrorMessageEventArgs> ShowErrors;

        /// <summary>
        /// Get a list of all constant pin descriptors.
        /// </summary>
        List<ConstantPinDescriptor> GetConstantPinDescriptors();

        /// <summary>
        /// Get the constant pin data in model form.
        /// </summary>
        /// <param name="ordering">determines the ordering for the rows, or null (default) for natural ordering</param>
        ModelGridModel GetModel(IComparer<string> ordering = null);

        /// <summary>
        /// Add a list of constant pins to the project. Update the TOP list view.
        /// </summary>
        /// <param name="descriptors">A collection of connection tests to add.</param>
        void AddConstantPins(List<ConstantPinDescriptor> descriptors);

        /// <summary>
        /// Edit an existing constant pin in the project. Update the TOP list view.
        /// </summary>
        /// <param name="constPinDescriptor">The constant pin to edit.</param>
        /// <param name="newState">The new device state.</param>
        /// <param name="newNote">The new note.</param>
        /// <param name="newEnabled">The new enabled state.</param>
        /// <param name="refreshScreen">Whether the constant pin list on the parent form should be refreshed.</param>
        void EditConstantPin(ConstantPinDescriptor constPinDescriptor, DriveValue newState, string newNote, bool newEnabled, bool refreshScreen);

        /// <summary>
        /// Edit a list of constant pins in the project.
        /// </summary>
        /// <param name="oldConstPinDescriptors">The current constant pins to edit.</param>
        /// <param name="newConstPinDescriptors">The conditions to set the constant pins to.</param>
        void EditConstantPins(List<ConstantPinDescriptor> oldConstPinDescriptors, List<ConstantPinDescriptor> newConstPinDescriptors);

        /// <summary>
        /// Remove a constant pin from the project. Update the TOP list view.
        /// </summary>
        /// <param name="constantPinDescriptors">The list of constant pins to remove.</param>
        void RemoveConstantPins(List<ConstantPinDescriptor> constantPinDescriptors);

        /// <summary>
        /// Remove all constant pins in the project. Update the TOP list view.
        /// </summary>
        void ClearConstantPins();

        /// <summary>
        /// Add constant pins for a device pin. Update the TOP list view.
        /// </summary>
        /// <param name="deviceDescriptor">The device to add pins for.</param>
        /// <param name="driveValue">The drive value to use.</param>
        void AddConstantDevice(DeviceDescriptor deviceDescriptor, DriveValue driveValue, string note, bool enabled);

        /// <summary>
        /// Reloads the constant pins from the project.
        /// </summary>
        void RefreshConstantPins();
    }
}
