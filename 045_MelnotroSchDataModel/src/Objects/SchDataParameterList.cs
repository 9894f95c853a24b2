using Rt_Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
	// Token: 0x020000B0 RID: 176
	public class SchDataParameterList : SchDataGraphicalObject, ISchDataParameterList, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		// Token: 0x060008D9 RID: 2265 RVA: 0x00007EF1 File Offset: 0x000060F1
		public SchDataParameterList(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
			// Both the owner part id and the save index start at zero. UpdateOwner is overridden
			// with an empty body, so the base version never runs for a parameter list.
			this.SetOwnerPartId(0);
			this.SetIndexInSheetForSave(0);
		}

		// Token: 0x060008DA RID: 2266 RVA: 0x00007024 File Offset: 0x00005224
		public override void UpdateOwner(ISchDataObjectList argList)
		{
		}
	}
}
