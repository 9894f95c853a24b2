/*
 * Exposes a harness connector through the sheet-symbol and component interfaces. Its sheet entries
 * are harness entry adapters, added one at a time and then sorted. The owner document is not
 * stored: each DM_OwnerDocument call passes the connector's schematic id and the stored hierarchy
 * path to the supplied provider. Every designator is derived from the harness type, and the
 * child-sheet and library identity members return empty values.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.SignalCreator.Model;
using Melnotro.Sch.SignalCreator.Project;
using RT_Workspace;
using System;
using System.Collections.Generic;
using Melnotro.Sch.Core.Utils;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class HarnessConnectorAdapter : BaseAdapter, ISheetSymbol

	{
		private readonly HierarchyPath hierarchyPath;
		/// <summary>
		/// Called on each DM_OwnerDocument request, so the compare chain below may invoke it
		/// several times per comparison.
		/// </summary>
		private readonly Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider;

		private readonly List<NetItemHarnessEntryAdapter> harnessEntries = new List<NetItemHarnessEntryAdapter>();

		public HarnessConnector HarnessConnector { get; }

		public HarnessConnectorAdapter(Layer3Id id, HarnessConnector harnessConnector, HierarchyPath hierarchyPath, Func<Layer2Id, HierarchyPath, DocumentAdapter> ownerDocumentProvider) : base(id)
		{
			HarnessConnector = harnessConnector;
			this.hierarchyPath = hierarchyPath;
			this.ownerDocumentProvider = ownerDocumentProvider;
		}

		#region IDMObject Members

		internal override IDMObjectType ObjectType()
		{
			return IDMObjectType.eHarnessConnector;
		}

		internal void AddHarnessEntry(NetItemHarnessEntryAdapter harnessEntry)
		{
			harnessEntries.Add(harnessEntry);
		}

		internal void SortHarnessEntries()
		{
			// Call after all entries are added; DM_SheetEntries indices follow this order.
			harnessEntries.Sort(NetItemAdapter.Compare);
		}

		/// <summary>
		/// Breaks ties in this order: base comparison, physical designator (the harness type),
		/// owner document name, connector location, and finally the owner document's room name.
		/// </summary>
		public static int Compare(HarnessConnectorAdapter harnessConnector1, HarnessConnectorAdapter harnessConnector2)
		{
			var compare = BaseAdapter.Compare(harnessConnector1, harnessConnector2);
			if (compare != 0)
			{
				return compare;
			}

			compare = AlphaNumericComparatorFast.Instance.Compare(harnessConnector1.DM_PhysicalDesignator(), harnessConnector2.DM_PhysicalDesignator());
			if (compare != 0)
			{
				return compare;
			}

			compare = AlphaNumericComparatorFast.Instance.Compare(harnessConnector1.DM_OwnerDocumentName(), harnessConnector2.DM_OwnerDocumentName());
			if (compare != 0)
			{
				return compare;
			}

			compare = harnessConnector1.HarnessConnector.Location.CompareTo(harnessConnector2.HarnessConnector.Location);
			if (compare != 0)
			{
				return compare;
			}

			return AlphaNumericComparatorFast.Instance.Compare(harnessConnector1.DM_OwnerDocument().DM_PhysicalRoomName(), harnessConnector2.DM_OwnerDocument().DM_PhysicalRoomName());
		}

		public override int DM_LocationX()
		{
			return HarnessConnector.Location.X;
		}

		public override int DM_LocationY()
		{
			return HarnessConnector.Location.Y;
		}

		public override string DM_LongDescriptorString()
		{
			return ObjectsDescriptorsUtils.GetSheetSymbolDescriptor(
				DM_ObjectKindString(),
				DM_PhysicalDesignator());
		}

		public override string DM_ShortDescriptorString()
		{
			return DM_LogicalDesignator();
		}

		public override string DM_PrimaryCrossProbeString()
		{
			return DM_LogicalDesignator();
		}

		public override IDocument DM_OwnerDocument()
		{
			return ownerDocumentProvider(HarnessConnector.GetSchematicId(), hierarchyPath);
		}

		public override TWorkspaceObjectId DM_ObjectKind()
		{
			return TWorkspaceObjectId.cwSheetSymbol;
		}

		#endregion

		#region ISheetSymbol Members

		/// <summary>
		/// Indexes the list filled by AddHarnessEntry, so it must be read within
		/// DM_SheetEntryCount.
		/// </summary>
		public INetItem DM_SheetEntries(int argIndex)
		{
			return harnessEntries[argIndex];
		}

		public int DM_SheetEntryCount()
		{
			return harnessEntries.Count;
		}

		public IDocument DM_ChildSheet(int argIndex)
		{
			return null;
		}

		public int DM_ChildSheetCount()
		{
			return 0;
		}

		public string DM_SheetSymbolFileName()
		{
			return "{}";
		}

		/// <summary>
		/// The logical designator is the harness type, and the physical designator and both
		/// descriptor strings reuse it. Two connectors of the same harness type therefore share a
		/// designator.
		/// </summary>
		public string DM_LogicalDesignator()
		{
			return HarnessConnector.GetHarnessType().GetValueToReturn();
		}

		public string DM_CalculatedDesignator()
		{
			return null;
		}

		public string DM_PhysicalDesignator()
		{
			return DM_LogicalDesignator();
		}

		#endregion

		#region IComponent Members

		public string DM_UniqueId()
		{
			return null;
		}

		public string DM_DesignItemID()
		{
			return null;
		}

		public string DM_SourceLibraryName()
		{
			return null;
		}

		public string DM_VaultGUID()
		{
			return null;
		}

		public string DM_ItemGUID()
		{
			return null;
		}

		public string DM_RevisionGUID()
		{
			return null;
		}

		public int DM_SymbolType()
		{			
			return 0;
		}

		/// <summary>
		/// A harness connector cannot be replicated; this always throws an invalid operation
		/// exception.
		/// </summary>
		public ISheetSymbol DM_Replicate(IDMObject argDocument)
		{
			throw ExceptionUtils.CreateInvalidOperationException("DM_Replicate", this);
		}

		public string DM_RawSheetSymbolFileName()
		{
			return null;
		}

		#endregion
	}
}
