using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
	// Token: 0x020000B1 RID: 177
	public class SchDataParameterSet : SchDataParametrizedGroup, ISchDataParameterSet, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		// Token: 0x060008DB RID: 2267 RVA: 0x00007F07 File Offset: 0x00006107
		public SchDataParameterSet(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
		}

		// Token: 0x060008DC RID: 2268 RVA: 0x00007F1E File Offset: 0x0000611E
		public string GetName()
		{
			return this.name;
		}

		// Token: 0x060008DD RID: 2269 RVA: 0x00007F26 File Offset: 0x00006126
		public TRotationBy90 GetOrientation()
		{
			return this.orientation;
		}

		// Token: 0x060008DE RID: 2270 RVA: 0x00007F2E File Offset: 0x0000612E
		public TParameterSetStyle GetStyle()
		{
			return this.style;
		}

		// Token: 0x060008DF RID: 2271 RVA: 0x00007F36 File Offset: 0x00006136
		public void SetName(string argValue)
		{
			this.name = argValue;
		}

		// Token: 0x060008E0 RID: 2272 RVA: 0x00007F3F File Offset: 0x0000613F
		public void SetOrientation(TRotationBy90 argValue)
		{
			this.orientation = argValue;
		}

		// Token: 0x060008E1 RID: 2273 RVA: 0x00007F48 File Offset: 0x00006148
		public void SetStyle(TParameterSetStyle argValue)
		{
			this.style = argValue;
		}

		// Token: 0x060008E2 RID: 2274 RVA: 0x00021CA0 File Offset: 0x0001FEA0
		public override void CopyFieldsTo(ISchDataObject argDataObject)
		{
			// Base fields are always copied first. The name, orientation and style are copied only
			// when the target is a parameter set; any other target gets the base fields alone.
			base.CopyFieldsTo(argDataObject);
			ISchDataParameterSet schDataParameterSet = argDataObject as ISchDataParameterSet;
			bool flag = schDataParameterSet == null;
			if (!flag)
			{
				schDataParameterSet.SetOrientation(this.orientation);
				schDataParameterSet.SetName(this.name);
				schDataParameterSet.SetStyle(this.style);
			}
		}

		// Token: 0x060008E3 RID: 2275 RVA: 0x00021CF0 File Offset: 0x0001FEF0
		public override void SetDefault(TUnitSystem argUnit)
		{
			// Base defaults run first, so the directive colour set below replaces any colour the
			// base assigned. Style is not reset here and keeps its current value.
			base.SetDefault(argUnit);
			this.orientation = TRotationBy90.eRotate0;
			// This is the same text as DefaultName. SchDataProbe replaces it after this method
			// returns.
			this.name = "Parameter Set";
			this.SetColor(SchDataColorPreferences.Instance.GetDirective());
		}

		// Token: 0x060008E4 RID: 2276 RVA: 0x00004BFF File Offset: 0x00002DFF
		public override bool HandleNeeded()
		{
			// Always true. SchDataProbe inherits from this class and also returns true.
			return true;
		}

		// Token: 0x040003FC RID: 1020
		private const string DefaultName = "Parameter Set";

		// Token: 0x040003FD RID: 1021
		private string name;

		// Token: 0x040003FE RID: 1022
		private TRotationBy90 orientation;

		// Token: 0x040003FF RID: 1023
		private TParameterSetStyle style;
	}
}
