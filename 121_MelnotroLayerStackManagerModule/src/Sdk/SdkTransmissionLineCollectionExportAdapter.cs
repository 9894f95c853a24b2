/*
 * Presents the stackup's transmission lines as an SDK collection that callers read either by
 * position or by run-time id. Each line is exported through the adapter factory as an
 * ILsmSdkTransmissionLine.
 */
namespace Melnotro.LayerStackManager.Module.Sdk {
    using System.Linq;
    using System.Runtime.InteropServices;
    using Melnotro.Infrastructure.Adapters;
    using Rt_LayerStackManager.Interfaces;

    /// <summary>
    ///     Adapter class for the run-time <see cref="ILsmSdkTransmissionLineCollection"/> interface.
    ///     Note that this class does not have a corresponding import class, since the run-time
    ///     object only allows read-only access to the object graph.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(Infrastructure.Collections.IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLine>), typeof(ILsmSdkTransmissionLineCollection), AdapterKind.ExportFactory)]
    internal class SdkTransmissionLineCollectionExportAdapter : ExportAdapterBase<Infrastructure.Collections.IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLine>, ILsmSdkTransmissionLineCollection>, ILsmSdkTransmissionLineCollection {

        public SdkTransmissionLineCollectionExportAdapter(Infrastructure.Collections.IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLine> sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) { }

        protected override ILsmSdkTransmissionLineCollection TargetObjectImpl { get { return this; } }

        public int GetCount() {
            return SourceObject.Count;
        }

        public ILsmSdkTransmissionLine GetItem([In] int argIndex)
        {
            // To reach an item by position, the hashed collection is copied into a new list on
            // every call. Each lookup therefore costs O(n), indexes follow the collection's
            // enumeration order, and an out-of-range index throws ArgumentOutOfRangeException from
            // the list indexer.
            return AdapterFactory.ExportObject<ITransmissionLine, ILsmSdkTransmissionLine>(SourceObject.ToList()[argIndex], null);
        }

        public ILsmSdkTransmissionLine GetItemById([In] TLsmSdkTLId argId)
        {
            // SdkUtils.ImportTransmissionLineId converts the run-time id to a TransmissionLineId
            // before the keyed lookup, which avoids the list copy that GetItem makes.
            return AdapterFactory.ExportObject<ITransmissionLine, ILsmSdkTransmissionLine>(SourceObject.GetByKey(SdkUtils.ImportTransmissionLineId(argId)), null);
        }
    }
}
