/*
 * Presents the harness definition built from a signal as a net whose scope is harness and which
 * counts as local. It has no net names and a bus width of -1, and it reports its harness type from
 * the shared signal context. Comparison orders by base comparison, then signal full name, then the
 * general net comparison.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.Compiler;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using RT_Workspace;
using System;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class HarnessNetAdapter : NetAdapter
	{
		private readonly HarnessSignalContext signalContext;

		public HarnessNetAdapter(Layer3Id id, SignalInfo signal, ProjectAdapter project,
			Func<SignalInfo, DocumentBaseAdapter> ownerDocumentProvider, Func<Connection, int> netsIndicesProvider, HarnessSignalContext signalContext)
			: base(id, signal, project, ownerDocumentProvider, netsIndicesProvider)
		{
			
			// Overrides the index that the base net adapter may have set; the value -1 is kept for
			// harness nets.
			Index = -1;
			this.signalContext = signalContext;
		}

		/// <summary>
		/// The copy shares the same signal context object with the source net.
		/// </summary>
		protected HarnessNetAdapter(Layer3Id id, HarnessNetAdapter harnessNet) : base(id, harnessNet)
		{
			signalContext = harnessNet.signalContext;
		}

		public static int Compare(HarnessNetAdapter harnessNet1, HarnessNetAdapter harnessNet2)
		{
			var compare = BaseAdapter.Compare(harnessNet1, harnessNet2);
			if (compare != 0)
			{
				return compare;
			}

			compare = AlphaNumericComparatorFast.Instance.Compare(harnessNet1.Signal.FullNameInfo.FullName, harnessNet2.Signal.FullNameInfo.FullName);
			if (compare != 0)
			{
				return compare;
			}
			return NetBaseAdapter.Compare(harnessNet1, harnessNet2);
		}

		public override string DM_LongDescriptorString()
		{
			return $"Harness Definition in {DM_OwnerDocumentName()}";
		}

		public override TNetScope DM_Scope()
		{
			return TNetScope.eScheme_Harness;
		}

		public override string DM_CalculatedNetName()
		{
			return null;
		}

		public override bool DM_IsLocal()
		{
			return true;
		}

		public override string DM_NetName()
		{
			return null;
		}

		public override string DM_FullNetName()
		{
			return null;
		}

		public override int DM_BusWidth()
		{
			return -1;
		}

		public override string DM_HarnessType()
		{
			return signalContext.HarnessType;
		}
	}
}
