/*
 * Pin wrapper for wire connections, where the pin may not have a wire yet. Setting the designator
 * or net name on such a pin first creates a wire through the editor and then stores the value, all
 * inside one command transaction. If anything throws, the transaction is rolled back, the
 * wrapper's connection reference is put back to what it was, and the exception is rethrown.
 * MatedObjectId here names the wire the pin belongs to, not a mated pin, and writing it moves the
 * pin to another wire.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using JetBrains.Annotations;
using Pin = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper
{
    public class PinWireWrapper : PinSimpleConnectionPhysicalWrapper
    {
        /// <summary>
        /// Cast of the held connection. It is null while the pin has no wire.
        /// </summary>
        public Wire Wire => (Wire) PhysicalConnection;

        public override string Designator
        {
            get
            {
                return base.Designator;
            }

            set
            {
                // An unchanged value returns before a transaction opens, so no empty transaction
                // is recorded.
                if (string.Equals(Designator, value))
                {
                    return;
                }

                // Saved so the catch block can undo the reference swap. Rollback acts on the
                // command context, so this wrapper's own field is restored separately.
                var oldConnection = PhysicalConnection;
                Editor.CommandContext.BeginTransaction();
                try
                {
                    if (PhysicalConnection == null)
                    {
                        // The wire is created before the base setter runs, so the designator is
                        // applied to an existing connection.
                        PhysicalConnection = Editor.CreateConnection(EntriesConnection, Pin);
                    }

                    base.Designator = value;
                    Editor.CommandContext.CommitTransaction();
                }
                catch
                {
                    // Rollback comes before the reference is restored, and the original exception
                    // is then rethrown unchanged.
                    Editor.CommandContext.RollbackTransaction();
                    if (!ReferenceEquals(PhysicalConnection, oldConnection))
                    {
                        PhysicalConnection = oldConnection;
                    }

                    throw;
                }
            }
        }

        public override string NetName
        {
            get
            {
                return base.NetName;
            }

            set
            {
                // Same flow as the designator setter: skip unchanged values, create a wire if
                // needed, then set the value in one transaction.
                if (string.Equals(NetName, value))
                {
                    return;
                }

                var oldConnection = PhysicalConnection;
                Editor.CommandContext.BeginTransaction();
                try
                {
                    if (PhysicalConnection == null)
                    {
                        // A missing wire is created here too, so a net name can be given to a pin
                        // that had none.
                        PhysicalConnection = Editor.CreateConnection(EntriesConnection, Pin);
                    }

                    base.NetName = value;

                    Editor.CommandContext.CommitTransaction();
                }
                catch
                {
                    Editor.CommandContext.RollbackTransaction();
                    if (!ReferenceEquals(PhysicalConnection, oldConnection))
                    {
                        PhysicalConnection = oldConnection;
                    }

                    throw;
                }
            }
        }

        internal override int MatedObjectId
        {
            // -1 when the pin has no wire.
            get { return Wire?.Id ?? -1; }

            set
            {
                // An id of -1 passes null to TransferPinToWire. Any other id is looked up in the
                // document and cast to Wire.
                var mate = value == -1 ? null : (Wire) EntriesConnection.Document.GetItemById(value);

                Editor.TransferPinToWire(Pin, mate, EntriesConnection);
            }
        }

        public PinWireWrapper([NotNull] Pin pin, [NotNull] PhysicalConnection physicalConnection,
            [NotNull] EntriesConnection entriesConnection, [NotNull] PhysicalConnectionWrapperEditor editor)
            : base(pin, physicalConnection, entriesConnection, editor)
        {
        }
    }
}
