/*
 * Represents a bus slice, a net made of several sub-signals, whose width, kind, prefix and range
 * are read from a WideSignalContext. Sub-wires are not stored here. Each one is produced on
 * request by the netsProvider from a sub-signal id in the context, in an order that depends on the
 * bus kind.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;
using Rt_Util;
using System;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class WideNetAdapter : NetAdapter
	{
		private readonly WideSignalContext signalContext;
		private readonly Func<Layer3Id, SignalInfo, NetAdapter> netsProvider;

		public WideNetAdapter(
			Layer3Id id,
			SignalInfo signal,
			ProjectAdapter project,
			Func<SignalInfo, DocumentBaseAdapter> ownerDocumentProvider,
			Func<Connection, int> netsIndicesProvider,
			WideSignalContext signalContext,
			Func<Layer3Id, SignalInfo, NetAdapter> netsProvider)
			: base(id, signal, project, ownerDocumentProvider, netsIndicesProvider)
		{
			this.signalContext = signalContext;
			this.netsProvider = netsProvider;
		}

		/// <summary>
		/// Shares the source's context and provider instead of rebuilding them.
		/// </summary>
		protected WideNetAdapter(Layer3Id id, WideNetAdapter wideNet) : base(id, wideNet)
		{
			signalContext = wideNet.signalContext;
			netsProvider = wideNet.netsProvider;
		}

        public override string DM_LongDescriptorString() => "Bus Slice " + DM_FullNetName()
            + (DM_IsInferredObject() ? " (Inferred)" : string.Empty);

		public override INet DM_SubWires(int argIndex)
		{
			// For ascending buses the index is used as given; otherwise it is mirrored, so
			// sub-wire 0 is the last id. With 8 sub-signals, argIndex 0 reads SubSignalsIds[7] and
			// argIndex 7 reads SubSignalsIds[0].
			var index = signalContext.Kind == TBusKind.eBusASC ? argIndex : signalContext.SubSignalsIds.Count - argIndex - 1;
			return netsProvider(signalContext.SubSignalsIds[index], Signal);
		}

		public override int DM_SubWireCount() => signalContext.SubSignalsIds.Count;

		/// <summary>
		/// The text range forms are the integer values from NetBaseAdapterUtils turned into
		/// strings, so the string and integer range methods always agree.
		/// </summary>
		public override string DM_BusRange1() => NetBaseAdapterUtils.GetBusRangeValue1(signalContext).ToString();

		public override string DM_BusRange2() => NetBaseAdapterUtils.GetBusRangeValue2(signalContext).ToString();

		public override int DM_BusRangeValue1() => NetBaseAdapterUtils.GetBusRangeValue1(signalContext);

		public override int DM_BusRangeValue2() => NetBaseAdapterUtils.GetBusRangeValue2(signalContext);

		public override int DM_BusWidth() => signalContext.Width;

		public override TBusKind DM_BusKind() => signalContext.Kind;

		public override bool DM_IsBusSection() => true;

		public override bool DM_IsBusMember() => true;

		public override bool DM_RangeDefinedByValue() => true;

		public override string DM_BusPrefix() => signalContext.Prefix;
	}
}
