/*
 * Generates a designator for a physical connection from its logical connection container and a
 * prefix based on the connection type. Unlike the other generators here, it uses no injected
 * settings; the caller passes in the container.
 */
using System;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.PhysicalConnections;
using Melnotro.Designer.SystemDesign.LogicalObjects.Interfaces;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class GenPhysicalConnectionDesignatorCommand : DeferredPropertyChangeCommand<PhysicalConnection, string>
    {
        /// <summary>
        /// The container is only passed on to the generator; the physical connection itself
        /// supplies the prefix.
        /// </summary>
        private readonly IContainer<EntriesConnection> logicalConnection;

        public GenPhysicalConnectionDesignatorCommand(PhysicalConnection physicalConnection, IContainer<EntriesConnection> logicalConnection)
            : base(physicalConnection)
        {
            this.logicalConnection = logicalConnection;
        }
        
        private PhysicalConnection PhysicalConnection
        {
            get { return Object; }
        }

        protected override Expression<Func<PhysicalConnection, string>> Projection
        {
            get { return pc => pc.Designator; }
        }

        private string GetPrefix()
        {
            var connectionType = PhysicalConnection.ConnectionType;
            // Only Wire has a prefix: a Wire connection passes "W" to the generator, and every
            // other type passes an empty string.
            switch (connectionType)
            {
                case PhysicalConnectionType.Wire:
                    return "W";
                default:
                    return string.Empty;
            }
        }

        protected override string GetNewValue()
        {
            return Generator.GenPhysicalConnectionDesignator(logicalConnection, GetPrefix());
        }
    }
}
