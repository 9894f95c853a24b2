using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    /// <summary>
    /// Represents a logical direct connection
    /// </summary>
    public class DirectConnection : SimpleConnection
    {
        /// <summary>
        /// Initializes a new instance of <see cref="DirectConnection"/> class.
        /// </summary>
        /// <param name="id">Object id</param>
        public DirectConnection(int id) : base(id)
        {
        }

        /// <summary>
        /// Fixed type tag for a direct connection.
        /// </summary>
        public override TSdConnectionType ConnectionType => TSdConnectionType.Direct;

        /// <summary>
        /// Clone factory that keeps the direct connection type when an object is duplicated.
        /// </summary>
        protected override BaseLogicalObject CreateClone(int id)
        {
            return new DirectConnection(id);
        }
    }
}
