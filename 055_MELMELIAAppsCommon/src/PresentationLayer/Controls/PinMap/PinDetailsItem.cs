/*
 * Bit flags naming the editable details shown for a pin. Each member except None carries a
 * PinDetailText attribute that holds a display label and a help description.
 */
using System;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Every value is a distinct power of two, so details combine with bitwise OR; PinType |
    /// SlewRate is 1 + 16 = 17, and HasFlag on 17 finds both.
    /// </summary>
    [Flags] public enum PinDetailsItem
    {
        /// <summary>
        /// Zero sets no bit, so it stands for no details; it is the only member with no
        /// PinDetailText attribute.
        /// </summary>
        None = 0,
        [PinDetailText("Type", "Selects the functionality to be used for the chosen pin.")]
        PinType = 1,
        [PinDetailText("Lock during autodetect", "Ticking this box will prevent autodetection from changing this pin's type.")]
        LockTypeDuringAutoDetect = 1 << 1,
        [PinDetailText("Measured voltage", "The voltage present on the pin when measuring is active.")]
        MeasuredVoltage = 1 << 2,
        [PinDetailText("High Drive", "High Drive is for parallel terminated signals, while Low Drive is for unterminated signals.")]
        HighDrive = 1 << 3,
        [PinDetailText("Slew rate", "Selects the slew rate for pins being used as output pins.")]
        SlewRate = 1 << 4,
        [PinDetailText("Target termination", "Selects the drive strength for the output pin based on the termination of the signal.")]
        DriveStrength = 1 << 5,
        [PinDetailText("TCK", "Selects which TCK signal will be associated with the chosen TDI signal.")]
        TdiTckDriver = 1 << 6,
        [PinDetailText("TMS", "Selects which TCK signal will be associated with the chosen TDI signal.")]
        TdiTmsDriver = 1 << 7,
        [PinDetailText("Input voltage", "Determines which input voltage ranges will be recognised as logic 0 and logic 1.")]
        InputVoltage = 1 << 8,
        [PinDetailText("PIO Name", "Specifies the name to be used when referring to this PIO pin throughout the system.\n\nThe name must only contain the letters A-Z, the digits 0-9 and underscores, and cannot start with a digit.\nPIO names must not contain spaces, or be identical to another PIO pin name or an XJEase keyword.")]
        PioName = 1 << 9,
        /// <summary>
        /// The highest bit in use is 1 &lt;&lt; 10 = 1024, so all current values fit in the low 11
        /// bits of the int.
        /// </summary>
        [PinDetailText("Initial frequency (MHz)", "Determines the initial frequency output on the oscillator output pin, in MHz.")]
        SigGenInitialFreq = 1 << 10,
    }
}
