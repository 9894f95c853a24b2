/*
 * Holds one rule violation found during compilation: its error kind and level, a descriptor, a
 * detail text, two connection codes and the objects it involves. Related objects are added after
 * construction. Adding a net whose parameters ask to suppress this error kind marks the violation
 * suppressed. DM_AddToViolationManager hands the finished violation to the manager supplied at
 * construction.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Compilation.ViolationManager;
using Melnotro.Sch.Interfaces.Verification;
using Melnotro.Sch.SignalCreator.Model;
using RT_ClientServerInterface;
using RT_Workspace;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class ViolationAdapter : BaseAdapter, IViolation, IDMObject
	{
		private readonly IDocument document;
		private readonly IViolationManager violationManager;
		private readonly TErrorKind errorKind;
		private readonly TErrorLevel errorLevel;
		private readonly string descriptor;
		private readonly string detail;
		private readonly TConnectionCode code1;
		private readonly TConnectionCode code2;

		/// <summary>
		/// Once set, by the constructor argument or by a related net, it is never cleared.
		/// </summary>
		private bool isSuppressed;

		private List<ViolationItem> ViolationItems { get; } = new List<ViolationItem>();

		public ViolationAdapter(Layer3Id id, IDocument document, IViolationManager violationManager, TErrorKind errorKind, TErrorLevel errorLevel, string detail, TConnectionCode code1, TConnectionCode code2, bool isSuppressed = false) : base(id)
		{
			this.document = document;
			this.violationManager = violationManager;
			this.errorKind = errorKind;
			this.errorLevel = errorLevel;
			// The descriptor is looked up once from the error kind and then shared by
			// DM_LongDescriptorString and DM_DescriptorString.
			descriptor = RT_Workspace.Consts.cErrorKindStrings[errorKind];
			this.detail = detail;
			this.code1 = code1;
			this.code2 = code2;
			this.isSuppressed = isSuppressed;
		}

		internal override IDMObjectType ObjectType() => IDMObjectType.eViolation;

		public override string DM_LongDescriptorString() => descriptor;

		public override IDocument DM_OwnerDocument() => document;

		public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eViolation;

		public TErrorKind DM_ErrorKind() => errorKind;

		public TErrorLevel DM_ErrorLevel() => errorLevel;

		public TCompilationStage DM_CompilationStage() => TCompilationStage.NoCompilationStage;

		public void DM_AddRelatedObject(IDMObject argAnObject)
		{
			if (argAnObject != null)
			{
				// Non-net objects become null through the as cast and so never suppress; the |=
				// keeps any earlier suppression.
				isSuppressed |= IsSuppressed(argAnObject as INet);

				ViolationItems.Add(new ViolationItem(argAnObject));
			}
		}

		/// <summary>
		/// Unlike DM_AddRelatedObject, this adds the item without any suppression check.
		/// </summary>
		public void AddViolationItem(ViolationItem item)
		{
			if (item != null)
			{
				ViolationItems.Add(item);
			}
		}

		private bool IsSuppressed(INet net)
		{
			if (net == null)
			{
				return false;
			}

			return UDMUtils.GetObjects<IParameter>(net.DM_ParameterCount(), net.DM_Parameters)
				.Any(p =>
				{
					// A net suppresses the violation when it has a parameter named
					// ErrorKindSetToSuppress, matched without regard to case, whose value parses
					// to this violation's error kind. A value that does not parse is ignored, and
					// one matching parameter is enough.
					if ("ErrorKindSetToSuppress".Equals(p.DM_Name(), System.StringComparison.OrdinalIgnoreCase)
						&& Melnotro.Sch.Base.Utils.BasicTypes.TryGetErrorKind(p.DM_Value() ?? string.Empty, out TErrorKind kind))
					{
						return kind == errorKind;
					}

					return false;
				});
		}

		public int DM_RelatedObjectCount() => ViolationItems.Count;

		public IDMObject DM_RelatedObjects(int argIndex) => ViolationItems[argIndex].RelatedObject;

		public string DM_DescriptorString() => descriptor;

		public string DM_DetailString() => detail;

		public TConnectionCode DM_ConnectionCode1() => code1;

		public TConnectionCode DM_ConnectionCode2() => code2;

		public bool DM_IsSuppressed() => isSuppressed;

		public bool DM_AddToViolationManager()
		{
			// Always returns true after handing this violation to the manager.
			violationManager.AddViolation(this);
			return true;
		}
	}
}
