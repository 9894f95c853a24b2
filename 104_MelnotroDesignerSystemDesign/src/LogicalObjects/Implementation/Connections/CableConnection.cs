/*
 * Defines the cable variant of a compound connection: it only reports TSdConnectionType.Cable and
 * makes fresh CableConnection instances when the base cloning asks for one.
 */
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    public class CableConnection : CompoundConnection
    {
        public CableConnection(int id)
            : base(id) {}

        public override TSdConnectionType ConnectionType
        {
            get { return TSdConnectionType.Cable; }
        }

        protected override BaseLogicalObject CreateClone(int id)
        {
            return new CableConnection(id);
        }
    }
}
