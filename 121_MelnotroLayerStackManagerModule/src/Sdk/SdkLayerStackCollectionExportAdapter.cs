namespace Melnotro.LayerStackManager.Module.Sdk {
    using System;
    using System.Runtime.InteropServices;
    using Melnotro.Infrastructure.Adapters;
    using Melnotro.Infrastructure.Collections;
    using Rt_LayerStackManager.Interfaces;
    using RT_XLibrariesInterfaces;

    /// <summary>
    ///     Adapter class for the run-time <see cref="ILsmSdkLayerStackCollection"/> interface.
    ///     Note that this class does not have a corresponding import class, since the run-time object 
    ///     only allows read-only access to the object graph.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(IReadOnlyHashedList<Guid, ILayerStack>), typeof(ILsmSdkLayerStackCollection), AdapterKind.ExportFactory)]
    internal class SdkLayerStackCollectionExportAdapter : ExportAdapterBase<IReadOnlyHashedList<Guid, ILayerStack>, ILsmSdkLayerStackCollection>, ILsmSdkLayerStackCollection {
        public SdkLayerStackCollectionExportAdapter(IReadOnlyHashedList<Guid, ILayerStack> sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) {}

        protected override ILsmSdkLayerStackCollection TargetObjectImpl { get { return this; } }

        public int GetCount() {
            return SourceObject.Count;
        }

        public ILsmSdkLayerStack GetItem([In] int argIndex)
        {
            // Unlike the layer collection, no resolution context is passed to exported stacks, so
            // anything exported below a stack starts without one.
            return AdapterFactory.ExportObject<ILayerStack, ILsmSdkLayerStack>(SourceObject[argIndex], null);
        }

        public ILsmSdkLayerStack GetItemById([MarshalAs(UnmanagedType.BStr), In] string argId)
        {
            // The string id is converted to a Guid before lookup, the inverse of GetState_Id on
            // the stack.
            return AdapterFactory.ExportObject<ILayerStack, ILsmSdkLayerStack>(SourceObject.GetByKey(SdkUtils.ImportGuid(argId)), null);
        }
    }
}
