/*
 * Wraps a text frame's string and owner document as a workspace object of kind eTextFrame. The
 * stored text is passed through UDMUtils.GetValueToReturn each time DM_Text is called.
 */
using Melnotro.Sch.Compilation.AdaptersUtils;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.SignalCreator.Model;
using Rt_Schematic;
using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
	public class TextFrameAdapter : BaseAdapter, ITextFrame, IDMObject
	{
		private readonly string text;
		private readonly DocumentAdapter ownerDocument;

		public TextFrameAdapter(Layer3Id id, string text, DocumentAdapter ownerDocument) : base(id)
		{
			this.text = text;
			this.ownerDocument = ownerDocument;
		}

		internal override IDMObjectType ObjectType() => IDMObjectType.eTextFrame;

		public override string DM_LongDescriptorString() => DM_ObjectKindString();

		public override IDocument DM_OwnerDocument() => ownerDocument;

		public override TWorkspaceObjectId DM_ObjectKind() => TWorkspaceObjectId.eTextFrame;

		/// <summary>
		/// Reports the fixed TObjectId.SERIALIZABLE_MAX for every text frame rather than a
		/// per-object id.
		/// </summary>
		public override TObjectId GetObjectId() => TObjectId.SERIALIZABLE_MAX;

		public string DM_Text() => UDMUtils.GetValueToReturn(text);
	}
}
