using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Preferences;
using RT_SchDataModel;
using Rt_Schematic;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Objects
{
	// Token: 0x020000B4 RID: 180
	public class SchDataPort : SchDataParametrizedGroup, ISchDataPort, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		// Token: 0x06000936 RID: 2358 RVA: 0x000081fe File Offset: 0x000063fe
		public SchDataPort(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
		{
		}

		// Token: 0x06000937 RID: 2359 RVA: 0x00008215 File Offset: 0x00006415
		public THorizontalAlign GetAlignment()
		{
			return this.alignment;
		}

		// Token: 0x06000938 RID: 2360 RVA: 0x0000821D File Offset: 0x0000641D
		public bool GetAutoSize()
		{
			return this.autoSize;
		}

		// Token: 0x06000939 RID: 2361 RVA: 0x00008225 File Offset: 0x00006425
		public TSize GetBorderWidth()
		{
			return this.borderWidth;
		}

		// Token: 0x0600093A RID: 2362 RVA: 0x0000822D File Offset: 0x0000642D
		public int GetFontID()
		{
			return this.fontID;
		}

		// Token: 0x0600093B RID: 2363 RVA: 0x00008235 File Offset: 0x00006435
		public string GetHarnessType()
		{
			return this.harnessType;
		}

		// Token: 0x0600093C RID: 2364 RVA: 0x0000823D File Offset: 0x0000643D
		public int GetHeight()
		{
			return this.height;
		}

		// Token: 0x0600093D RID: 2365 RVA: 0x00008245 File Offset: 0x00006445
		public TPortIO GetIOType()
		{
			return this.portIOType;
		}

		// Token: 0x0600093E RID: 2366 RVA: 0x0000824D File Offset: 0x0000644D
		public string GetName()
		{
			return this.name;
		}

		// Token: 0x0600093F RID: 2367 RVA: 0x00008255 File Offset: 0x00006455
		public TPortArrowStyle GetStyle()
		{
			return this.style;
		}

		// Token: 0x06000940 RID: 2368 RVA: 0x0000825D File Offset: 0x0000645D
		public uint GetTextColor()
		{
			return this.textColor;
		}

		// Token: 0x06000941 RID: 2369 RVA: 0x00008265 File Offset: 0x00006465
		public int GetWidth()
		{
			return this.width;
		}

		// Token: 0x06000942 RID: 2370 RVA: 0x0000826D File Offset: 0x0000646D
		public void SetAlignment(THorizontalAlign value)
		{
			this.alignment = value;
		}

		// Token: 0x06000943 RID: 2371 RVA: 0x00008276 File Offset: 0x00006476
		public void SetAutoSize(bool value)
		{
			this.autoSize = value;
		}

		// Token: 0x06000944 RID: 2372 RVA: 0x0000827F File Offset: 0x0000647F
		public void SetBorderWidth(TSize value)
		{
			this.borderWidth = value;
		}

		// Token: 0x06000945 RID: 2373 RVA: 0x00008288 File Offset: 0x00006488
		public void SetFontID(int value)
		{
			this.fontID = value;
		}

		// Token: 0x06000946 RID: 2374 RVA: 0x00008291 File Offset: 0x00006491
		public void SetHarnessType(string value)
		{
			this.harnessType = value;
		}

		// Token: 0x06000947 RID: 2375 RVA: 0x0000829A File Offset: 0x0000649A
		public void SetHeight(int value)
		{
			this.height = value;
		}

		// Token: 0x06000948 RID: 2376 RVA: 0x000082a3 File Offset: 0x000064a3
		public void SetIOType(TPortIO value)
		{
			this.portIOType = value;
		}

		// Token: 0x06000949 RID: 2377 RVA: 0x000082ac File Offset: 0x000064ac
		public void SetName(string value)
		{
			this.name = value;
		}

		// Token: 0x0600094A RID: 2378 RVA: 0x000082b5 File Offset: 0x000064b5
		public void SetStyle(TPortArrowStyle value)
		{
			this.style = value;
		}

		// Token: 0x0600094B RID: 2379 RVA: 0x000082be File Offset: 0x000064be
		public void SetTextColor(uint value)
		{
			this.textColor = value;
		}

		// Token: 0x0600094C RID: 2380 RVA: 0x000082c7 File Offset: 0x000064c7
		public void SetWidth(int value)
		{
			this.width = value;
		}

		// Token: 0x0600094D RID: 2381 RVA: 0x000082d0 File Offset: 0x000064d0
		public override void MarkFontEntryInFontTable()
		{
			// The port has a single font id, and it is flagged for saving unconditionally, with no
			// mode check. The base then flags its own fonts.
			SchDataFontManager.Instance.SetSaveFlag(this.fontID);
			base.MarkFontEntryInFontTable();
		}

		// Token: 0x0600094E RID: 2382 RVA: 0x00022278 File Offset: 0x00020478
		public override void CopyFieldsTo(ISchDataObject dataObject)
		{
			// Base fields first. A non-port target receives only those. Every port field has to be
			// listed here for a copy to be complete, including the text colour, which is separate
			// from the border colour.
			base.CopyFieldsTo(dataObject);
			ISchDataPort schDataPort = dataObject as ISchDataPort;
			bool flag = schDataPort == null;
			if (!flag)
			{
				schDataPort.SetName(this.name);
				schDataPort.SetHarnessType(this.harnessType);
				schDataPort.SetStyle(this.style);
				schDataPort.SetBorderWidth(this.borderWidth);
				schDataPort.SetIOType(this.portIOType);
				schDataPort.SetAlignment(this.alignment);
				schDataPort.SetTextColor(this.textColor);
				schDataPort.SetFontID(this.fontID);
				schDataPort.SetWidth(this.width);
				schDataPort.SetHeight(this.height);
				schDataPort.SetAutoSize(this.autoSize);
			}
		}

		// Token: 0x0600094F RID: 2383 RVA: 0x0002233C File Offset: 0x0002053C
		public override void SetDefault(TUnitSystem unit)
		{
			// Base defaults run first, so the border, fill and text colours below replace any
			// colours the base assigned.
			base.SetDefault(unit);
			this.name = "Port";
			this.harnessType = string.Empty;
			this.style = TPortArrowStyle.ePortArrowStyle_None;
			this.portIOType = TPortIO.ePortIO_Unspecified;
			this.alignment = THorizontalAlign.eHorizontalAlign_Left;
			// Width comes from a table indexed by the unit system, while height is a fixed 1000000
			// in every unit system.
			this.width = (int)Consts.cDefaultPortWidth[unit];
			this.height = 1000000;
			// The default font is the horizontal system font, and MarkFontEntryInFontTable always
			// flags it for saving.
			this.fontID = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
			this.borderWidth = TSize.eZero;
			this.autoSize = false;
			// The text colour is stored in its own field. The border colour goes through SetColor
			// and the fill colour through SetAreaColor.
			this.textColor = SchDataColorPreferences.Instance.GetPortText();
			this.SetColor(SchDataColorPreferences.Instance.GetPortBorder());
			this.SetAreaColor(SchDataColorPreferences.Instance.GetPortFill());
		}

		// Token: 0x06000950 RID: 2384 RVA: 0x00004BFF File Offset: 0x00002DFF
		public override bool HandleNeeded()
		{
			// Always true, like the other port-level objects here.
			return true;
		}

		// Token: 0x04000432 RID: 1074
		private const string DefaultName = "Port";

		// Token: 0x04000433 RID: 1075
		private THorizontalAlign alignment;

		// Token: 0x04000434 RID: 1076
		private bool autoSize;

		// Token: 0x04000435 RID: 1077
		private TSize borderWidth;

		// Token: 0x04000436 RID: 1078
		private int fontID;

		// Token: 0x04000437 RID: 1079
		private string harnessType;

		// Token: 0x04000438 RID: 1080
		private int height;

		// Token: 0x04000439 RID: 1081
		private TPortIO portIOType;

		// Token: 0x0400043A RID: 1082
		private string name;

		// Token: 0x0400043B RID: 1083
		private TPortArrowStyle style;

		// Token: 0x0400043C RID: 1084
		private uint textColor;

		// Token: 0x0400043D RID: 1085
		private int width;
	}
}
