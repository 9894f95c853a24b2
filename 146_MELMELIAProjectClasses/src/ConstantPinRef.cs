/*
 * Pin reference used by a constant pin. Besides the pin, it holds the constant provider attached
 * to the pin's net and a link back to its ConstantPin; both are set while the constant pin
 * resolves.
 */
using JetBrains.Annotations;

namespace MELMELIA.ProjectClasses
{
    public class ConstantPinRef : PinRef
    {
        internal NetClasses.ConstantProviderBase ConstantProvider { get; set; } = null;

        internal ConstantPin ConstantPin { get; set; } = null;

        public ConstantPinRef([NotNull] DeviceRef device, [NotNull] string pin) : base(device, pin)
        {
        }

        public ConstantPinRef(string board, string device, string pin) : this(new DeviceRef(board, device), pin)
        {
        }

        public ConstantPinRef(string device, string pin) : this(null, device, pin)
        {
        }

        public ConstantPinRef(string pin) : this((DeviceRef)null, pin)
        {
        }

        public override void Detach()
        {
            // The provider is detached and cleared only when both the provider and NCPin are set.
            // The base Detach always runs afterwards.
            if (ConstantProvider != null && NCPin != null)
            {
                ConstantProvider.Detach();
                ConstantProvider = null;
            }
            base.Detach();
        }
    }
}
