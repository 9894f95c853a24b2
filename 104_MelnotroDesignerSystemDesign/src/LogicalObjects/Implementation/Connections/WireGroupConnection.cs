using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    /// <summary>
    /// Represents a logical wire group connection
    /// </summary>
    public class WireGroupConnection : SimpleConnection
    {
        /// <summary>
        /// Initializes a new instance of <see cref="WireGroupConnection"/> class.
        /// </summary>
        /// <param name="id">Object id</param>
        public WireGroupConnection(int id) : base(id)
        {
        }

        /// <summary>
        /// Fixed type tag identifying the wire group variant.
        /// </summary>
        public override TSdConnectionType ConnectionType => TSdConnectionType.WireGroup;

        /// <summary>
        /// Clone factory that keeps the concrete wire group type when an object is duplicated.
        /// </summary>
        protected override BaseLogicalObject CreateClone(int id)
        {
            return new WireGroupConnection(id);
        }
    }
}
