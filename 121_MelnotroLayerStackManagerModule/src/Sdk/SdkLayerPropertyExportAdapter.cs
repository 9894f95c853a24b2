/*
 * Captures one property value as a read-only IXLibValue. The constructor works out the value's
 * type name, a serialized string and, for dimensional values, a number in the standard unit, and
 * the getters return these cached results. Enumerable values are also exposed as a list through
 * the factory, which reaches SdkLayerPropertyValueListExportAdapter.
 */
namespace Melnotro.LayerStackManager.Module.Sdk {
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.ExtensibleLibraries.Service;
    using Melnotro.Infrastructure.Adapters;
    using RT_XLibrariesInterfaces;
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Adapter class for the run-time <see cref="IXLibValue"/> interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(object), typeof(IXLibValue), AdapterKind.ExportFactory)]
    internal class SdkLayerPropertyExportAdapter : ExportAdapterBase<object, IXLibValue>, IXLibValue, IXLibObject {
        public SdkLayerPropertyExportAdapter(object sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) {
            // SourceObject is dereferenced here, so the constructor requires a non-null value.
            this.TypeName = SerializationHelper.TypeToString(SourceObject.GetType());
            PropertyValueSerializationMethod serMethod;
            // PropertyValueToString reports through the out parameter how it serialized the value.
            // GetState_SerMethod later returns that choice as its enum name.
            this.StrVal = SerializationHelper.PropertyValueToString(SourceObject, out serMethod);
            this.SerMethod = serMethod;
            // Only values implementing IDimValue fill Dimension and DimStdVal. For any other
            // value, Dimension stays null and DimStdVal stays 0.
            var asDimVal = SourceObject as IDimValue;
            if (asDimVal != null) {
                var asImpl = new DimValue(asDimVal);
                this.Dimension = asImpl.DimUnit.Dimension;
                this.DimStdVal = asImpl.ToStandardUnit().Value;
            }
        }

        private string TypeName { get; }

        private PropertyValueSerializationMethod SerMethod { get; }

        private string StrVal { get; }

        private Dimension? Dimension { get; }

        private double DimStdVal { get; }

        protected override IXLibValue TargetObjectImpl { get { return this; } }

        public string GetSupportedInterfaces() { return SdkUtils.GetSupportedXLibInterfaces(TargetType); }

        public string GetState_TypeName() { return TypeName; }

        public string GetState_SerMethod() { return SerMethod.ToString(); }

        public string GetState_StrVal() { return StrVal; }

        public string GetState_Dimension() { return SdkUtils.ExportDimension(Dimension); }

        public double GetState_DimStdValue() { return DimStdVal; }

        /// <summary>
        /// Values that are not enumerable reach the factory as null. A string value is IEnumerable
        /// too, so it is passed on here as well.
        /// </summary>
        public IXLibReadOnlyList GetState_List() { return AdapterFactory.ExportObject<IEnumerable, IXLibReadOnlyList>(SourceObject as IEnumerable, ResolutionContext); }

        public IXLibEntityReference GetState_EntityReference() { return null; }
    }
}
