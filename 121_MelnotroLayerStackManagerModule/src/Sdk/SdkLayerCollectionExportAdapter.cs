namespace Melnotro.LayerStackManager.Module.Sdk {
    using Melnotro.Infrastructure.Adapters;
    using Melnotro.Infrastructure.Collections;
    using Rt_LayerStackManager.Interfaces;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    ///     Adapter class for the run-time <see cref="ILsmSdkLayerCollection"/> interface.
    ///     Note that this class does not have a corresponding import class, since the run-time
    ///     object only allows read-only access to the object graph.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(IReadOnlyHashedList<Guid, ILayer>), typeof(ILsmSdkLayerCollection), AdapterKind.ExportFactory)]
    internal class SdkLayerCollectionExportAdapter : ExportAdapterBase<IReadOnlyHashedList<Guid, ILayer>, ILsmSdkLayerCollection>, ILsmSdkLayerCollection {
        public SdkLayerCollectionExportAdapter(IReadOnlyHashedList<Guid, ILayer> sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) {}

        /// <summary>
        /// The adapter is itself the COM-facing object, so the base class hands out this instance.
        /// </summary>
        protected override ILsmSdkLayerCollection TargetObjectImpl { get { return this; } }

        // ILsmSdkLayerCollection ///////////////////////////////////////////////////////////////////////////////////////
        public int GetCount() {
            return SourceObject.Count;
        }

        public ILsmSdkLayer GetItem(int argIndex)
        {
            // Each call builds a fresh export through the factory, so the same index can yield
            // distinct COM objects; scripts should compare layers by id, not by identity.
            return AdapterFactory.ExportObject<ILayer, ILsmSdkLayer>(SourceObject[argIndex], ResolutionContext);
        }

        public ILsmSdkLayer GetItemById([MarshalAs(UnmanagedType.BStr), In] string argId)
        {
            // The id arrives as a string and is turned into a Guid before the keyed lookup; unlike
            // the stack collection, the resolution context is passed on to the exported layer.
            return AdapterFactory.ExportObject<ILayer, ILsmSdkLayer>(SourceObject.GetByKey(SdkUtils.ImportGuid(argId)), ResolutionContext);
        }
    }
}
