/*
 * Exposes one transmission line to SDK and COM callers as ILsmSdkTransmissionLine by reading the
 * wrapped ITransmissionLine on each call. Values are translated into SDK-friendly forms:
 * identifiers become brace-formatted GUID strings, optional quantities become
 * TLsmSdkNullableDouble structs in fixed units, and enums are mapped by member name. The getters
 * keep no copies, so each result reflects the source object at the moment of the call.
 */
using System.Runtime.InteropServices;
using Rt_LayerStackManager.Interfaces;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Adapters;

namespace Melnotro.LayerStackManager.Module.Sdk
{
    /// <summary>
    /// COM-visible with no generated class interface, so COM clients reach it only through the
    /// interfaces it implements; the Adapter attribute registers it as the export mapping from
    /// ITransmissionLine to ILsmSdkTransmissionLine.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(ITransmissionLine), typeof(ILsmSdkTransmissionLine), AdapterKind.Export)]
    internal class SdkTransmissionLineExportAdapter :
        ExportAdapterBase<ITransmissionLine, ILsmSdkTransmissionLine>,
        ILsmSdkTransmissionLine
    {
        public SdkTransmissionLineExportAdapter(ITransmissionLine sourceObject,
            IAdapterFactory adapterFactory, object resolutionContext = null)
            : base(sourceObject, adapterFactory, resolutionContext)
        { }

        #region ExportAdapterBase<...> implementation
        /// <summary>
        /// The adapter itself is the exported SDK object, so the target handed to callers is this
        /// instance rather than a separate wrapper.
        /// </summary>
        protected override ILsmSdkTransmissionLine TargetObjectImpl { get { return this; } }
        #endregion

        #region ILsmSdkTransmissionLine implementation
        public TLsmSdkTLId GetState_Id()
        {
            // The composite id becomes a struct of three brace-formatted GUID strings: profile,
            // layer and stack.
            return SourceObject.Id.ExportTransmissionLineId();
        }

        public bool GetState_IsEnabled()
        {
            return SourceObject.IsEnabled;
        }

        public bool GetState_IsDifferential()
        {
            return SourceObject.IsDifferential;
        }

        public bool GetState_HasPlating()
        {
            return SourceObject.HasPlating;
        }

        public TLsmSdkTLCalcMode GetState_CalcMode()
        {
            // Mapped by name: a source member M must have a counterpart LsmTLCalcMode_M in
            // TLsmSdkTLCalcMode (case ignored), otherwise Enum.Parse throws.
            return SourceObject.CalcMode.ConvertEnum<TLCalculationMode, TLsmSdkTLCalcMode>(
                    targetPrefix: "LsmTLCalcMode_");
        }

        public string GetState_TopRefLayerId()
        {
            // ExportGuid uses the "B" format, so the id comes out wrapped in braces; a nullable
            // Guid with no value yields null.
            return SourceObject.TopRefLayerId.ExportGuid();
        }

        public string GetState_BottomRefLayerId()
        {
            return SourceObject.BottomRefLayerId.ExportGuid();
        }

        public TLsmSdkNullableDouble GetState_TraceWidth_mm()
        {
            // A null width propagates through ?. and exports as HasValue false with Value 0.0;
            // otherwise the width is first converted to millimetres, so 4 mil exports as 0.1016.
            return (SourceObject.TraceWidth?.ConvertTo(LengthUnit.Millimeter).Value).ExportNullable();
        }

        public TLsmSdkNullableDouble GetState_EtchFactor()
        {
            // The etch factor is exported as its raw Value with no unit conversion.
            return (SourceObject.EtchFactor?.Value).ExportNullable();
        }

        public TLsmSdkNullableDouble GetState_TraceGap_mm()
        {
            return (SourceObject.TraceGap?.ConvertTo(LengthUnit.Millimeter).Value).ExportNullable();
        }

        public TLsmSdkTLElectricParams GetState_ElectricParameters()
        {
            // Each of the six line parameters becomes its own nullable double, in ohm, ns/m, nH/m
            // or pF/m; the ElectricParameters object is dereferenced, so it must be non-null.
            return SourceObject.ElectricParameters.ExportTLElectricParams();
        }

        public TLsmSdkNullableDouble GetState_ImpedanceErrorPercent()
        {
            // The error is converted to percent before export, so a relative error of 0.02 is
            // reported as 2.
            return (SourceObject.ImpedanceError?.ConvertTo(RelativeUnit.Percent).Value).ExportNullable();
        }

        public string GetState_TLTypeName()
        {
            return SourceObject.TLTypeName;
        }

        public bool GetState_IsCoated()
        {
            return SourceObject.IsCoated;
        }

        public string GetState_CoatedLayerId()
        {
            return SourceObject.CoatedLayerId.ExportGuid();
        }

        public TLsmSdkNullableDouble GetState_CoatedHeight1_mm()
        {
            // Both coating heights and the plane clearance follow the same pattern: null stays
            // absent, otherwise the value is in millimetres.
            return (SourceObject.CoatedHeight1?.ConvertTo(LengthUnit.Millimeter).Value).ExportNullable();
        }

        public TLsmSdkNullableDouble GetState_CoatedHeight2_mm()
        {
            return (SourceObject.CoatedHeight2?.ConvertTo(LengthUnit.Millimeter).Value).ExportNullable();
        }

        public TLsmSdkNullableDouble GetState_ClearanceToPlane_mm()
        {
            return (SourceObject.ClearanceToPlane?.ConvertTo(LengthUnit.Millimeter).Value).ExportNullable();
        }

        public bool GetState_IsCoplanar()
        {
            return SourceObject.IsCoplanar;
        }
        #endregion
    }
}
