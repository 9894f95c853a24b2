/*
 * Records a default drive for a pin reference. The integer form maps 0 to Pull0, exactly 1 to
 * Pull1 and anything else to Free, and it also keeps the original integer.
 */
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Target
{
    public class SetDefaultStatement
    {
        public DriveValue Value { get; }
        public IntValue IntValue { get; }
        public StringValue PinRef { get; }

        public SetDefaultStatement(DriveValue value, StringValue pinRef)
        {
            PinRef = pinRef;
            Value = value;
        }

        public SetDefaultStatement(IntValue value, StringValue pinRef)
         : this (GetDriveValue(value), pinRef)
        {
            // IntValue is assigned only by this constructor; the DriveValue constructor leaves it
            // at its default.
            IntValue = value;
        }

        private static DriveValue GetDriveValue(IntValue value)
        {
            if (value.IsZero)
            {
                return DriveValue.Pull0;
            }
            else if (value.Value == 1)
            {
                return DriveValue.Pull1;
            }
            else
            {
                return DriveValue.Free;
            }
        }
    }
}
