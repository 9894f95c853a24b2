/*
 * Defines a pin kind whose InNetlist is false; NCComponent sends such pins through
 * AddNotConnectedPin so each one gets its own dummy net.
 */
namespace MELMELIA.NetClasses
{
    public class BsdlOnlyPin : NCPin
    {
        public override bool InNetlist => false;

        public BsdlOnlyPin(string num) : base(num)
        {
        }
    }
}
