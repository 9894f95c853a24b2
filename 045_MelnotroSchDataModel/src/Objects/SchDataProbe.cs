using RT_SchDataModel;

namespace Melnotro.Sch.DataModel.Objects
{
	// Token: 0x020000B6 RID: 182
	public class SchDataProbe : SchDataParameterSet, ISchDataProbe, ISchDataParameterSet, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		// Token: 0x0600095C RID: 2396 RVA: 0x0000833b File Offset: 0x0000653b
		public SchDataProbe(Rt_Schematic.ISch_BasicContainer owner, Rt_Schematic.TObjectId objectId) : base(owner, objectId)
		{
		}

		// Token: 0x0600095D RID: 2397 RVA: 0x00008355 File Offset: 0x00006555
		public override void SetDefault(Rt_Schematic.TUnitSystem argUnit)
		{
			base.SetDefault(argUnit);
			// This runs after the parameter set defaults and replaces the name "Parameter Set"
			// with "Probe". Orientation and the directive colour stay as the base set them.
			this.SetName("Probe");
		}

		// Token: 0x0600095E RID: 2398 RVA: 0x00004BFF File Offset: 0x00002DFF
		public override bool HandleNeeded()
		{
			return true;
		}

		// Token: 0x04000441 RID: 1089
		private const string DefaultName = "Probe";
	}
}
