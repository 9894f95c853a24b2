/*
 * Exposes one drill span to COM SDK clients as read-only state. The id is returned as a string and
 * the names are passed through unchanged. The span type is mapped from the internal DrillSpanType
 * enum to the SDK enum. The Adapter attribute lets the adapter factory choose this class whenever
 * a drill span is exported, for example from the drill span collection adapter.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Melnotro.Infrastructure.Adapters;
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
    [Adapter(typeof(IDrillSpan), typeof(ILsmSdkDrillSpan), AdapterKind.Default)]
    internal class SdkDrillSpanExportAdapter : ExportAdapterBase<IDrillSpan, ILsmSdkDrillSpan>, ILsmSdkDrillSpan
    {
        public SdkDrillSpanExportAdapter(IDrillSpan sourceObject, IAdapterFactory adapterFactory, object resolutionContext = null)
            : base(sourceObject, adapterFactory, resolutionContext)
        {
            //nothing
        }

        protected override ILsmSdkDrillSpan TargetObjectImpl => this;

        public string GetState_Id()
        {
            // COM callers receive the id as a string formatted by SdkUtils.ExportGuid rather than
            // as a Guid.
            return SdkUtils.ExportGuid(this.SourceObject.Id);
        }

        public string GetState_CustomName()
        {
            // CustomName and AutoName are passed through unchanged.
            return this.SourceObject.CustomName;
        }

        public string GetState_AutoName()
        {
            return this.SourceObject.AutoName;
        }

        public TLsmSdkDrillSpanType GetState_Type()
        {
            // SdkUtils.ConvertEnum is given "LsmDrillSpanType_" as the prefix for the SDK-side
            // enum members.
            return SdkUtils.ConvertEnum<DrillSpanType, TLsmSdkDrillSpanType>(this.SourceObject.Type, targetPrefix: "LsmDrillSpanType_");
        }

        public bool GetState_IsSymmetric()
        {
            return this.SourceObject.IsSymmetric;
        }
    }
}
