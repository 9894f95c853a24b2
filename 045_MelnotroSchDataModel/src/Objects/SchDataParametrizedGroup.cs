using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
	// Token: 0x020000B2 RID: 178
	public class SchDataParametrizedGroup : SchDataGraphicalObject, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		// Token: 0x060008E5 RID: 2277 RVA: 0x00021D35 File Offset: 0x0001FF35
		public SchDataParametrizedGroup(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
		}

		// Token: 0x060008E6 RID: 2278 RVA: 0x000062AB File Offset: 0x000044AB
		public SchDataParametrizedGroup(SchDataParametrizedGroup dataParametrizedGroup) : base(dataParametrizedGroup)
		{
		}
	}
}
