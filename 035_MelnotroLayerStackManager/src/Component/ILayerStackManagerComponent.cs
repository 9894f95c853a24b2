/*
 * Declares the layer stack manager component, which is also a disposable component and an
 * ILayerStackManager. It exposes its own DI container, lists its technology components, creates
 * file-backed document data providers and builds stack-up documents either from integration
 * services or from a data provider.
 */
using System;
using System.Collections.Generic;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Components;
using Melnotro.LayerStackManager.Parts;
using Melnotro.LayerStackManager.Services;

// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Component
{
    public interface ILayerStackManagerComponent : IComponent, IDisposable, ILayerStackManager
    {
        IDIContainer ComponentContainer { get; }
        IEnumerable<IStackupTechnologyComponent> GetStackupTechnologyComponents();

        IFileStackupDocumentDataProvider CreateStackupDocumentDataFileProvider(
            bool isReadOnly,
            bool createNewDocument,
            string filePath,
            string defaultDirectory = null);
        /// <summary>
        /// Same as the overload above, but it takes an interactive process factory first. In both
        /// overloads defaultDirectory defaults to null.
        /// </summary>
        IFileStackupDocumentDataProvider CreateStackupDocumentDataFileProvider(
            Infrastructure.Interactivity.IInteractiveProcessFactory interactiveProcessFactory,
            bool isReadOnly,
            bool createNewDocument,
            string filePath,
            string defaultDirectory = null);

        /// <summary>
        /// An integration services provider already pairs a DataProvider with an IntegrationEditor,
        /// so this overload takes both at once. The overload below takes only a data provider.
        /// </summary>
        IStackupDocument CreateStackupDocument(IStackupIntegrationServicesProvider integrationServicesProvider);
        IStackupDocument CreateStackupDocument(IStackupDocumentDataProvider dataProvider);

        /// <summary>Raised when a settings section of the component changes.</summary>
        event EventHandler SettingsChanged;
    }
}
