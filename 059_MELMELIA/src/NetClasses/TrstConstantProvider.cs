/*
 * Holds one pin constant at the value it keeps at the end of the test reset sequence, with
 * TRSTConst priority, and describes this with the pin's display name and the value's text.
 */
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public class TrstConstantProvider : ConstantProviderBase
    {
        public override DriveValue ConstantValue => m_state;

        public override string Description => $"Pin {ConstantPin.DisplayName} is held constant at its final set value in the Test Reset Sequence with a value of {ConstantValue.GetDescription()}.";

        public TrstConstantProvider(NCPin pin, DriveValue value) : base(true)
        {
            ConstantPin = pin;
            Priority = ConstProviderPriority.TRSTConst;
            m_state = value;
        }

        private DriveValue m_state;
    }
}
