/*
 * Presents a read-only keyed list of via spans to SDK and COM callers as ILsmSdkViaSpanCollection.
 * Items are reached either by position or by GUID string. Each returned span is wrapped on request
 * by the adapter factory as ILsmSdkViaSpan, using this adapter's resolution context.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.Infrastructure.Adapters;
using Melnotro.Infrastructure.Collections;
using Rt_LayerStackManager.Interfaces;

namespace Melnotro.LayerStackManager.Module.Sdk
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(IReadOnlyHashedList<Guid, IViaSpan>), typeof(ILsmSdkViaSpanCollection), AdapterKind.Export)]
    internal class SdkViaSpanCollectionExportAdapter :
        ExportAdapterBase<IReadOnlyHashedList<Guid, IViaSpan>, ILsmSdkViaSpanCollection>,
        ILsmSdkViaSpanCollection
    {
        public SdkViaSpanCollectionExportAdapter(IReadOnlyHashedList<Guid, IViaSpan> sourceObject,
            IAdapterFactory adapterFactory, object resolutionContext = null)
            : base(sourceObject, adapterFactory, resolutionContext)
        { }

        #region ExportAdapterBase<...> implementation
        protected override ILsmSdkViaSpanCollection TargetObjectImpl => this;
        #endregion

        #region ILsmSdkViaSpanCollection implementation
        public int GetCount()
        {
            return SourceObject.Count;
        }

        public ILsmSdkViaSpan GetItem(int argIndex)
        {
            // The factory wraps the span found at argIndex; no range check is done here.
            return AdapterFactory.ExportObject<IViaSpan, ILsmSdkViaSpan>(SourceObject[argIndex],
                ResolutionContext);
        }

        public ILsmSdkViaSpan GetItemById([In, MarshalAs(UnmanagedType.BStr)] string argId)
        {
            // The id string is parsed with Guid.Parse, so a null or malformed id throws before the
            // lookup; both braced and plain GUID forms parse.
            return AdapterFactory.ExportObject<IViaSpan, ILsmSdkViaSpan>(SourceObject.GetByKey(argId.ImportGuid()),
                ResolutionContext);
        }
        #endregion
    }
}
