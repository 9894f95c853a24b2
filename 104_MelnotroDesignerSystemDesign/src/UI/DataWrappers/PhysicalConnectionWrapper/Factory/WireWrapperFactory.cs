/*
 * Reuses the simple-connection traversal but overrides both wrapper hooks, so every wrapper built
 * by the inherited queries becomes a WireWrapper or PinWireWrapper. The inherited methods call
 * CreateWrapper virtually, so no traversal code is repeated here.
 */
using Melnotro.Designer.SystemDesign.Common.WireHarness;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Cables;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.UI.Editors.CableEditor;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Interfaces;

namespace Melnotro.Designer.SystemDesign.UI.DataWrappers.PhysicalConnectionWrapper.Factory
{
    internal class WireWrapperFactory : SimpleConnectionPhysicalWrapperFactory
    {
        internal WireWrapperFactory(IComponentCompositionService componentCompositionService, IDocumentContext documentContext)
            : base(componentCompositionService, documentContext)
        {
        }

        /// <summary>
        /// The cast requires each physical connection passed in to be a Wire; the inherited queries
        /// first cast to PinToPinConnection, so each item must pass both casts or enumeration
        /// throws.
        /// </summary>
        protected override PhysicalConnectionWrapper CreateWrapper(LogicalObjects.Implementation.PhysicalConnections.PhysicalConnection physicalConnection, Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries.EntriesConnection entriesConnection, bool invertDirection)
        {
            return new WireWrapper((Wire)physicalConnection, entriesConnection, Editor)
            {
                InvertDirection = invertDirection
            };
        }

        /// <summary>
        /// The connection is passed on without a cast, so it may be null when GetEntryConnections
        /// finds none for the pin.
        /// </summary>
        protected override PinPhysicalConnectionWrapper CreateWrapper(Pin pin, LogicalObjects.Implementation.PhysicalConnections.PhysicalConnection physicalConnection, Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries.EntriesConnection entriesConnection, bool invertDirection)
        {
            return new PinWireWrapper(pin, physicalConnection, entriesConnection, Editor)
            {
                InvertDirection = invertDirection
            };
        }
    }
}
