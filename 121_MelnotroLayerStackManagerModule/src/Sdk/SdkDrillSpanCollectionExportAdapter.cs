/*
 * Presents a read-only, Guid-keyed list of drill spans to COM SDK clients. Items can be read by
 * position or by a string id. Each item is wrapped on request by the adapter factory into
 * ILsmSdkDrillSpan, passing along this adapter's resolution context. The Adapter attribute
 * registers the class for this source and target pair, so the factory picks it when a drill span
 * list is exported.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Melnotro.Infrastructure.Adapters;
using Melnotro.Infrastructure.Collections;
using Melnotro.LayerStackManager.Implementation;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Converters;
using Rt_LayerStackManager.Interfaces;
using Rt_LayerStackCore;
using RT_ClientServerInterface;

namespace Melnotro.LayerStackManager.Module.Sdk
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof (IReadOnlyHashedList<Guid, IDrillSpan>), typeof (ILsmSdkDrillSpanCollection), AdapterKind.Default)]
    internal class SdkDrillSpanCollectionExportAdapter
        : ExportAdapterBase<IReadOnlyHashedList<Guid, IDrillSpan>, ILsmSdkDrillSpanCollection>, ILsmSdkDrillSpanCollection
    {
        public SdkDrillSpanCollectionExportAdapter(IReadOnlyHashedList<Guid, IDrillSpan> sourceObject, IAdapterFactory adapterFactory, object resolutionContext = null)
            : base(sourceObject, adapterFactory, resolutionContext)
        {
            //nothing
        }

        /// <summary>
        /// The adapter implements the SDK interface itself, so it is its own target object.
        /// </summary>
        protected override ILsmSdkDrillSpanCollection TargetObjectImpl => this;

        public int GetCount()
        {
            return this.SourceObject.Count;
        }

        public ILsmSdkDrillSpan GetItem(int argIndex)
        {
            // Creates a new export wrapper on each call. Index bounds are checked by the source
            // list.
            return this.AdapterFactory.ExportObject<IDrillSpan, ILsmSdkDrillSpan>(this.SourceObject[argIndex], this.ResolutionContext);
        }

        public ILsmSdkDrillSpan GetItemById([In, MarshalAs(UnmanagedType.BStr)] string argId)
        {
            // The string id is parsed by SdkUtils.ImportGuid before the keyed lookup. How a
            // malformed or unknown id behaves is decided by those two calls.
            var id = SdkUtils.ImportGuid(argId);
            return this.AdapterFactory.ExportObject<IDrillSpan, ILsmSdkDrillSpan>(this.SourceObject.GetByKey(id), this.ResolutionContext);
        }
    }
}
