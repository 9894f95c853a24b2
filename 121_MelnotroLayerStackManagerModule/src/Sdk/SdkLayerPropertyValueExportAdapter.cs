/*
 * Presents a string-keyed property dictionary to SDK callers. They walk it by index with GetCount
 * and GetKey, then fetch each value with GetValue, which wraps the value through the factory as an
 * IXLibValue handled by SdkLayerPropertyExportAdapter.
 */
namespace Melnotro.LayerStackManager.Module.Sdk {
    using System.Collections.Generic;
    using System.Linq;
    using Melnotro.Infrastructure.Adapters;
    using RT_XLibrariesInterfaces;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Adapter class for the run-time <see cref="IXLibReadOnlyDictionaryByString"/> interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(IReadOnlyDictionary<string, object>), typeof(IXLibReadOnlyDictionaryByString), AdapterKind.ExportFactory)]
    internal class SdkLayerPropertyValueExportAdapter : ExportAdapterBase<IReadOnlyDictionary<string, object>, IXLibReadOnlyDictionaryByString>, IXLibReadOnlyDictionaryByString, IXLibObject {

        public SdkLayerPropertyValueExportAdapter(IReadOnlyDictionary<string, object> sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) {}

        protected override IXLibReadOnlyDictionaryByString TargetObjectImpl { get { return this; } }

        /// <summary>
        ///     Gets the list of interfaces this adapter class implements.
        /// </summary>
        /// <returns>The list of supported interfaces.</returns>
        public string GetSupportedInterfaces() { return SdkUtils.GetSupportedXLibInterfaces(TargetType); }

        public int GetCount() {
            return SourceObject.Count;
        }

        public string GetKey([In] int argIndex) {
            // Each call enumerates the keys from the start, so walking all n keys costs O(n²) and
            // relies on the dictionary yielding keys in the same order every time. An index at or
            // past Count yields null, and a negative index yields the first key.
            return SourceObject.Keys.Skip(argIndex).FirstOrDefault();
        }

        public IXLibObject GetValue([MarshalAs(UnmanagedType.BStr), In] string argKey) {
            // An absent key makes the dictionary indexer throw KeyNotFoundException, so callers
            // can check ContainsKey first.
            return AdapterFactory.ExportObject<object, IXLibValue>(SourceObject[argKey], null);
        }

        public bool ContainsKey([MarshalAs(UnmanagedType.BStr), In] string argKey) {
            return SourceObject.ContainsKey(argKey);
        }
    }
}
