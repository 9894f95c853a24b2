/*
 * An open stack-up document. It combines the stored document data with its manager, data provider,
 * layer schema, live stack-up, info service and editor. It tracks read-only state, the file and
 * display names, unsaved changes and unit preferences, and it has one event for each of these
 * changes except read-only. It is IDisposable, so its owner has to dispose it once done.
 */
namespace Melnotro.LayerStackManager
{
    using System;
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.LayerStackManager.Services;

    public interface IStackupDocument : IDisposable, IStackupDocumentData
    {
        ILayerStackManager                  LayerStackManager { get; }
        IStackupDocumentDataProvider        DocumentDataProvider { get; }
        ITypeMetadataProvider               LayerSchema { get; }

        /// <summary>
        /// This shares its name with IStackupDocumentData.Stackup. A reference typed as this
        /// interface reaches this IStackup, while one typed as the data interface reaches the
        /// IStackupData.
        /// </summary>
        IStackup                            Stackup { get; }
        IStackupInfoService                 StackupInfoService { get; }
        IStackupDocumentEditor              DocumentEditor { get; }

        Boolean                             IsReadOnly { get; }
        string                              DocumentFileName { get; }
        string                              DocumentName { get; }
        Boolean                             HasChanges { get; }
        /// <summary>
        /// The only settable member here; DocumentDimPreferencesChanged is the event that goes with
        /// it.
        /// </summary>
        DimPreferences                      DimPreferences { get; set; }
                
        void                                Save();
        /// <summary>
        /// Save takes no arguments, while SaveSilentToFile needs an explicit StackupDocumentFormat.
        /// </summary>
        void                                SaveSilentToFile(StackupDocumentFormat format);

        event EventHandler                  DocumentHasChangesEvent;
        event EventHandler                  DocumentFileNameChangedEvent;
        event EventHandler                  DocumentNameChangedEvent;
        event EventHandler                  DocumentDimPreferencesChanged;
    }
}
