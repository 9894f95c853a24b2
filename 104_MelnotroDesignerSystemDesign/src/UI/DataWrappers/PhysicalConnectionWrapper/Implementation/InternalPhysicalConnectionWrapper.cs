/*
 * Lets the UI edit the two end pins of an internal physical connection, reading each end from the
 * net at the first or last pin index and sending every change through the editor. Setting an end
 * to null removes the current pin from the internal connection. If the neighbouring pin is known,
 * the new pin is mated internally to it. Otherwise the pin is written straight into the net slot.
 * The module and description shown for each end come from the pin mated to that end, not the end
 * pin itself.
 */
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using JetBrains.Annotations;
using Pin = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components.Pin;
using PhysicalConnection = Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections.PhysicalConnection;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper.Implementation
{
    public class InternalPhysicalConnectionWrapper : PhysicalConnectionWrapper
    {
        public override Pin FirstPin
        {
            get { return Net[FirstPinIndex]; }

            set
            {
                // Assigning the pin that is already there does nothing, so the editor gets no
                // command.
                if (Equals(FirstPin, value))
                {
                    return;
                }

                if (value == null)
                {
                    Editor.RemovePinFromInternalConnection(FirstPin, EntriesConnection);
                    return;
                }

                // When a second pin already exists, the new first pin is mated to it rather than
                // written into the net slot.
                if (SecondPin != null)
                {
                    Editor.InternalMatePins(SecondPin, value, EntriesConnection);
                    return;
                }

                Editor.SetNetPin(Net, value, FirstPinIndex, EntriesConnection);
            }
        }

        public override Pin LastPin
        {
            get { return Net[LastPinIndex]; }

            set
            {
                if (Equals(LastPin, value))
                {
                    return;
                }

                if (value == null)
                {
                    Editor.RemovePinFromInternalConnection(LastPin, EntriesConnection);
                    return;
                }

                // Same choice as for the first pin, using the penultimate pin as the neighbour.
                if (PenultimatePin != null)
                {
                    Editor.InternalMatePins(PenultimatePin, value, EntriesConnection);
                    return;
                }

                Editor.SetNetPin(Net, value, LastPinIndex, EntriesConnection);
            }
        }

        /// <summary>
        /// Null when there is no first pin, the first pin has no mate, or the mate has no parent
        /// module.
        /// </summary>
        public override Module FromModule => FirstPin?.GetMatedPin()?.TryToGetParentModule();

        public override Module ToModule => LastPin?.GetMatedPin()?.TryToGetParentModule();

        public InternalPhysicalConnectionWrapper([NotNull] PhysicalConnection connection,
            [NotNull] EntriesConnection entriesConnection, [NotNull] PhysicalConnectionWrapperEditor editor)
            : base(connection, entriesConnection, editor)
        {
        }

        public override string GetFirstPinDescription(bool withComponentOwner)
        {
            // Describes the mated pin, and falls back to "No Connection" when either pin is
            // missing.
            return FirstPin?.GetMatedPin()?.GetDescription2(withComponentOwner) ?? "No Connection";
        }

        public override string GetLastPinDescription(bool withComponentOwner)
        {
            return LastPin?.GetMatedPin()?.GetDescription2(withComponentOwner) ?? "No Connection";
        }
    }
}
