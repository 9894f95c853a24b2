/*
 * Exposes one impedance profile to COM SDK clients as read-only state. The id is returned as a
 * string and the names are passed through unchanged. The profile type is mapped to the SDK enum.
 * The impedance and tolerance are returned as plain doubles in fixed units, ohms and percent,
 * whatever units the source values carry. The Adapter attribute lets the factory choose this class
 * for impedance profile exports.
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
    [Adapter(typeof(IImpedanceProfile), typeof(ILsmSdkImpedanceProfile), AdapterKind.Default)]
    internal class SdkImpedanceProfileExportAdapter : ExportAdapterBase<IImpedanceProfile, ILsmSdkImpedanceProfile>, ILsmSdkImpedanceProfile
    {
        public SdkImpedanceProfileExportAdapter(IImpedanceProfile sourceObject, IAdapterFactory adapterFactory, object resolutionContext = null)
            : base(sourceObject, adapterFactory, resolutionContext)
        {
            //nothing
        }

        protected override ILsmSdkImpedanceProfile TargetObjectImpl => this;

        public string GetState_Id()
        {
            return SdkUtils.ExportGuid(this.SourceObject.Id);
        }

        public string GetState_CustomName()
        {
            return this.SourceObject.CustomName;
        }

        public string GetState_AutoName()
        {
            return this.SourceObject.AutoName;
        }

        public TLsmSdkImpedanceProfileType GetState_Type()
        {
            // SdkUtils.ConvertEnum is given "LsmTLImpedance_" as the prefix for the SDK-side enum
            // members.
            return SdkUtils.ConvertEnum<ImpedanceProfileType, TLsmSdkImpedanceProfileType>(this.SourceObject.Type, targetPrefix: "LsmTLImpedance_");
        }

        public double GetState_Impedance_ohm()
        {
            // Converting before reading Value fixes the unit for SDK callers. A stored value in
            // another resistance unit is returned scaled to ohms, so a 50 ohm target reads as 50.
            var impedance = this.SourceObject.Impedance;
            impedance = impedance.ConvertTo(Melnotro.Data.Dimensional.ElectricResistanceUnit.Ohm);
            return impedance.Value;
        }

        public double GetState_TolerancePercent()
        {
            // The tolerance is converted to percent before Value is read, so the caller always
            // sees a percentage, for example 10 for a ten percent tolerance, whatever relative
            // unit it was stored in.
            var tolerance = this.SourceObject.Tolerance;
            tolerance = tolerance.ConvertTo(Melnotro.Data.Dimensional.RelativeUnit.Percent);
            return tolerance.Value;
        }
    }
}
