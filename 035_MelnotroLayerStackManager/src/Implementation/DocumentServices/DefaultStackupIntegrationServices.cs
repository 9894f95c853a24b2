/*
 * Bundles the services that integrate with a stackup document and defines a value type that
 * reports layer ordering problems. The provider keeps the document data provider the caller passes
 * in and pairs it with a default integration editor of its own. Both properties are get-only, so
 * they cannot change after construction. LayerOrderingError holds a stack, a layer and a text
 * description, all set once in its constructor.
 */
using System.Collections.Generic;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Abstractions;
using Melnotro.LayerStackManager.Extensibility;
using Melnotro.LayerStackManager.Implementation.LibrariesArchitecture.LibraryMechanism;
using Melnotro.LayerStackManager.Implementation.StackupRuleMechanism.RuleSystem;
using Melnotro.LayerStackManager.Implementation.StackupRuleMechanism.RuleSystem.Constraints;
using Melnotro.LayerStackManager.Implementation.StackupRuleMechanism;
using Melnotro.LayerStackManager.Implementation.StackupRuleMechanism.RuleSystem.RuleManagement;
using Melnotro.LayerStackManager.Extensibility.Units;
using Melnotro.LayerStackManager.Abstractions.StackupRules;
using Melnotro.LayerStackManager.Implementation.LibrariesArchitecture.LibraryMechanism.Components;
using Melnotro.LayerStackManager.Abstractions.LibrariesArchitecture;
using Melnotro.LayerStackManager.Implementation.StackupRuleMechanism.RuleSystem.RuleVerifiers;
using Melnotro.MaterialLibrary.Abstractions;
using Melnotro.ExtensibleLibraries.Abstractions;
using Melnotro.ExtensibleLibraries;
using Melnotro.LayerStackManager.Implementation.Commands;
using Melnotro.LayerStackManager.Implementation.LibrariesArchitecture.LibraryMechanism.Import;

namespace Melnotro.LayerStackManager.Implementation.DocumentServices
{
    /// <summary>
    /// Each provider instance creates its own editor, so two providers built over the same data
    /// provider get distinct editor objects.
    /// </summary>
    public class DefaultStackupIntegrationServicesProvider : IStackupIntegrationServicesProvider
    {
        #region IStackupIntegrationServicesProvider Members

        public IStackupDocumentDataProvider DataProvider
        {
            get;
        }

        public IStackupIntegrationEditor IntegrationEditor
        {
            get;
        }
        #endregion

        public DefaultStackupIntegrationServicesProvider(IStackupDocumentDataProvider dataProvider)
        {
            DataProvider = dataProvider;
            // The editor is created here rather than passed in, so every provider of this class
            // uses DefaultStackupIntegrationEditor.
            IntegrationEditor = new DefaultStackupIntegrationEditor();
        }
    }

    public class LayerOrderingError : ILayerOrderingError
    {
        /// <summary>
        /// The error names both the stack and the offending layer, so a consumer can locate the
        /// problem without parsing the description.
        /// </summary>
        public LayerOrderingError(ILayerStack stack, ILayer layer, string description)
        {
            Stack = stack;
            Layer = layer;
            Description = description;
        }

        public ILayerStack Stack
        {
            get;
        }

        public ILayer Layer
        {
            get;
        }

        public string Description
        {
            get;
        }
        /// <summary>
        /// The string form is exactly the description, with no stack or layer details added.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
