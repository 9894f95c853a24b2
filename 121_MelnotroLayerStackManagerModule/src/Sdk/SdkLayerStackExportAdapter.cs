/*
 * Exposes one layer stack as a read-only ILsmSdkLayerStack. Its scalar getters read the wrapped
 * ILayerStack when called, and its layer, via span and drill span collections are each wrapped
 * through the adapter factory. Layers reach SdkLayerCollectionExportAdapter, which in turn exports
 * each ILayer as an SdkLayerExportAdapter.
 */
namespace Melnotro.LayerStackManager.Module.Sdk {
    using System.Runtime.InteropServices;
    using Melnotro.Infrastructure.Adapters;
    using Rt_LayerStackManager.Interfaces;
    using RT_PCB;

    /// <summary>
    ///     Adapter class for the run-time <see cref="ILsmSdkLayerStack"/> interface.
    ///     Note that this class does not have a corresponding import class, since the run-time
    ///     object only allows read-only access to the object graph.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(ILayerStack), typeof(ILsmSdkLayerStack), AdapterKind.ExportFactory)]
    internal class SdkLayerStackExportAdapter : ExportAdapterBase<ILayerStack, ILsmSdkLayerStack>, ILsmSdkLayerStack {
        public SdkLayerStackExportAdapter(ILayerStack sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) { }

        protected override ILsmSdkLayerStack TargetObjectImpl { get { return this; } }


        /// <summary>
        /// ExportGuid is the same conversion SdkLayerExportAdapter uses for its ids.
        /// </summary>
        public string GetState_Id() { return SdkUtils.ExportGuid(SourceObject.Id); }

        public string GetState_Name() { return SourceObject.Name; }

        /// <summary>
        /// SdkUtils.ConvertEnum maps LayerStackType to the run-time enum and is given the literal
        /// "e". SdkStackupExportAdapter passes different literals for its own enums.
        /// </summary>
        public TLayerStackType GetState_Type() { return SdkUtils.ConvertEnum<LayerStackType, TLayerStackType>(SourceObject.Type, null, "e"); }

        public bool GetState_IsSymmetric() { return SourceObject.IsSymmetric; }

        public bool GetState_IsFlex() { return SourceObject.IsFlex; }

        public bool GetState_IsManaged() { return SourceObject.IsManaged; }

        /// <summary>
        /// The collection adapters are built with a null resolution context rather than this
        /// adapter's, and the factory is asked again on every call.
        /// </summary>
        public ILsmSdkLayerCollection GetState_Layers() { return AdapterFactory.ExportObject<Infrastructure.Collections.IReadOnlyHashedList<System.Guid, ILayer>, ILsmSdkLayerCollection>(SourceObject.Layers, null); }

        public ILsmSdkViaSpanCollection GetState_ViaSpans() { return AdapterFactory.ExportObject<Infrastructure.Collections.IReadOnlyHashedList<System.Guid, IViaSpan>, ILsmSdkViaSpanCollection>(SourceObject.ViaSpans, null); }

        public ILsmSdkDrillSpanCollection GetState_DrillSpans() { return AdapterFactory.ExportObject<Infrastructure.Collections.IReadOnlyHashedList<System.Guid, IDrillSpan>, ILsmSdkDrillSpanCollection>(SourceObject.DrillSpans, null); }
    }
}
