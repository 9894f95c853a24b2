using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    /// <summary>
    /// Abstract base for bus access sources that point at one device pin. It holds the PinRef,
    /// exposes its pin number and device, and forwards resolving and detaching to it.
    /// </summary>
    public abstract class PinSource : BusAccessSource
    {
        public PinRef Pin { get; }

        public override string PinNum => Pin.Pin;

        public override DeviceRef Device => Pin.Device;

        protected PinSource(PinRef pin)
        {
            // A missing pin number is rejected when the object is built, so Pin.Pin is non-null
            // afterwards.
            if (pin.Pin == null)
            {
                throw new ParseException("Bus access pinsource must have a pin number");
            }

            this.Pin = pin;
        }

        public override Error Resolve(Project project)
        {
            return Pin.Resolve(project);
        }

        public override void Detach()
        {
            base.Detach();
            Pin.Detach();
        }
    }
}
