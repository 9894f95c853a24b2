/*
 * Keeps a basic entry's name, side, harness type, offset from top, and text font, color and style,
 * and ties them into the shared object operations. Font and color defaults are read from the
 * process-wide SchDataFontManager and SchDataColorPreferences instances, so SetDefault reflects
 * whatever those hold when it runs. CopyFieldsTo and SetDefault both run the base version first
 * and then apply the entry fields.
 */
using NLog;

using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Serialization.Tags;
using Melnotro.Sch.DataModel.Serialization.Types;
using RT_SchDataModel;


namespace Melnotro.Sch.DataModel.Objects
{
	public partial class SchDataBasicEntry : SchDataGraphicalObject, ISchDataBasicEntry
	{
		private int distanceFromTop;
		private string harnessType;
		private string name;
		private Rt_Schematic.TLeftRightSide side;
		private uint textColor;
		private int textFontID;
		private Rt_Schematic.TBusTextStyle textStyle;

		#region Implementation of ISchDataBasicEntry

		// GetDistanceFromTop
		public int GetDistanceFromTop()
		{
			return distanceFromTop;
		}

		// GetHarnessType
		public string GetHarnessType()
		{
			// Unlike GetName, this returns the field as stored, so a null that was set comes back
			// as null.
			return this.harnessType;
		}

		// GetName
		public string GetName()
		{
			// A null name reads as the empty string, but the field itself stays null.
			return name ?? string.Empty;
		}

		// GetSide
		public Rt_Schematic.TLeftRightSide GetSide()
		{
			return side;
		}

		// GetTextColor
		public uint GetTextColor()
		{
			return textColor;
		}

		// GetTextFontID
		public int GetTextFontID()
		{
			return textFontID;
		}

		// GetTextStyle
		public Rt_Schematic.TBusTextStyle GetTextStyle()
		{
			return textStyle;
		}

		// SetDistanceFromTop
		public void SetDistanceFromTop(int argValue)
		{
			distanceFromTop = argValue;
		}

		// SetHarnessType
		public void SetHarnessType(string argValue)
		{
			harnessType = argValue;
		}

		// SetName
		public void SetName(string argValue)
		{
			name = argValue;
		}

		// SetSide
		public void SetSide(Rt_Schematic.TLeftRightSide argValue)
		{
			side = argValue;
		}

		// SetTextColor
		public void SetTextColor(uint argValue)
		{
			textColor = argValue;
		}

		// SetTextFontID
		public void SetTextFontID(int argValue)
		{
			textFontID = argValue;
		}

		// SetTextStyle
		public void SetTextStyle(Rt_Schematic.TBusTextStyle argValue)
		{
			textStyle = argValue;
		}


		#endregion


		#region ISchDataObject Members

		public override void MarkFontEntryInFontTable()
		{
			// Flags this entry's own text font id with the font manager before the base flags its
			// fonts, so the text font is marked as well.
			SchDataFontManager.Instance.SetSaveFlag(textFontID);
			base.MarkFontEntryInFontTable();
		}

		/// <summary>
		/// Copies the base fields, then the entry fields, and only when the target is an
		/// ISchDataBasicEntry. The side is among the fields copied here.
		/// </summary>
		public override void CopyFieldsTo(ISchDataObject argDataObject)
		{
			base.CopyFieldsTo(argDataObject);

			var dataObject = argDataObject as ISchDataBasicEntry;
			if (dataObject == null)
			{
				return;
			}

			// The raw field is passed, so a null name is copied as null rather than as the empty
			// string GetName would give.
			dataObject.SetName(name);
			dataObject.SetSide(side);
			dataObject.SetHarnessType(harnessType);
			dataObject.SetDistanceFromTop(distanceFromTop);
			dataObject.SetTextColor(textColor);
			dataObject.SetTextFontID(textFontID);
			dataObject.SetTextStyle(textStyle);
		}

		public override void SetDefault(Rt_Schematic.TUnitSystem argUnit)
		{
			base.SetDefault(argUnit);

			// A new entry is named "0" and gets an empty harness type, so neither field starts
			// null.
			name = "0";
			harnessType = string.Empty;
			distanceFromTop = 0;
			textFontID = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
			textStyle = Rt_Schematic.TBusTextStyle.TBusTextStyle_None;
			textColor = SchDataColorPreferences.Instance.GetEntryText();

			// Border and fill go through the inherited setters after base.SetDefault, so these
			// entry colors replace whatever the base default set.
			this.SetColor(SchDataColorPreferences.Instance.GetEntryBorder());
			this.SetAreaColor(SchDataColorPreferences.Instance.GetEntryFill());
		}

		public override bool HandleNeeded()
		{
			// Reports that a handle is needed whatever the entry's field values are.
			return true;
		}
		#endregion

	}
}
