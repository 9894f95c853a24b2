using System;
using System.Collections.Generic;
using MELMELIA.Hwif;
using MELMELIA.PinMap.Sequences;


namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Hardware control for a runtime. Resources can be handed to another process through TakeBack
    /// and Teleport.
    /// </summary>
    public interface IRuntimeHardwareInteraction
    {
        /// <summary>
        /// Event when an async error is known of.
        /// Generally, these need not be handled,
        /// although TDR/TDO suspension should if possible.
        /// </summary>
        event EventHandler<AsyncHardwareErrorEventArgs> AsyncError;

        /// <summary>
        /// ButtonPressed event handlers get called when
        /// we read a button pressed event.
        /// </summary>
        event EventHandler ButtonPressed;

        /// <summary>
        /// Controls the LEDs on the board
        /// </summary>
        ILedControl Leds { get; }

        /// <summary>
        /// For internal use only
        /// </summary>
        void Disable();

        /// <summary>
        /// Closes hardware and releases communication interface being used
        /// </summary>
        void Release ();


        /// <summary>
        /// Stash hardware resources for use by another MELMELIA application.
        /// </summary>
        /// <param name="permanent">
        /// If true, the return object is intended to
        /// be treated as a serialisable value which
        /// can be Teleport()ed to another PC/process.
        /// </param>
        /// <returns>
        /// Some information that can be given to
        /// TakeBack() to recover the hardware resources
        /// that were held by this object.
        /// 
        /// Can be serialised and sent to another
        /// program/process/PC if permanent == true.
        /// </returns>
        ITeleportData TakeBack(bool permanent, uint targetProcessId = 0);

        /// <summary>
        /// Obtain hardware resources held by another MELMELIA application.
        /// </summary>
        /// <param name="teleportData">
        /// The data returned by a call to TakeBack() with
        /// permanent == true, potentially after being
        /// serialised and transferred to another PC.
        /// </param>
        void Teleport(ITeleportData teleportData);

        /// <summary>
        /// Opens the hardware again after Release or after access to it was lost.
        /// </summary>
        void ReOpen();

        /// <summary>
        /// Tries to re-open hardware, if attempting
        /// to state.Disflush(), connecttest.write(), or
        /// connecttest.read() with an error code of
        /// INACCESSIBLE_USB_DEVICE (-2016)
        /// </summary>
        void ReOpenIfCanNotAccess();

        /// <summary>
        /// Run a pinmap sequence
        /// </summary>
        /// <param name="sequence">the sequence name</param>
        void RunSequence(string sequence);

        /// <summary>
        /// Resets the JTAG state machine using TMS.
        /// </summary>
        void TmsReset();

        /// <summary>
        /// Set and/or reset pins.
        /// </summary>
        /// <param name="steps">the steps in the version to be run</param>
        void SetPins(IEnumerable<SetStep> steps);
    }
}
