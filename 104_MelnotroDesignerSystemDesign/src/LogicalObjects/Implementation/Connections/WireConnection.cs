using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    /// <summary>
    /// Represents a logical wire connection
    /// </summary>
    public class WireConnection : SimpleConnection
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WireConnection"/> class.
        /// </summary>
        /// <param name="id">Object id</param>
        public WireConnection(int id) : base(id)
        {
        }

        /// <summary>
        /// Fixed type tag that lets callers tell a wire apart without type checks.
        /// </summary>
        public override TSdConnectionType ConnectionType => TSdConnectionType.Wire;

        /// <summary>
        /// Clone factory; it creates an empty WireConnection with the given id, and state is filled
        /// in afterwards.
        /// </summary>
        protected override BaseLogicalObject CreateClone(int id)
        {
            return new WireConnection(id);
        }
    }
}
