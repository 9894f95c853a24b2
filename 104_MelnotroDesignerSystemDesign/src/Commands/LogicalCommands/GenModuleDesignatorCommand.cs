/*
 * Generates a module designator and stores it through the deferred base command. The injected
 * defaults settings give the pattern for the module's kind, and the generator fills it in against
 * the module's document. So modules of different kinds can follow different patterns.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Melnotro.Designer.SystemDesign.Assistants.LogicalAssistants;
using Melnotro.Designer.SystemDesign.Interfaces.Preferences;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;

namespace Melnotro.Designer.SystemDesign.Commands.LogicalCommands
{
    public class GenModuleDesignatorCommand : DeferredPropertyChangeCommand<Module, string>
    {
        [Import]
        private IPrimitivesDefaultsSettingsService primitivesDefaultsSettings;

        public GenModuleDesignatorCommand(Module module)
            : base(module)
        {
        }

        private Module Module
        {
            get { return Object; }
        }

        /// <summary>
        /// Selects Designator as the property that is written and restored.
        /// </summary>
        protected override Expression<Func<Module, string>> Projection
        {
            get { return m => m.Designator; }
        }

        protected override string GetNewValue()
        {
            var document = Module.Document;
            string pattern = primitivesDefaultsSettings.GetDesignatorPattern(Module.Kind);
            return Generator.GenModuleDesignator(document, pattern);
        }
    }
}
