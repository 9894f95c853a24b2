/*
 * Exposes the stackup root to SDK callers. Enum settings are mapped to run-time enums, roughness
 * figures are converted to fixed units, and the stack, impedance profile and transmission line
 * collections are each wrapped through the adapter factory. Stacks lead to
 * SdkLayerStackCollectionExportAdapter and transmission lines to
 * SdkTransmissionLineCollectionExportAdapter, so a caller descends from here to stacks, layers and
 * their properties.
 */
namespace Melnotro.LayerStackManager.Module.Sdk {
    using Melnotro.Data.Dimensional;
    using Melnotro.Infrastructure.Adapters;
    using Rt_LayerStackManager.Interfaces;
    using System.Runtime.InteropServices;

    /// <summary>
    ///     Adapter class for the run-time <see cref="ILsmSdkStackup"/> interface.
    ///     Note that this class does not have a corresponding import class, since the run-time
    ///     object only allows read-only access to the object graph.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(IStackup), typeof(ILsmSdkStackup), AdapterKind.ExportFactory)]
    internal class SdkStackupExportAdapter : ExportAdapterBase<IStackup, ILsmSdkStackup>, ILsmSdkStackup {
        public SdkStackupExportAdapter(IStackup sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) {}

        protected override ILsmSdkStackup TargetObjectImpl { get { return this; } }

        public TLsmSdkStackupType GetState_Type() { return SdkUtils.ConvertEnum<StackupType, TLsmSdkStackupType>(SourceObject.Type, null, "LsmStackup_"); }

        public bool GetState_IsSymmetric() { return SourceObject.IsSymmetric; }

        public TLsmSdkRoughnessModelType GetState_RoughnessModelType() { return SdkUtils.ConvertEnum<RoughnessModelType, TLsmSdkRoughnessModelType>(SourceObject.RoughnessModelType, null, "LsmTLRoughnessModel_"); }

        /// <summary>
        /// Converts from whatever length unit the value is held in, so callers always get
        /// millimetres: a stored 5 micrometres comes back as 0.005.
        /// </summary>
        public double GetState_RoughnessFactorModelSR_mm() {
            var val = SourceObject.RoughnessFactorModelSR;
            val = val.ConvertTo(LengthUnit.Millimeter);
            return val.Value;
        }

        /// <summary>
        /// The value is converted to percent before the bare number is returned, so a ratio of 0.25
        /// comes back as 25.
        /// </summary>
        public double GetState_RoughnessFactorModelRFPercent() { return SourceObject.RoughnessFactorModelRF.ConvertTo(RelativeUnit.Percent).Value; }

        /// <summary>
        /// Each collection is exported with a null resolution context, and the factory is asked
        /// again on every call.
        /// </summary>
        public ILsmSdkLayerStackCollection GetState_Stacks() { return AdapterFactory.ExportObject<Infrastructure.Collections.IReadOnlyHashedList<System.Guid, ILayerStack>, ILsmSdkLayerStackCollection>(SourceObject.Stacks, null); }

        public ILsmSdkImpedanceProfileCollection GetState_ImpedanceProfiles() { return AdapterFactory.ExportObject<Infrastructure.Collections.IReadOnlyHashedList<System.Guid, IImpedanceProfile>, ILsmSdkImpedanceProfileCollection>(SourceObject.ImpedanceProfiles, null); }

        public ILsmSdkTransmissionLineCollection GetState_TransmissionLines() { return AdapterFactory.ExportObject<Infrastructure.Collections.IReadOnlyHashedCollection<TransmissionLineId, ITransmissionLine>, ILsmSdkTransmissionLineCollection>(SourceObject.TransmissionLines, null); }
    }
}
