/*
 * Exposes a single via span to SDK and COM callers as ILsmSdkViaSpan, reading the wrapped IViaSpan
 * on every call. It returns the id as a braced GUID string, both names unchanged, the span type
 * mapped by enum member name, and the symmetry flag.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.Infrastructure.Adapters;
using Rt_LayerStackManager.Interfaces;

namespace Melnotro.LayerStackManager.Module.Sdk
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Adapter(typeof(IViaSpan), typeof(ILsmSdkViaSpan), AdapterKind.Export)]
    internal class SdkViaSpanExportAdapter :
        ExportAdapterBase<IViaSpan, ILsmSdkViaSpan>,
        ILsmSdkViaSpan
    {
        public SdkViaSpanExportAdapter(IViaSpan sourceObject,
            IAdapterFactory adapterFactory, object resolutionContext = null)
            : base(sourceObject, adapterFactory, resolutionContext)
        { }

        #region ExportAdapterBase<...> implementation
        /// <summary>
        /// Returns itself as the exported object, so no separate target instance exists.
        /// </summary>
        protected override ILsmSdkViaSpan TargetObjectImpl => this;
        #endregion

        #region ILsmSdkViaSpan implementation

        public string GetState_Id()
        {
            return SourceObject.Id.ExportGuid();
        }

        public string GetState_CustomName()
        {
            return SourceObject.CustomName;
        }

        public string GetState_AutoName()
        {
            return SourceObject.AutoName;
        }

        public TLsmSdkViaSpanType GetState_Type()
        {
            // A source member M maps to LsmViaSpanType_M in TLsmSdkViaSpanType, matched
            // case-insensitively; a missing counterpart makes Enum.Parse throw.
            return SourceObject.Type.ConvertEnum<ViaSpanType, TLsmSdkViaSpanType>(
                    targetPrefix: "LsmViaSpanType_");
        }

        public bool GetState_IsSymmetric()
        {
            return SourceObject.IsSymmetric;
        }
        #endregion
    }
}
