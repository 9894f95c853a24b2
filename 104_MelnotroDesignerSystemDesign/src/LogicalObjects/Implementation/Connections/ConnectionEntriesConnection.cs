/*
 * Narrows the generic entries connection to compound connections and their ConnectionEntry ends.
 * It reports its own kind and gives typed access through casts over the inherited Connection,
 * Entry1 and Entry2.
 */
using System;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    public class ConnectionEntriesConnection : Entries.EntriesConnection
    {
        public ConnectionEntriesConnection(int id)
            : base(id)
        {
        }

        public override LogicalObjectKind Kind
        {
            get { return LogicalObjectKind.ConnectionEntriesConnection; }
        }

        /// <summary>
        /// The cast throws InvalidCastException when the owner is a LogicalConnection that is not a
        /// CompoundConnection.
        /// </summary>
        public CompoundConnection CompoundConnection { get { return (CompoundConnection)Connection; } }

        public ConnectionEntry ConnectionEntry1 { get { return (ConnectionEntry)Entry1; } set { Entry1 = value; } }

        public ConnectionEntry ConnectionEntry2 { get { return (ConnectionEntry)Entry2; } set { Entry2 = value; } }

        public override void Assign(BaseLogicalObject source, Func<int> getId)
        {
            throw new NotImplementedException("Assign");
        }

        protected override BaseLogicalObject CreateClone(int id)
        {
            return new ConnectionEntriesConnection(id);
        }
    }
}
