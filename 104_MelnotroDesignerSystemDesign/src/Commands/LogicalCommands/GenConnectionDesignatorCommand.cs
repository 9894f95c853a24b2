/*
 * Generates a designator for a logical connection and stores it through the deferred base command.
 * The pattern is chosen by the connection's type from the injected defaults settings. The text
 * comes from the generator, run against the connection's document.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Domains;
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class GenConnectionDesignatorCommand : DeferredPropertyChangeCommand<LogicalConnection, string>
    {
        [Import]
        private IPrimitivesDefaultsSettingsService primitivesDefaultsSettings;

        public GenConnectionDesignatorCommand(LogicalConnection connection)
            : base(connection)
        {
        }
        
        private LogicalConnection Connection
        {
            get { return Object; }
        }

        protected override Expression<Func<LogicalConnection, string>> Projection
        {
            get { return c => c.Designator; }
        }

        /// <summary>
        /// The base Execute calls this only while no change has been recorded, so the designator is
        /// generated once per command.
        /// </summary>
        protected override string GetNewValue()
        {
            var document = Connection.Document;
            string pattern = primitivesDefaultsSettings.GetConnectionDesignatorPattern(Connection.ConnectionType);
            return Generator.GenLogicalConnectionDesignator(document, pattern);
        }
    }
}
