/*
 * A constant provider that marks a pin as a compliance pin. Constructing it stores the drive value
 * on the pin, and its value and description are read back from the pin. Detach resets the pin's
 * value to Invalid before the base removes the provider from the pin's net. Location points at
 * position 0 of the component's BSDL file.
 */
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    public class ComplianceConstantProvider : ConstantProviderBase
    {
        public ComplianceConstantProvider(NCPin pin, DriveValue value)
            : base(true)
        {
            ConstantPin = pin;
            Suppressor = pin.Component;
            Location = new FileLocation(ConstantPin.Component.Bsdl.Filename, 0);
            Priority = ConstProviderPriority.ComplianceConst;
            pin.ComplianceValue = value;
        }


        public override DriveValue ConstantValue
        {
            get { return ConstantPin.ComplianceValue; }
        }

        public override string Description
        {
            get
            {
                return
                    string.Format("Pin {0} is specified as a compliance pin with a value of {1}", ConstantPin.DisplayName,
                        ConstantValue.GetDescription());
            }
        }

        public override FileLocation Location
        {
            get { return new FileLocation(ConstantPin.Component.Bsdl.Filename, 0); }
        }

        public override void Detach()
        {
            ConstantPin.ComplianceValue = DriveValue.Invalid;
            base.Detach();
        }
    }
}
