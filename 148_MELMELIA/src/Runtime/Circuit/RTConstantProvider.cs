/*
 * Holds a constant drive value, its priority and an enabled flag for one runtime pin. It is built
 * either from a design-time constant provider resolved against a runtime circuit, or directly from
 * a given pin and values. Serialization skips the constructor.
 */
using ProtoBuf;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Runtime.Circuit
{
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true, ImplicitFields = ImplicitFields.AllFields)]
    public class RTConstantProvider
    {
        public readonly IActivePin Pin;
        public readonly DriveValue Value;
        public readonly ConstProviderPriority Priority;
        public readonly bool Enabled;

        public RTConstantProvider(ConstantProviderBase cp, RTCircuit circuit)
        {
            Value = cp.ConstantValue;
            Priority = cp.Priority;
            Enabled = !cp.ConstantProviderIsDisabled;
            // When the source names no pin, Pin stays null.
            if (cp.ConstantPin != null)
            {
                Pin = circuit.GetRuntimePin(cp.ConstantPin);
            }
        }

        public RTConstantProvider(IActivePin pin, DriveValue drive, ConstProviderPriority priority)
        {
            Enabled = true;
            Pin = pin;
            Value = drive;
            Priority = priority;
        }
    }
}
