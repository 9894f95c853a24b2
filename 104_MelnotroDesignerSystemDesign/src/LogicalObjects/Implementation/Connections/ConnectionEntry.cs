/*
 * Represents an entry owned by a compound connection; its connection is its Owner cast to
 * CompoundConnection, which GetConnection returns for the BaseEntry contract.
 */
using Melnotro.Designer.SystemDesign.Helpers;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    public class ConnectionEntry : Entries.BaseEntry
    {
        public ConnectionEntry(int id)
            : base(id)
        {
        }

        public override LogicalObjectKind Kind
        {
            get { return LogicalObjectKind.ConnectionEntry; }
        }

        public bool IsSystem { get; set; }

        /// <summary>
        /// The cast throws InvalidCastException if the owner is some other object, and yields null
        /// while Owner is null.
        /// </summary>
        public CompoundConnection Connection { get { return (CompoundConnection)Owner; } }

        public override LogicalConnection GetConnection()
        {
            return Connection;
        }
    
        protected override BaseLogicalObject CreateClone(int id)
        {
            return new ConnectionEntry(id);
        }
    }
}
