using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    /// <summary>
    /// Represents a logical harness connection
    /// </summary>
    public class HarnessConnection : CompoundConnection
    {
        /// <summary>
        /// Initializes a new instance of <see cref="HarnessConnection"/> class.
        /// </summary>
        /// <param name="id">Object Id</param>
        public HarnessConnection(int id) : base(id)
        {
        }

        /// <summary>
        /// Fixed type tag for a harness, the compound variant that can hold components and entries.
        /// </summary>
        public override TSdConnectionType ConnectionType => TSdConnectionType.Harness;

        /// <summary>
        /// Clone factory that keeps the harness type when an object is duplicated.
        /// </summary>
        protected override BaseLogicalObject CreateClone(int id)
        {
            return new HarnessConnection(id);
        }
    }
}
