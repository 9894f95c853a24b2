/*
 * Exposes one layer of the layer stack model to run-time SDK callers as a read-only ILsmSdkLayer
 * that also answers the generic IXLibEntity and IXLibObject queries. Each getter reads the wrapped
 * ILayer when it is called, so values are not captured at construction. Nested values go through
 * the adapter factory: the property dictionary reaches the adapter registered in
 * SdkLayerPropertyValueExportAdapter, and the entity reference reaches whatever export is
 * registered for EntityReference.
 */
namespace Melnotro.LayerStackManager.Module.Sdk {
    using Melnotro.Data.Dimensional;
    using Melnotro.Dxp.Interfaces;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.Infrastructure.Adapters;
    using Rt_LayerStackManager.Interfaces;
    using RT_PCB;
    using RT_XLibrariesInterfaces;
    using System.Runtime.InteropServices;

    /// <summary>
    ///     Adapter class for the run-time <see cref="ILsmSdkLayer"/> interface.
    ///     Note that this class does not have a corresponding import class, since the run-time
    ///     object only allows read-only access to the object graph.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(ILayer), typeof(ILsmSdkLayer), AdapterKind.ExportFactory)]
    internal class SdkLayerExportAdapter : ExportAdapterBase<ILayer, ILsmSdkLayer>, ILsmSdkLayer, IXLibEntity, IXLibObject {
        public SdkLayerExportAdapter(ILayer sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) { }

        protected override ILsmSdkLayer TargetObjectImpl { get { return this; } }

        public string GetSupportedInterfaces() { return SdkUtils.GetSupportedXLibInterfaces(TargetType); }

        /// <summary>
        /// The layer does not back a type provider, entity provider, type metadata or category, so
        /// those getters return null, and the revision is fixed at 0.
        /// </summary>
        public IXLibTypeMetadataProvider GetState_TypeProvider() { return null; }

        public IXLibEntityProvider GetState_EntityProvider() { return null; }

        public string GetState_Id() { return SdkUtils.ExportGuid(SourceObject.Id); }

        public string GetState_TypeId() { return SdkUtils.ExportGuid(SourceObject.TypeId); }

        public int GetState_RevisionId() { return 0; }

        public string GetState_Source() { return SourceObject.Source; }

        public IXLibEntityReference GetState_Reference() { return AdapterFactory.ExportObject<EntityReference, IXLibEntityReference>(SourceObject.Reference, null); }

        public IXLibTypeMetadata GetState_TypeMetadata() { return null; }

        public string GetState_DisplayName() { return SourceObject.DisplayName; }

        public bool GetState_IsReadOnly() { return SourceObject.IsReadOnly; }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the layer's Properties object does not
        /// implement IReadOnlyDictionary&lt;string, object&gt;. The result is exported with a null
        /// resolution context rather than this adapter's own.
        /// </summary>
        public IXLibReadOnlyDictionaryByString GetState_Properties() { return AdapterFactory.ExportObject<System.Collections.Generic.IReadOnlyDictionary<string, object>, IXLibReadOnlyDictionaryByString>((System.Collections.Generic.IReadOnlyDictionary<string, object>)SourceObject.Properties, null); }

        public string GetState_CategoryId() { return null; }

        public string GetState_Name() { return SourceObject.Name; }

        public bool GetState_IsEnabled() { return SourceObject.IsEnabled; }

        public bool GetState_HasPrimitives() { return SourceObject.HasPrimitives; }
    }
}
