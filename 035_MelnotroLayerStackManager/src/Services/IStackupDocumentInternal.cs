/*
 * An internal view of a stack-up document. It ties the document to its DI container, feature-set
 * manager, material library, impedance calculator, technology component, document services,
 * document editor and integration services. Edits are opened through BeginEditorScope, which
 * returns a disposable scope that carries the transaction context and a Complete call. The
 * TechnologyComponentChanged and DocumentServicesChanged events signal when the component or the
 * services are replaced. The layer schema and the layer types can be rebuilt on request. A
 * read-only switch and a validation result round out the document state.
 */
using System;
using System.Collections.Generic;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Service.Api;
using Melnotro.ImpedanceCalculator;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Data;
using Melnotro.Infrastructure.Features;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.Infrastructure.Validation;
using Melnotro.MaterialLibrary;

// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Services
{
    public interface IStackupDocumentInternal : IStackupDocument
    {
        IDIContainer GetDocumentContainer();

        IFeatureSetManager FeatureSetManager { get; }
        /// <summary>
        /// Returns a read-only map from Guid to FeatureComponents for the feature set that is in
        /// effect.
        /// </summary>
        IReadOnlyDictionary<Guid, FeatureComponents> GetActualFeatureSetComponents();
        IMaterialLibrary MaterialLibrary { get; }
        IImpedanceCalculatorComponent ImpedanceCalculatorComponent { get; }

        Melnotro.LayerStackManager.Parts.IStackupTechnologyComponent TechnologyComponent { get; }
        IEntityLibrary DefaultMaterialLibrary { get; }

        IStackupDocumentServicesProvider DocumentServices { get; }

        IStackupDocumentEditorInternal DocumentEditor { get; }

        /// <summary>
        /// context defaults to null. Because the returned scope is IDisposable, callers can wrap it
        /// in a using block and call Complete inside it.
        /// </summary>
        LayerStackManager.Implementation.DataSource.IEditorScope BeginEditorScope(object context = null);

        bool IsLoadingNewDocumentData { get; }

        IMapper ApiToModelMapper { get; }
        /// <summary>
        /// Clone the stackup object from the document model
        /// </summary>
        LayerStackManager.Implementation.DataModel.StackupDataModel CloneStackup();

        IValidationResult ValidationResult { get; }

        /// <summary>
        /// Sets the factory that the InteractiveProcessFactory property below returns.
        /// </summary>
        void SetExternalInteractiveProcessFactory(Infrastructure.Interactivity.IInteractiveProcessFactory interactiveProcessFactory);

        /// <summary>
        /// Uses the same ObjectStateTracker type that the transaction context exposes as
        /// TransactionStateTracker.
        /// </summary>
        ObjectStateTracker DataStateTracker { get; }

        Infrastructure.Interactivity.IInteractiveProcessFactory InteractiveProcessFactory { get; }

        event EventHandler TechnologyComponentChanged;
        event EventHandler DocumentServicesChanged;

        /// <summary>
        /// Switches the document to read-only mode, or back to edit mode when isReadOnly is false.
        /// </summary>
        void SetReadOnlyMode(bool isReadOnly = true);

        IExtensibleLibraryDataSource LayerSchemaDataSource { get; }
        IStackupIntegrationServicesProvider IntegrationServicesProvider { get; }
        IStackupIntegrationEditor IntegrationEditor { get; }

        /// <summary>
        /// RebuildLayerSchema and RebuildLayerTypes take no arguments and return nothing, so their
        /// effect shows only in the document's state, such as LayerSchemaDataSource.
        /// </summary>
        void RebuildLayerSchema();

        void RebuildLayerTypes();
    }
}
