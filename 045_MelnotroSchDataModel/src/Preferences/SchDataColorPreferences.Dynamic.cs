/*
 * Holds one uint for each kind of drawn element or element part, such as borders, fills and text,
 * as a single shared preference set reached through Instance. Each getter returns its stored
 * number unchanged and each setter overwrites it, with no validation, conversion or change notice,
 * so the class gives the numbers no meaning of its own. Object defaults read from it when they are
 * applied, for example SchDataBasicEntry.SetDefault, and SchDataPreferences.GetColors hands out
 * this same instance.
 */
using NLog;

using RT_SchDataModel;


namespace Melnotro.Sch.DataModel.Preferences
{
	public class SchDataColorPreferences : ISchDataColorPreferences
	{
		/// <summary>
		/// Backing field for Instance; null until the first access creates the object.
		/// </summary>
		private static SchDataColorPreferences preferences;

		/// <summary>
		/// Nothing here initializes these fields, so each starts at 0 and stays there until its
		/// setter is called.
		/// </summary>
		private uint bezier;
		private uint blanketBorder;
		private uint blanketFill;
		private uint boxBorder;
		/// <summary>
		/// Most element kinds come as a border and fill pair, such as box, note, port and rect;
		/// others, like wire and pin, have a single value.
		/// </summary>
		private uint boxFill;
		private uint compileMaskBorder;
		private uint compileMaskFill;
		private uint directive;
		/// <summary>
		/// entryBorder, entryFill and entryText are the three values SchDataBasicEntry.SetDefault
		/// reads for a new entry's border, fill and text.
		/// </summary>
		private uint entryBorder;
		private uint entryContainerBorder;
		private uint entryContainerFill;
		private uint entryFill;
		private uint entryText;
		private uint graphicalBorder;
		private uint graphicalFill;
		private uint harness;
		private uint harnessArea;
		private uint harnessEntry;
		private uint harnessSignal;
		private uint junction;
		private uint longText;
		private uint netLabel;
		private uint noteBorder;
		private uint noteFill;
		private uint pin;
		private uint polyline;
		private uint portBorder;
		private uint portFill;
		private uint portText;
		private uint power;
		private uint rectBorder;
		private uint rectFill;
		private uint sheetArea;
		private uint sheetBorder;
		private uint text;
		private uint wire;

		/// <summary>
		/// Created on first access and reused afterwards, so every caller in the process reads and
		/// writes the same set of values.
		/// </summary>
		public static SchDataColorPreferences Instance => preferences ?? (preferences = new SchDataColorPreferences());

		#region Implementation of ISchDataColorPreferences
		// GetBezier
		public uint GetBezier()
		{
			// All getters are plain field reads; a value set earlier is returned bit for bit.
			return bezier;
		}

		// GetBlanketBorder
		public uint GetBlanketBorder()
		{
			return blanketBorder;
		}

		// GetBlanketFill
		public uint GetBlanketFill()
		{
			return blanketFill;
		}

		// GetBoxBorder
		public uint GetBoxBorder()
		{
			return boxBorder;
		}

		// GetBoxFill
		public uint GetBoxFill()
		{
			return boxFill;
		}

		// GetCompileMaskBorder
		public uint GetCompileMaskBorder()
		{
			return compileMaskBorder;
		}

		// GetCompileMaskFill
		public uint GetCompileMaskFill()
		{
			return compileMaskFill;
		}

		// GetDirective
		public uint GetDirective()
		{
			return directive;
		}

		// GetEntryBorder
		public uint GetEntryBorder()
		{
			// Read by SchDataBasicEntry.SetDefault and passed to that entry's SetColor.
			return entryBorder;
		}

		// GetEntryContainerBorder
		public uint GetEntryContainerBorder()
		{
			return entryContainerBorder;
		}

		// GetEntryContainerFill
		public uint GetEntryContainerFill()
		{
			return entryContainerFill;
		}

		// GetEntryFill
		public uint GetEntryFill()
		{
			return entryFill;
		}

		// GetEntryText
		public uint GetEntryText()
		{
			// SchDataBasicEntry.SetDefault copies this into the entry's own textColor field, so
			// the entry keeps that number even if the preference changes later.
			return entryText;
		}

		// GetGraphicalBorder
		public uint GetGraphicalBorder()
		{
			return graphicalBorder;
		}

		// GetGraphicalFill
		public uint GetGraphicalFill()
		{
			return graphicalFill;
		}

		// GetHarness
		public uint GetHarness()
		{
			return harness;
		}

		// GetHarnessArea
		public uint GetHarnessArea()
		{
			return harnessArea;
		}

		// GetHarnessEntry
		public uint GetHarnessEntry()
		{
			return harnessEntry;
		}

		// GetHarnessSignal
		public uint GetHarnessSignal()
		{
			return harnessSignal;
		}

		// GetJunction
		public uint GetJunction()
		{
			return junction;
		}

		// GetLongText
		public uint GetLongText()
		{
			return longText;
		}

		// GetNetLabel
		public uint GetNetLabel()
		{
			return netLabel;
		}

		// GetNoteBorder
		public uint GetNoteBorder()
		{
			return noteBorder;
		}

		// GetNoteFill
		public uint GetNoteFill()
		{
			return noteFill;
		}

		// GetPin
		public uint GetPin()
		{
			return pin;
		}

		// GetPolyline
		public uint GetPolyline()
		{
			return polyline;
		}

		// GetPortBorder
		public uint GetPortBorder()
		{
			return portBorder;
		}

		// GetPortFill
		public uint GetPortFill()
		{
			return portFill;
		}

		// GetPortText
		public uint GetPortText()
		{
			return portText;
		}

		// GetPower
		public uint GetPower()
		{
			return power;
		}

		// GetRectBorder
		public uint GetRectBorder()
		{
			return rectBorder;
		}

		// GetRectFill
		public uint GetRectFill()
		{
			return rectFill;
		}

		// GetSheetArea
		public uint GetSheetArea()
		{
			return sheetArea;
		}

		// GetSheetBorder
		public uint GetSheetBorder()
		{
			return sheetBorder;
		}

		// GetText
		public uint GetText()
		{
			return text;
		}

		// GetWire
		public uint GetWire()
		{
			return wire;
		}

		// SetBezier
		public void SetBezier(uint argValue)
		{
			// Setters store the argument directly; any uint is accepted, and the change reaches
			// only code that reads the preference afterwards.
			bezier = argValue;
		}

		// SetBlanketBorder
		public void SetBlanketBorder(uint argValue)
		{
			blanketBorder = argValue;
		}

		// SetBlanketFill
		public void SetBlanketFill(uint argValue)
		{
			blanketFill = argValue;
		}

		// SetBoxBorder
		public void SetBoxBorder(uint argValue)
		{
			boxBorder = argValue;
		}

		// SetBoxFill
		public void SetBoxFill(uint argValue)
		{
			boxFill = argValue;
		}

		// SetCompileMaskBorder
		public void SetCompileMaskBorder(uint argValue)
		{
			compileMaskBorder = argValue;
		}

		// SetCompileMaskFill
		public void SetCompileMaskFill(uint argValue)
		{
			compileMaskFill = argValue;
		}

		// SetDirective
		public void SetDirective(uint argValue)
		{
			directive = argValue;
		}

		// SetEntryBorder
		public void SetEntryBorder(uint argValue)
		{
			// Changes the border color that SchDataBasicEntry.SetDefault applies to entries
			// defaulted from now on.
			entryBorder = argValue;
		}

		// SetEntryContainerBorder
		public void SetEntryContainerBorder(uint argValue)
		{
			entryContainerBorder = argValue;
		}

		// SetEntryContainerFill
		public void SetEntryContainerFill(uint argValue)
		{
			entryContainerFill = argValue;
		}

		// SetEntryFill
		public void SetEntryFill(uint argValue)
		{
			entryFill = argValue;
		}

		// SetEntryText
		public void SetEntryText(uint argValue)
		{
			// Changing this after an entry has been defaulted does not update that entry, since
			// its text color was copied at SetDefault time; only entries defaulted later pick up
			// the new value.
			entryText = argValue;
		}

		// SetGraphicalBorder
		public void SetGraphicalBorder(uint argValue)
		{
			graphicalBorder = argValue;
		}

		// SetGraphicalFill
		public void SetGraphicalFill(uint argValue)
		{
			graphicalFill = argValue;
		}

		// SetHarness
		public void SetHarness(uint argValue)
		{
			harness = argValue;
		}

		// SetHarnessArea
		public void SetHarnessArea(uint argValue)
		{
			harnessArea = argValue;
		}

		// SetHarnessEntry
		public void SetHarnessEntry(uint argValue)
		{
			harnessEntry = argValue;
		}

		// SetHarnessSignal
		public void SetHarnessSignal(uint argValue)
		{
			harnessSignal = argValue;
		}

		// SetJunction
		public void SetJunction(uint argValue)
		{
			junction = argValue;
		}

		// SetLongText
		public void SetLongText(uint argValue)
		{
			longText = argValue;
		}

		// SetNetLabel
		public void SetNetLabel(uint argValue)
		{
			netLabel = argValue;
		}

		// SetNoteBorder
		public void SetNoteBorder(uint argValue)
		{
			noteBorder = argValue;
		}

		// SetNoteFill
		public void SetNoteFill(uint argValue)
		{
			noteFill = argValue;
		}

		// SetPin
		public void SetPin(uint argValue)
		{
			pin = argValue;
		}

		// SetPolyline
		public void SetPolyline(uint argValue)
		{
			polyline = argValue;
		}

		// SetPortBorder
		public void SetPortBorder(uint argValue)
		{
			portBorder = argValue;
		}

		// SetPortFill
		public void SetPortFill(uint argValue)
		{
			portFill = argValue;
		}

		// SetPortText
		public void SetPortText(uint argValue)
		{
			portText = argValue;
		}

		// SetPower
		public void SetPower(uint argValue)
		{
			power = argValue;
		}

		// SetRectBorder
		public void SetRectBorder(uint argValue)
		{
			rectBorder = argValue;
		}

		// SetRectFill
		public void SetRectFill(uint argValue)
		{
			rectFill = argValue;
		}

		// SetSheetArea
		public void SetSheetArea(uint argValue)
		{
			sheetArea = argValue;
		}

		// SetSheetBorder
		public void SetSheetBorder(uint argValue)
		{
			sheetBorder = argValue;
		}

		// SetText
		public void SetText(uint argValue)
		{
			text = argValue;
		}

		// SetWire
		public void SetWire(uint argValue)
		{
			// Like the rest, this only overwrites its field, so restoring an earlier set of colors
			// means calling each setter again with the saved values.
			wire = argValue;
		}
		#endregion
	}
}
