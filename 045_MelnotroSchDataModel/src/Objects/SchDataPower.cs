using System;
using System.Linq;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
	// Token: 0x020000B5 RID: 181
	public class SchDataPower : SchDataLabel, ISchDataPower, ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		// Token: 0x06000951 RID: 2385 RVA: 0x000082e4 File Offset: 0x000064e4
		public SchDataPower(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
		}

		// Token: 0x06000952 RID: 2386 RVA: 0x000082fb File Offset: 0x000064fb
		public bool GetIsCrossSheetConnector()
		{
			return this.isCrossSheetConnector;
		}

		// Token: 0x06000953 RID: 2387 RVA: 0x00008303 File Offset: 0x00006503
		public bool GetShowNetName()
		{
			return this.showNetName;
		}

		// Token: 0x06000954 RID: 2388 RVA: 0x0000830b File Offset: 0x0000650B
		public TPowerObjectStyle GetStyle()
		{
			return this.style;
		}

		// Token: 0x06000955 RID: 2389 RVA: 0x00008313 File Offset: 0x00006513
		public void SetIsCrossSheetConnector(bool argValue)
		{
			this.isCrossSheetConnector = argValue;
		}

		// Token: 0x06000956 RID: 2390 RVA: 0x0000831c File Offset: 0x0000651c
		public void SetShowNetName(bool argValue)
		{
			this.showNetName = argValue;
		}

		// Token: 0x06000957 RID: 2391 RVA: 0x00008325 File Offset: 0x00006525
		public void SetStyle(TPowerObjectStyle argValue)
		{
			this.style = argValue;
		}

		// Token: 0x06000958 RID: 2392 RVA: 0x00007024 File Offset: 0x00005224
		public override void UpdateFontIDFromOrientation(bool argDisplayAsRotated)
		{
		}

		// Token: 0x06000959 RID: 2393 RVA: 0x000224E0 File Offset: 0x000206E0
		public override void CopyFieldsTo(ISchDataObject argDataObject)
		{
			base.CopyFieldsTo(argDataObject);
			ISchDataPower schDataPower;
			// Style, the cross-sheet flag and show-net-name are copied only when the target is a
			// power object. Other targets get only the label fields.
			bool flag = (schDataPower = (argDataObject as ISchDataPower)) == null;
			if (!flag)
			{
				schDataPower.SetStyle(this.style);
				schDataPower.SetIsCrossSheetConnector(this.isCrossSheetConnector);
				schDataPower.SetShowNetName(this.showNetName);
			}
		}

		// Token: 0x0600095A RID: 2394 RVA: 0x00022524 File Offset: 0x00020724
		public override void SetDefault(TUnitSystem argUnit)
		{
			base.SetDefault(argUnit);
			// The style must be set before the line below, because the show-net-name default is
			// computed from it.
			this.style = TPowerObjectStyle.ePowerObjectStyle_Bar;
			this.isCrossSheetConnector = false;
			// The net name is shown only when the style is not in the ground type set. SetStyle
			// does not recompute this flag, so changing the style later leaves it as it was.
			this.showNetName = !Consts.cGroundTypeSet.Contains(this.style);
			// The power colour replaces any colour set by the label defaults.
			this.SetColor(SchDataColorPreferences.Instance.GetPower());
		}

		// Token: 0x0600095B RID: 2395 RVA: 0x00004BFF File Offset: 0x00002DFF
		public override bool HandleNeeded()
		{
			return true;
		}

		// Token: 0x0400043E RID: 1086
		private bool isCrossSheetConnector;

		// Token: 0x0400043F RID: 1087
		private bool showNetName;

		// Token: 0x04000440 RID: 1088
		private TPowerObjectStyle style;
	}
}
