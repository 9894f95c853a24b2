/*
 * Holds the process-wide schematic editing preferences, such as default sheet style and units,
 * text expansion and superscript modes, junction sizes and locking, as one shared object reached
 * through Instance. Nearly all members are plain field reads and writes with no validation. Two
 * behave differently: GetColors hands out the separate SchDataColorPreferences instance instead of
 * a field, and IsNoGUIMode fills its value lazily from the IoC-resolved global settings on first
 * call and caches it.
 */
using NLog;
using Autofac;

using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;


namespace Melnotro.Sch.DataModel.Preferences
{
	public class SchDataPreferences : ISchDataPreferences
	{
		/// <summary>
		/// Backing field for Instance; null until first access.
		/// </summary>
		private static SchDataPreferences preferences;

		/// <summary>
		/// No field is initialized here, so until set each holds its type's default: false, 0 or
		/// the enum's zero value.
		/// </summary>
		private TSheetStyle defaultSheetStyle;
		private TUnit defaultUnit;
		private TUnitSystem defaultUnitSystem;
		private bool displayStringsAsRotated;
		private int pinNameMargin;
		private int pinNumberMargin;
		/// <summary>
		/// Nullable so that null can mean not yet read; IsNoGUIMode fills it on first call.
		/// </summary>
		private bool? isNoGUIMode;
		private bool expandComponentDesignators;
		private bool expandNetLabelsText;
		private bool expandPortsName;
		private bool expandSheetNumber;
		private bool expandDocumentNumber;
		private bool replaceEmptyValueWithName;
		private bool allowDeviceSheetEditing;
		private bool displayCrossOvers;
		private TLibraryScope libraryScope;
		private bool netColorOverride;
		private TSuperscriptMode superscriptDesignator;
		private TSuperscriptMode superscriptNetLabel;
		private TSuperscriptMode superscriptSheetNumber;
		private TSuperscriptMode superscriptDocumentNumber;
		private TSize manualJunctionsSize;
		private TSize wireAutoJunctionsSize;
		private bool protectGraphicallyLockedObjects;
		private bool convertSpecialStrings;

		/// <summary>
		/// Created on first access and then reused, so all callers in the process share one set of
		/// preferences.
		/// </summary>
		public static SchDataPreferences Instance => preferences ?? (preferences = new SchDataPreferences());

		/// <summary>
		/// Plain auto-properties; MultiPartNamingMethod is 0 and MultiPartSeparator is null until
		/// assigned.
		/// </summary>
		public int MultiPartNamingMethod { get; set; }
		public string MultiPartSeparator { get; set; }

		#region Implementation of ISchDataPreferences
		// GetColors
		public ISchDataColorPreferences GetColors()
		{
			// Returns the color singleton rather than a field of this object, so there is no
			// matching setter, and changes made through the result are seen by every other reader
			// of SchDataColorPreferences.Instance.
			return SchDataColorPreferences.Instance;
		}

		// GetDefaultSheetStyle
		public TSheetStyle GetDefaultSheetStyle()
		{
			return defaultSheetStyle;
		}

		// GetDefaultUnit
		public TUnit GetDefaultUnit()
		{
			return defaultUnit;
		}

		// GetDefaultUnitSystem
		public TUnitSystem GetDefaultUnitSystem()
		{
			return defaultUnitSystem;
		}

		// GetDisplayStringsAsRotated
		public bool GetDisplayStringsAsRotated()
		{
			return displayStringsAsRotated;
		}

		// GetPinNameMargin
		public int GetPinNameMargin()
		{
			// The margins are stored as given, with no check for sign or range.
			return pinNameMargin;
		}

		// GetPinNumberMargin
		public int GetPinNumberMargin()
		{
			return pinNumberMargin;
		}

		/// <summary>
		/// Get is NoGUI mode is enabled
		/// </summary>
		/// <returns>
		/// true if no GUI mode is enabled, false otherwise
		/// </returns>
		public bool IsNoGUIMode()
		{
			// The first call resolves IGlobalSettings through IoCProvider and stores its answer;
			// later calls return the cached value, so a change in the global setting after that
			// point is not seen here. If resolution throws, the field stays null and the next call
			// tries again.
			if (isNoGUIMode == null)
				isNoGUIMode = IoCProvider.Resolve<IGlobalSettings>().IsNoGUIMode();

			return isNoGUIMode.Value;
		}

		// SetDefaultSheetStyle
		public void SetDefaultSheetStyle(TSheetStyle argValue)
		{
			defaultSheetStyle = argValue;
		}

		// SetDefaultUnit
		public void SetDefaultUnit(TUnit argValue)
		{
			defaultUnit = argValue;
		}

		public void SetDefaultUnitSystem(TUnitSystem unitSystem)
		{
			// Stored only; this setter does not apply the unit system to objects that already
			// exist.
			defaultUnitSystem = unitSystem;
		}

		// SetDisplayStringsAsRotated
		public void SetDisplayStringsAsRotated(bool argValue)
		{
			displayStringsAsRotated = argValue;
		}

		// SetPinNameMargin
		public void SetPinNameMargin(int argValue)
		{
			pinNameMargin = argValue;
		}

		// SetPinNumberMargin
		public void SetPinNumberMargin(int argValue)
		{
			pinNumberMargin = argValue;
		}

		// GetExpandComponentDesignators
		public bool GetExpandComponentDesignators()
		{
			return expandComponentDesignators;
		}

		// SetExpandComponentDesignators
		public void SetExpandComponentDesignators(bool argValue)
		{
			expandComponentDesignators = argValue;
		}

		// GetExpandNetLabelsText
		public bool GetExpandNetLabelsText()
		{
			return expandNetLabelsText;
		}

		// SetExpandNetLabelsText
		public void SetExpandNetLabelsText(bool argValue)
		{
			expandNetLabelsText = argValue;
		}

		// GetExpandPortsName
		public bool GetExpandPortsName()
		{
			return expandPortsName;
		}

		// SetExpandPortsName
		public void SetExpandPortsName(bool argValue)
		{
			expandPortsName = argValue;
		}

		// GetExpandSheetNumber
		public bool GetExpandSheetNumber()
		{
			return expandSheetNumber;
		}

		// SetExpandSheetNumber
		public void SetExpandSheetNumber(bool argValue)
		{
			expandSheetNumber = argValue;
		}

		// GetExpandDocumentNumber
		public bool GetExpandDocumentNumber()
		{
			return expandDocumentNumber;
		}

		// SetExpandDocumentNumber
		public void SetExpandDocumentNumber(bool argValue)
		{
			expandDocumentNumber = argValue;
		}

		// GetReplaceEmptyValueWithName
		public bool GetReplaceEmptyValueWithName()
		{
			return replaceEmptyValueWithName;
		}

		// SetReplaceEmptyValueWithName
		public void SetReplaceEmptyValueWithName(bool argValue)
		{
			replaceEmptyValueWithName = argValue;
		}

		// GetAllowDeviceSheetEditing
		public bool GetAllowDeviceSheetEditing()
		{
			return allowDeviceSheetEditing;
		}

		// SetAllowDeviceSheetEditing
		public void SetAllowDeviceSheetEditing(bool argValue)
		{
			allowDeviceSheetEditing = argValue;
		}

		// GetDisplayCrossOvers
		public bool GetDisplayCrossOvers()
		{
			return displayCrossOvers;
		}

		// SetDisplayCrossOvers
		public void SetDisplayCrossOvers(bool argValue)
		{
			displayCrossOvers = argValue;
		}

		// GetLibraryScope
		public TLibraryScope GetLibraryScope()
		{
			return libraryScope;
		}

		// SetLibraryScope
		public void SetLibraryScope(TLibraryScope argValue)
		{
			libraryScope = argValue;
		}

		// GetNetColorOverride
		public bool GetNetColorOverride()
		{
			return netColorOverride;
		}

		// SetNetColorOverride
		public void SetNetColorOverride(bool argValue)
		{
			netColorOverride = argValue;
		}

		// GetSuperscriptDesignator
		public TSuperscriptMode GetSuperscriptDesignator()
		{
			// The four superscript modes for designator, net label, sheet number and document
			// number are independent fields, so setting one leaves the others unchanged.
			return superscriptDesignator;
		}

		// SetSuperscriptDesignator
		public void SetSuperscriptDesignator(TSuperscriptMode argValue)
		{
			superscriptDesignator = argValue;
		}

		// GetSuperscriptNetLabel
		public TSuperscriptMode GetSuperscriptNetLabel()
		{
			return superscriptNetLabel;
		}

		// SetSuperscriptNetLabel
		public void SetSuperscriptNetLabel(TSuperscriptMode argValue)
		{
			superscriptNetLabel = argValue;
		}

		// GetSuperscriptSheetNumber
		public TSuperscriptMode GetSuperscriptSheetNumber()
		{
			return superscriptSheetNumber;
		}

		// SetSuperscriptSheetNumber
		public void SetSuperscriptSheetNumber(TSuperscriptMode argValue)
		{
			superscriptSheetNumber = argValue;
		}

		// GetSuperscriptDocumentNumber
		public TSuperscriptMode GetSuperscriptDocumentNumber()
		{
			return superscriptDocumentNumber;
		}

		// SetSuperscriptDocumentNumber
		public void SetSuperscriptDocumentNumber(TSuperscriptMode argValue)
		{
			superscriptDocumentNumber = argValue;
		}

		// GetManualJunctionsSize
		public TSize GetManualJunctionsSize()
		{
			// Manual and automatic wire junction sizes are stored separately and can hold
			// different TSize values.
			return manualJunctionsSize;
		}

		// SetManualJunctionsSize
		public void SetManualJunctionsSize(TSize argValue)
		{
			manualJunctionsSize = argValue;
		}

		// GetWireAutoJunctionsSize
		public TSize GetWireAutoJunctionsSize()
		{
			return wireAutoJunctionsSize;
		}

		// SetWireAutoJunctionsSize
		public void SetWireAutoJunctionsSize(TSize argValue)
		{
			wireAutoJunctionsSize = argValue;
		}

		// GetProtectGraphicallyLockedObjects
		public bool GetProtectGraphicallyLockedObjects()
		{
			return protectGraphicallyLockedObjects;
		}

		// SetProtectGraphicallyLockedObjects
		public void SetProtectGraphicallyLockedObjects(bool argValue)
		{
			protectGraphicallyLockedObjects = argValue;
		}
		// GetConvertSpecialStrings
		public bool GetConvertSpecialStrings()
		{
			return convertSpecialStrings;
		}

		// SetConvertSpecialStrings
		public void SetConvertSpecialStrings(bool argValue)
		{
			// Like every setter here, this only overwrites its field; nothing is persisted or
			// broadcast by this class.
			convertSpecialStrings = argValue;
		}
		#endregion

	}
}
