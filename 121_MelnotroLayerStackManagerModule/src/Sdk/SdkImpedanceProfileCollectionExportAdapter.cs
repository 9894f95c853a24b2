/*
 * Presents a read-only, Guid-keyed list of impedance profiles to COM SDK clients. Items can be
 * read by position or by a string id. Each item is wrapped on request by the adapter factory into
 * ILsmSdkImpedanceProfile. The Adapter attribute registers the class for this source and target
 * pair.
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
    [Adapter(typeof (IReadOnlyHashedList<Guid, IImpedanceProfile>), typeof (ILsmSdkImpedanceProfileCollection), AdapterKind.Default)]
    internal class SdkImpedanceProfileCollectionExportAdapter
        : ExportAdapterBase<IReadOnlyHashedList<Guid, IImpedanceProfile>, ILsmSdkImpedanceProfileCollection>, ILsmSdkImpedanceProfileCollection
    {
        public SdkImpedanceProfileCollectionExportAdapter(IReadOnlyHashedList<Guid, IImpedanceProfile> sourceObject, IAdapterFactory adapterFactory, object resolutionContext = null)
            : base(sourceObject, adapterFactory, resolutionContext)
        {
            //nothing
        }

        /// <summary>
        /// The adapter implements the SDK interface itself, so it is its own target object.
        /// </summary>
        protected override ILsmSdkImpedanceProfileCollection TargetObjectImpl => this;

        public int GetCount()
        {
            return this.SourceObject.Count;
        }

        public ILsmSdkImpedanceProfile GetItem([In] int argIndex)
        {
            // The resolution context is not passed here, unlike the drill span collection, so
            // items are exported with the factory's default context.
            return this.AdapterFactory.ExportObject<IImpedanceProfile, ILsmSdkImpedanceProfile>(this.SourceObject[argIndex]);
        }

        public ILsmSdkImpedanceProfile GetItemById([In, MarshalAs(UnmanagedType.BStr)] string argId)
        {
            // The string id is parsed by SdkUtils.ImportGuid before GetByKey. Malformed or unknown
            // ids behave however those calls decide.
            var id = SdkUtils.ImportGuid(argId);
            return this.AdapterFactory.ExportObject<IImpedanceProfile, ILsmSdkImpedanceProfile>(this.SourceObject.GetByKey(id));
        }
    }
}
