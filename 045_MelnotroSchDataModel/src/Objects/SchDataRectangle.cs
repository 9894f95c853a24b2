using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;
using rt_basic;
using TSize = Rt_Schematic.TSize;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
	// Token: 0x020000B7 RID: 183
	public class SchDataRectangle : SchDataGraphicalObject, ISchDataRectangle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		// Token: 0x0600095F RID: 2399 RVA: 0x0000836F File Offset: 0x0000656F
		public SchDataRectangle(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
		}

		// Token: 0x06000960 RID: 2400 RVA: 0x0000837E File Offset: 0x0000657E
		public TLocation GetCorner()
		{
			return this.corner;
		}

		// Token: 0x06000961 RID: 2401 RVA: 0x00008386 File Offset: 0x00006586
		public bool GetIsSolid()
		{
			return this.isSolid;
		}

		// Token: 0x06000962 RID: 2402 RVA: 0x0000838E File Offset: 0x0000658E
		public TSize GetLineWidth()
		{
			return this.lineWidth;
		}

		// Token: 0x06000963 RID: 2403 RVA: 0x00008396 File Offset: 0x00006596
		public bool GetTransparent()
		{
			return this.transparent;
		}

		// Token: 0x06000964 RID: 2404 RVA: 0x0000839e File Offset: 0x0000659e
		public void SetCorner(TLocation value)
		{
			this.corner = value;
		}

		// Token: 0x06000965 RID: 2405 RVA: 0x000083a7 File Offset: 0x000065a7
		public void SetIsSolid(bool value)
		{
			this.isSolid = value;
		}

		// Token: 0x06000966 RID: 2406 RVA: 0x000083b0 File Offset: 0x000065b0
		public void SetLineWidth(TSize value)
		{
			this.lineWidth = value;
		}

		// Token: 0x06000967 RID: 2407 RVA: 0x000083b9 File Offset: 0x000065b9
		public void SetTransparent(bool value)
		{
			this.transparent = value;
		}

		// Token: 0x06000968 RID: 2408 RVA: 0x00022547 File Offset: 0x00020747
		public override void MoveByXY(int x, int y)
		{
			// The corner is stored apart from the base location, so it is shifted by the same
			// offset here. For example, a move by (10, -5) takes corner (100, 200) to (110, 195).
			// The sums are plain int additions.
			base.MoveByXY(x, y);
			this.corner.X = this.corner.X + x;
			this.corner.Y = this.corner.Y + y;
		}

		// Token: 0x06000969 RID: 2409 RVA: 0x0002257C File Offset: 0x0002077C
		public override void CopyFieldsTo(ISchDataObject dataObject)
		{
			// Base fields first. The corner, line width, solid flag and transparency are copied
			// only when the target is a rectangle.
			base.CopyFieldsTo(dataObject);
			ISchDataRectangle schDataRectangle;
			bool flag = (schDataRectangle = (dataObject as ISchDataRectangle)) == null;
			if (!flag)
			{
				schDataRectangle.SetCorner(this.corner);
				schDataRectangle.SetLineWidth(this.lineWidth);
				schDataRectangle.SetIsSolid(this.isSolid);
				schDataRectangle.SetTransparent(this.transparent);
			}
		}

		// Token: 0x0600096A RID: 2410 RVA: 0x000225D8 File Offset: 0x000207D8
		public override void SetDefault(TUnitSystem unit)
		{
			base.SetDefault(unit);
			this.lineWidth = TSize.eZero;
			this.isSolid = true;
			this.transparent = false;
			// TLocation is a struct, so the local is filled field by field and then stored. Each
			// coordinate comes from its own table indexed by the unit system.
			TLocation corner;
			corner.X = Consts.cDefaultRectangleCornerX[unit];
			corner.Y = Consts.cDefaultRectangleCornerY[unit];
			this.SetCorner(corner);
			// The border colour is set through SetColor and the fill colour through SetAreaColor,
			// both from the current preferences, replacing any base colours.
			this.SetColor(SchDataColorPreferences.Instance.GetRectBorder());
			this.SetAreaColor(SchDataColorPreferences.Instance.GetRectFill());
		}

		// Token: 0x04000442 RID: 1090
		private TLocation corner;

		// Token: 0x04000443 RID: 1091
		private bool isSolid;

		// Token: 0x04000444 RID: 1092
		private TSize lineWidth;

		// Token: 0x04000445 RID: 1093
		private bool transparent;
	}
}
