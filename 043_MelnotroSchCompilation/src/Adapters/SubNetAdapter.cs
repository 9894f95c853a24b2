/*
 * Represents one element of a bus as a net, adding bus-element answers to the NetAdapter base. Its
 * index and prefix come from the SubSignalContext, and its parent bus section is looked up on
 * demand through the supplied netsProvider, using the context's wide signal id.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;
using System;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class SubNetAdapter : NetAdapter
	{
		private readonly SubSignalContext signalContext;
		private readonly Func<Layer3Id, SignalInfo, NetAdapter> netsProvider;

		private bool? isInferred;

		public SubNetAdapter(
			Layer3Id id,
			SignalInfo signal,
			ProjectAdapter project,
			Func<SignalInfo, DocumentBaseAdapter> ownerDocumentProvider,
			Func<Connection, int> netsIndicesProvider,
			SubSignalContext signalContext,
			Func<Layer3Id, SignalInfo, NetAdapter> netsProvider)
			: base(id, signal, project, ownerDocumentProvider, netsIndicesProvider)
		{
			this.signalContext = signalContext;
			this.netsProvider = netsProvider;
		}

		/// <summary>
		/// Copies the context, the provider and any inferred flag already cached, so the copy does
		/// not recompute that flag.
		/// </summary>
		protected SubNetAdapter(Layer3Id id, SubNetAdapter subNet) : base(id, subNet)
		{
			signalContext = subNet.signalContext;
			netsProvider = subNet.netsProvider;
			isInferred = subNet.isInferred;
		}

		public override bool DM_IsInferredObject()
		{
			// Computed from the signal on the first call and then cached; the flag also feeds
			// DM_LongDescriptorString.
			if (!isInferred.HasValue)
			{
				isInferred = UDMUtils.IsInferredSignal(Signal);
			}

			return isInferred.Value;
		}

		/// <summary>
		/// For example, index 3 and prefix D give "Element[3]: D", with " (Inferred)" appended when
		/// the signal is inferred.
		/// </summary>
		public override string DM_LongDescriptorString() =>
			string.Format("Element[{0}]: {1}{2}",
				DM_BusIndex(),
				DM_BusPrefix(),
				DM_IsInferredObject() ? " (Inferred)" : string.Empty);

		public override int DM_ImageIndex() => 34;

		public override int DM_BusIndex() => signalContext.Index;

		public override bool DM_IsBusElement() => true;

		public override bool DM_IsBusMember() => true;

		public override string DM_BusPrefix() => signalContext.BusSignalPrefix;

		public override INet DM_BusSectionParent() => netsProvider(signalContext.WideSignalId, Signal);
	}
}
