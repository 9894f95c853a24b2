/*
 * A bus access source for a numbered pin on a JTAG device; the PinSource base stores the pin and
 * handles resolving and detaching.
 */
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    public class JtagPinSource : PinSource
    {
        public JtagPinSource(JtagDeviceRef device, string pinNum)
            : base(new PinRef(device, pinNum))
        { }

        public override BusAccessSourceType BusAccessSourceType => BusAccessSourceType.JtagPin;

        public override string ToString()
        {
            return string.Format("JTAG Pin: {0}", this.Pin);
        }
    }
}
