/*
 * Base class for objects that hold a pin at a constant drive value. Subclasses set the pin,
 * suppressor, location and priority. Toggling ConstantProviderIsDisabled reruns all checks on the
 * pin's net, and Detach removes the provider from that net, passing along an optional
 * pending-checks collection.
 */
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    public abstract class ConstantProviderBase
    {
        private bool m_isDisabled;
        public abstract DriveValue ConstantValue { get; }

        public NCPin ConstantPin { get; protected set; }

        public abstract string Description { get; }

        public IWarningSuppressor Suppressor { get; protected set; }

        public virtual FileLocation Location { get; protected set; }

        public ConstProviderPriority Priority { get; protected set; }

        public bool ConstantProviderIsDisabled
        {
            get => m_isDisabled;
            // Needs ConstantPin and its Net to be non-null, and reruns the checks even when the
            // value does not change.
            set
            {
                m_isDisabled = value;
                ConstantPin.Net.RunAllChecks();
            }
        }

        public virtual void Detach()
        {
            // Passes no pending-checks collection to the overload below.
            Detach(null);
        }

        public virtual void Detach(PendingChecksCollection<NCNetBase> pendingChecks)
        {
            ConstantPin.Net.RemoveConstantProvider(this, pendingChecks);
        }

        public ConstantProviderBase(bool enabled)
        {
            m_isDisabled = !enabled;
        }

        public override string ToString()
        {
            string str = string.Format("{0}: {1} Priority={2}, ", ConstantPin, ConstantValue, Priority);
            // Location must be non-null, because IsEmpty is read here.
            if (Location.IsEmpty) return str;

            str += ": " + Location;
            return str;
        }
    }
}
