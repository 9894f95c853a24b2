/*
 * A component that exists only as external hardware and reports itself as absent from the netlist.
 */
namespace MELMELIA.NetClasses
{
    public class ExternalHardwareOnlyComponent : NCComponent
    {
        public ExternalHardwareOnlyComponent(string reference)
            : base(reference)
        {
        }

        public override bool InNetlist => false;
    }
}
