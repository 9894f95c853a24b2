/*
 * Marks a bus access source as an external pin: it reports ExternalPin as its source type and
 * prints as "External Pin: " followed by the pin.
 */
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    public class ExternalPinSource : PinSource
    {
        public override BusAccessSourceType BusAccessSourceType
        {
            get { return BusAccessSourceType.ExternalPin; }
        }

        public ExternalPinSource(PinRef pin)
            : base(pin)
        {
        }

        public override string ToString()
        {
            return string.Format("External Pin: {0}", Pin);
        }
    }
}
