/*
 * Exposes any enumerable property value as a read-only list addressed by index, rewrapping each
 * element through the factory as an IXLibValue.
 */
namespace Melnotro.LayerStackManager.Module.Sdk {
    using Melnotro.Data.Dimensional;
    using Melnotro.ExtensibleLibraries;
    using Melnotro.ExtensibleLibraries.Service;
    using Melnotro.Infrastructure.Adapters;
    using RT_XLibrariesInterfaces;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    ///     Adapter class for the run-time <see cref="IXLibReadOnlyList"/> interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(IEnumerable), typeof(IXLibReadOnlyList), AdapterKind.ExportFactory)]
    internal class SdkLayerPropertyValueListExportAdapter : ExportAdapterBase<IEnumerable, IXLibReadOnlyList>, IXLibReadOnlyList, IXLibObject {
        public SdkLayerPropertyValueListExportAdapter(IEnumerable sourceObject, IAdapterFactory adapterFactory,
            object resolutionContext = null) : base(sourceObject, adapterFactory, resolutionContext) {
        }

        protected override IXLibReadOnlyList TargetObjectImpl { get { return this; } }

        public string GetSupportedInterfaces() { return SdkUtils.GetSupportedXLibInterfaces(TargetType); }

        public int GetCount() {
            // IEnumerable carries no count, so this counts by enumerating the whole sequence on
            // every call.
            return SourceObject.Cast<object>().Count();
        }

        public IXLibObject GetItem(int argIndex) {
            // Enumerates afresh up to the index on every call. An index at or past the end gives
            // null.
            var asAny = SourceObject.Cast<object>().Skip(argIndex).FirstOrDefault();
            DictionaryEntry entry;
            // Enumerating a non-generic IDictionary yields DictionaryEntry items, and only the
            // Value is exported. A dictionary holding {"a": 1} therefore becomes a one-item list
            // holding 1, and its keys are dropped.
            if (asAny is DictionaryEntry) {
                entry = (DictionaryEntry)asAny;
                asAny = entry.Value;
            }

            return AdapterFactory.ExportObject<object, IXLibValue>(asAny, ResolutionContext);
        }
    }
}
