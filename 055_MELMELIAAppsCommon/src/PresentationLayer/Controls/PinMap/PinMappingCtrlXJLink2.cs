/*
 * Windows Forms pin-map editor for a 20-pin connector split into two banks of ten. On top of the
 * shared base editor it adds per-bank power, output voltage and input threshold controls, plus
 * per-pin termination, slew, input voltage and TDI driver settings. User actions arrive through
 * the pin drawing, its context menu, the details table and the bank combos, and each ends in
 * UpdatePinDetails, UpdatePower or a bank handler that writes CurrentMapping, calls OnModified and
 * refreshes. Refresh reads the mapping back into the bank controls through UpdateBankSettings.
 * Programmatic control changes run inside a ControlUpdater scope, and the handlers test
 * ControlUpdater.Updating so those changes are not written back as user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Data.JTAG;
using MELMELIA.IO;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Parser;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
	public partial class PinMappingCtrlXJLink2 : PinMappingCtrlBase
	{
		/// <summary>
		/// Marker value held by the input combo's Custom entry. SetInputBankVoltage also reads a
		/// logic level of -1 as a custom threshold. It is negative, so it can never match a preset
		/// from m_presetBankVoltages.
		/// </summary>
		public const int CustomThreshold = -1;
		/// <summary>
		/// Marker value held by the output combo's Custom entry. It differs from CustomThreshold,
		/// so each handler tests only its own combo's marker.
		/// </summary>
		public const int CustomLevel = -2;

		#region Fields

		/// <summary>
		/// One menu item per pin usage, built once by SetupContextMenu and reused on every menu
		/// opening. PopulateContextMenu indexes this by usage, so every usage GetPinUsageEntries
		/// can yield must be added here; Dictionary.Add throws if the same usage is yielded twice.
		/// </summary>
		private readonly Dictionary<PinUsage, ToolStripMenuItem> m_pinUsageMenuItems  = new Dictionary<PinUsage, ToolStripMenuItem>();
		/// <summary>
		/// Submenu headers keyed by group, created the first time each group is seen in
		/// SetupContextMenu. PinUsageGroup.None has no entry because its items sit directly on the
		/// menu.
		/// </summary>
		private readonly Dictionary<PinUsageGroup, ToolStripMenuItem> m_pinUsageGroupItems = new Dictionary<PinUsageGroup, ToolStripMenuItem>();

		/// <summary>
		/// Last measured voltages indexed by 0-based pin index, shown as millivolts by the VREF
		/// text updates. It starts as 20 zeros, and UpdatePinVoltage replaces it with the caller's
		/// array reference.
		/// </summary>
		private uint[] m_realPinVoltages;

		/// <summary>
		/// Preset choices offered in both the output and input combos, in display order. The output
		/// combos keep only values within 1100..3500, which all five meet.
		/// </summary>
		private int[] m_presetBankVoltages = new int[] { 3300, 2500, 1800, 1500, 1200 };

		/// <summary>
		/// Level picked at the previous output combo change. When the user switches to Custom it
		/// seeds the up/down; after Custom itself it holds CustomLevel.
		/// </summary>
		private int m_lastPresetOutputBank1;
		private int m_lastPresetOutputBank2;

		/// <summary>
		/// Threshold derived from the last input preset, which is half the level rounded down to a
		/// hundred. It is never set from the Custom entry, so picking Custom starts the up/down at
		/// this value.
		/// </summary>
		private int m_lastPresetInputThresholdBank1;
		private int m_lastPresetInputThresholdBank2;
		#endregion

		/// <summary>
		/// Raised by TryEnableAdvancedSettings with the new state, and only when the state actually
		/// changes.
		/// </summary>
		public event EventHandler<ValueEventArgs<bool>> AdvancedSettingsEnableChanged;

		#region Private Properties
		/// <summary>
		/// These properties pass straight through to the details table. The menu handlers read them
		/// to keep every value except the one being changed. That works because the Opening handler
		/// selects the right-clicked pin first.
		/// </summary>
		private SlewRate SelectedSlewRate
		{
			get
			{
				return m_detailsTable.SelectedSlewRate;
			}
			set
			{
				m_detailsTable.SelectedSlewRate = value;
			}
		}

		private PinInputVoltage SelectedPinInputVoltage
		{
			get
			{
				return m_detailsTable.SelectedPinInputVoltage;
			}
			set
			{
				m_detailsTable.SelectedPinInputVoltage = value;
			}
		}

		private TdiTmsDriver SelectedTdiTmsDriver
		{
			get
			{
				return m_detailsTable.SelectedTdiTmsDriver;
			}
			set
			{
				m_detailsTable.SelectedTdiTmsDriver = value;
			}
		}

		private TdiTckDriver SelectedTdiTckDriver
		{
			get
			{
				return m_detailsTable.SelectedTdiTckDriver;
			}
			set
			{
				m_detailsTable.SelectedTdiTckDriver = value;
			}
		}

		/// <summary>
		/// Each combo accessor looks the control up in the details table on every call instead of
		/// keeping a reference.
		/// </summary>
		private ComboBox ComboDriveStrength
		{
			get
			{
				return m_detailsTable.ComboBox(PinDetailsItem.DriveStrength);
			}
		}

		private ComboBox ComboSlewRate
		{
			get
			{
				return m_detailsTable.ComboBox(PinDetailsItem.SlewRate);
			}
		}

		private ComboBox ComboTdiTmsDriver
		{
			get
			{
				return m_detailsTable.ComboBox(PinDetailsItem.TdiTmsDriver);
			}
		}

		private ComboBox ComboTdiTckDriver
		{
			get
			{
				return m_detailsTable.ComboBox(PinDetailsItem.TdiTckDriver);
			}
		}

		protected override bool CurrentlyTogglingPins
		{
			set
			{
				// While pins are being toggled, the details table and both bank panels are
				// disabled so no setting can change mid-toggle. PopulateContextMenu and
				// UpdatePinPropertiesCore check the same state.
				base.CurrentlyTogglingPins = value;
				m_detailsTable.Enabled = !value;
				m_panelBank1SettingsGlobal.Enabled = !value;
				m_panelBank2SettingsGlobal.Enabled = !value;
			}
		}

		protected override PinUsage SelectedPinUsage
		{
			get
			{
				// An empty selection maps to PinUsage.Unknown. Otherwise the selected item is
				// expected to be a PinUsageComboBoxEntry, as added by PopulatePinTypesCombo.
				if (m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex == -1)
				{
					return PinUsage.Unknown;
				}
				var pinusageEntry = m_detailsTable.ComboBox(PinDetailsItem.PinType).Items[m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex] as PinUsageComboBoxEntry;
				return pinusageEntry.Usage;
			}
			set
			{
				// Linear search for the entry holding the requested usage. If that usage was
				// filtered out of the combo because it is not enabled for this pin, the selection
				// stays as it was.
				int index = 0;
				foreach (var item in m_detailsTable.ComboBox(PinDetailsItem.PinType).Items)
				{
					var pinusageEntry = item as PinUsageComboBoxEntry;
					if (pinusageEntry.Usage == value)
					{
						m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex = index;
						return;
					}
					index++;
				}
			}
		}

		protected override DriveStrength SelectedDriveStrength
		{
			get
			{
				return m_detailsTable.SelectedDriveStrength;
			}
			set
			{
				m_detailsTable.SelectedDriveStrength = value;
			}
		}

		/// <summary>
		/// Changed only through TryEnableAdvancedSettings, which keeps the details table and the
		/// bank voltage group boxes in step with it.
		/// </summary>
		internal bool AdvancedSettingsEnabled { get; private set; }
		#endregion

		#region Public methods / Constructors

		/// <summary>
		/// Create a pinmap control
		/// </summary>
		public PinMappingCtrlXJLink2() : base(true)
		{
			InitializeComponent();

			ApplyControlSizes();

			// Sized for the 20 connector pins, so the VREF text updates have an entry to index
			// before the first UpdatePinVoltage call.
			m_realPinVoltages = new uint[20];
			// Passes the details table's lock checkbox and pin type combo to the base class
			// through its properties.
			CheckBoxFixOnAutoDetect = m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect);
			ComboPinType = m_detailsTable.ComboBox(PinDetailsItem.PinType);

			// adjust the positions of the first column of the pinmap control, that way m_panelBank2SettingsGlobal
			//  bottom can align with the connector bottom
			PinMapConnector.Top = m_panelBank1SettingsGlobal.Top;
			m_panelBank2SettingsGlobal.Top += (PinMapConnector.Bottom - m_panelBank2SettingsGlobal.Bottom);
			// Offsetting by the vertical gap between the two bank panels makes the horizontal gap
			// to the connector the same size. For instance, if bank 1 ends at y 142 and bank 2 now
			// starts at y 150, the connector starts 8 pixels right of bank 1.
			PinMapConnector.Left = m_panelBank1SettingsGlobal.Right + m_panelBank2SettingsGlobal.Top - m_panelBank1SettingsGlobal.Bottom;

			// adjust the pin details column of the pinmap control so that it lines up with the connector
			//  we figure out the gap between the first two columns and set the details column in the same way 
			int firstTwoColumnGap = PinMapConnector.Left - m_panelBank1SettingsGlobal.Right;
			m_groupBoxPinDetails.Left = m_pinDrawing.Right + firstTwoColumnGap;
			m_groupBoxPinDetails.Top = PinMapConnector.Top;
			m_groupBoxPinDetails.Height = PinMapConnector.Height;
			// These rows stay visible as a baseline. UpdatePinPropertiesCore turns on the input
			// voltage, termination, slew, TDI driver and frequency rows according to pin type.
			m_detailsTable.SetDefaultVisibleItems(PinDetailsItem.PinType | PinDetailsItem.LockTypeDuringAutoDetect | PinDetailsItem.MeasuredVoltage);

			// The combos are filled before Refresh so that UpdateBankSettings has presets to
			// select. RegisterEvents hooks the details table only after all setup is done.
			SetupBankVoltageItems();
			SetupContextMenu();
			RegisterEvents();
			Refresh();
		}

		public override void Refresh()
		{
			base.Refresh();
			// After the base redraw, brings the bank power checkboxes, voltage combos and VREF
			// text back in line with CurrentMapping.
			UpdateBankSettings();
		}

		public override bool SetPinMapping(PinMapping newMapping, bool suppressConfirmation = false)
		{
			// Moves both output combos off any Custom entry before the new mapping arrives,
			// because SetOutputBankVoltage leaves a combo on Custom untouched. The updater scope
			// stops the handlers from writing index 0's 3300 preset into the outgoing mapping.
			using (new ControlUpdater())
			{
				m_comboBoxBank1OutputVoltage.SelectedIndex = 0;
				m_comboBoxBank2OutputVoltage.SelectedIndex = 0;
			}
			return base.SetPinMapping(newMapping, suppressConfirmation);
		}

		public override bool IsPinToggleAble(int pinIndex)
		{
			// A pin can be toggled only when a pin is selected, it is not fixed, and its usage is
			// an output.
			if (pinIndex == -1)
			{
				return false;
			}
			if (IsFixedPin(pinIndex))
			{
				return false;
			}
			if (!IsOutputPin(pinIndex))
			{
				return false;
			}
			return true;
		}


		/// <summary>
		/// Used when an already loaded pinmap is opened with this control
		/// </summary>
		public void SetAdvancedSettingsInitialState()
		{
			List<string> conversionErrors;
			// Clearing runs here only to learn whether any non-default advanced values exist; the
			// returned mapping is not used.
			var outMapping = PinMapWithAdvancedSettingsCleared(out conversionErrors);
			if (conversionErrors.Count > 0)
			{
				// if 'advanced settings', like drive strengths and slew rates need to be applied when this pinmap loads,
				//  then we will want to make them visible by default here
				using (new ControlUpdater())
				{
					TryEnableAdvancedSettings(true);
				}
			}
		}
		
		public bool TryEnableAdvancedSettings(bool newEnableState)
		{
			// Asking for the current state counts as success, and no event is raised.
			if (AdvancedSettingsEnabled == newEnableState)
			{
				return true;
			}
			// Hiding requires the mapping to drop non-default advanced values, which
			// CanDisableAdvancedSettings does itself or asks the user about. Inside an updater
			// scope that check is skipped.
			if (!newEnableState && !ControlUpdater.Updating)
			{
				if (!CanDisableAdvancedSettings())
				{
					return false;
				}
			}
			AdvancedSettingsEnabled = newEnableState;
			m_detailsTable.IsAdvanced = newEnableState;
			m_detailsTable.RefreshVisibility();
			// Both group boxes start hidden in the designer and are shown only in advanced mode.
			m_groupBoxBank1.Visible = newEnableState;
			m_groupBoxBank2.Visible = newEnableState;
			AdvancedSettingsEnableChanged?.Invoke(this, ValueEventArgs.Create(newEnableState));
			return true;
		}
				
		public void UpdatePinVoltage(uint[] pinVoltages)
		{
			// Keeps the caller's array, indexed by 0-based pin index. FindPinUsage yields pin
			// numbers that the UpdateVRef helpers turn into indices by subtracting one.
			m_realPinVoltages = pinVoltages;

			// Only the first pin of each reference usage is shown. The Vref update writes both
			// text boxes, so when Vref1 or Vref2 also exists, their later updates decide the final
			// text of their own box.
			var vrefPins = CurrentMapping.FindPinUsage(PinUsage.Vref).ToList();
			if (vrefPins.Count > 0)
			{
				UpdateVRefLiveValue(vrefPins[0]);
			}
			var vref1Pins = CurrentMapping.FindPinUsage(PinUsage.Vref1).ToList();
			if (vref1Pins.Count > 0)
			{
				UpdateVRef1LiveValue(vref1Pins[0]);
			}
			var vref2Pins = CurrentMapping.FindPinUsage(PinUsage.Vref2).ToList();
			if (vref2Pins.Count > 0)
			{
				UpdateVRef2LiveValue(vref2Pins[0]);
			}

			// With no pin selected, the measured-voltage row is cleared instead of indexing the
			// array with -1.
			var indeedValidIndex = (m_selectedPinIndex >= 0);
			if (indeedValidIndex)
			{
				m_detailsTable.PinMeasuredMillivolts = (uint?)m_realPinVoltages[m_selectedPinIndex];
			}
			else
			{
				m_detailsTable.PinMeasuredMillivolts = null;
			}
		}

		public override Color GetPinTextColour(int pinIndex)
		{
			Color returnValue;
			// Fixed pins take precedence. A power pin recolours its text only while its power is
			// on.
			if (IsFixedPin(pinIndex))
			{
				returnValue = PinTextColourFixed;
			}
			else if (IsPowerPin(pinIndex, out var isOn) && isOn)
			{
				returnValue = PinColourPowerOn;
			}
			else
			{
				returnValue = PinTextColourNormal;
			}
			return returnValue;
		}

		public override Color GetPinBorderColour(int pinIndex)
		{
			// The power-on colour is tested before the SWD border, so a powered pin that also has
			// an SWD name still shows as powered.
			if (IsPowerPin(pinIndex, out var isOn) && isOn)
			{
				return PinColourPowerOn;
			}
			if (TryGetSwdPinName(pinIndex, out _))
			{
				return PinColourSwd;
			}
			return Color.Empty;
		}

		public override string GetPinText(int pinIndex, bool includeSecondaryUsage = false)
		{
			// A powered-on pin shows the fixed power label instead of its usage text.
			if (IsPowerPin(pinIndex, out var isOn) && isOn)
			{
				return PinTextPowerOn;
			}
			return base.GetPinText(pinIndex, includeSecondaryUsage);
		}

		public bool Test_PinMapRoundTrip()
		{
			// Writes CurrentMapping to pinmap.xjpm in a temporary directory, parses it back and
			// compares the two definitions.
			using (var tempDir = new TempDir((string)null, ""))
			{
				var ioContext = tempDir.IoContext();
				string pinmapPath = Path.Combine(tempDir.Path, "pinmap.xjpm");
				CurrentMapping.WriteToFile(pinmapPath);
				using (var parser = new PinmapParser(ioContext, pinmapPath))
				{
					var parsedMapping = parser.Parse();
					// When the live mapping is XJLink2 but the parsed one is not, the parsed
					// mapping is converted before comparing. Any conversion error counts as a
					// failed round trip.
					if (!parsedMapping.IsXJLink2 && CurrentMapping.IsXJLink2)
					{
						parsedMapping = parsedMapping.ConvertToXJLink2(out var conversionErrors);
						if (conversionErrors.Any())
						{
							return false;
						}
					}
					return CurrentMapping.IsSameDefinition(parsedMapping);
				}
			}
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// base.Dispose is in the finally block, so the base control is disposed even if
			// unhooking the details-table events throws.
			try
			{
				if (disposing)
				{
					components?.Dispose();
					UnregisterEvents();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		protected override void UpdatePinPropertiesCore(int selectedPinIndex)
		{
			// Auto-detect locks are stored as 1-based pin numbers, hence the +1.
			m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect).Checked = m_fixedPinsForAutoDetect.Contains(selectedPinIndex + 1);

			// Both combos are emptied before the early return, so a fixed or unselected pin does
			// not keep the previous pin's choices.
			m_detailsTable.ComboBox(PinDetailsItem.DriveStrength).Items.Clear();
			m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Clear();

			if (selectedPinIndex == -1 || IsFixedPin(selectedPinIndex))
			{
				m_groupBoxPinDetails.HeaderText = "Pin Details";
				m_groupBoxPinDetails.Enabled = false;
				m_detailsTable.Visible = false;
				return;
			}

			// Only isOn is used here. For pins other than indices 0 and 10 it comes back false.
			IsPowerPin(selectedPinIndex, out var isOn);

			// a powered pin keeps its pin type while the power is on
			m_detailsTable.ComboBox(PinDetailsItem.PinType).Enabled = !m_currentlyTogglingPins && !isOn;


			m_detailsTable.Visible = !isOn;
			// Indices 0..9 belong to bank 1 and 10..19 to bank 2, the same split BankVoltage uses.
			m_detailsTable.Bank = (selectedPinIndex < 10) ? 1 : 2;
			m_groupBoxPinDetails.HeaderText = string.Format("Pin {0} Details", (selectedPinIndex + 1));
			m_groupBoxPinDetails.Enabled = true;

			if (!isOn)
			{
				// The pin type combo is filled first because the SelectedPinUsage setter can only
				// pick among existing items.
				PopulatePinTypesCombo(selectedPinIndex);
				PopulateDriveStrengthCombo(selectedPinIndex);

				SelectedPinUsage = CurrentMapping.Pins[selectedPinIndex].Usage;
				SelectedDriveStrength = CurrentMapping.Pins[selectedPinIndex].Strength;
				SelectedSlewRate = CurrentMapping.Pins[selectedPinIndex].Slew;
				SelectedPinInputVoltage = CurrentMapping.Pins[selectedPinIndex].InputVoltage;
				// Driver values are copied only for TDI usages, so for other pins the driver
				// combos keep whatever they held.
				if (SelectedPinUsage.IsTdiPin())
				{
					SelectedTdiTmsDriver = CurrentMapping.Pins[selectedPinIndex].TdiTmsDriver;
					SelectedTdiTckDriver = CurrentMapping.Pins[selectedPinIndex].TdiTckDriver;
				}

				// XJEase pins get no extra rows, because EnsurePinInCorrectState fixes their input
				// voltage.
				if (SelectedPinUsage != PinUsage.XJEase)
				{
					var input = IsInputPin(selectedPinIndex);
					m_detailsTable.IsInput = input;
					if (input)
					{
						m_detailsTable.SetItemVisibility(PinDetailsItem.InputVoltage, true);
					}

					var output = IsOutputPin(SelectedPinIndex);
					m_detailsTable.IsOutput = output;
					if (output)
					{
						m_detailsTable.SetItemVisibility(PinDetailsItem.DriveStrength, true);
						m_detailsTable.SetItemVisibility(PinDetailsItem.SlewRate, true);
					}

					// EnsurePinInCorrectState forces these three usages to Slow slew, so the slew
					// row the output rule just showed is hidden again.
					if (SelectedPinUsage == PinUsage.Optic || SelectedPinUsage == PinUsage.SCK || SelectedPinUsage == PinUsage.PulseSense)
					{
						m_detailsTable.SetItemVisibility(PinDetailsItem.SlewRate, false);
					}

					if (SelectedPinUsage.IsTdiPin())
					{
						m_detailsTable.SetItemVisibility(PinDetailsItem.TdiTckDriver, true);
						m_detailsTable.SetItemVisibility(PinDetailsItem.TdiTmsDriver, true);
					}
					if (SelectedPinUsage == PinUsage.SigGenOut)
					{
						m_detailsTable.SetItemVisibility(PinDetailsItem.SigGenInitialFreq, true);
						m_detailsTable.InitialSigGenFrequencyHz = PinMapping.InitialSigGenFrequency;
					}
				}
			}
		}

		protected override void PopulateContextMenu(int pinIndex, CancelEventArgs e)
		{
			// The menu is rebuilt on every opening from the shared designer items and usage items.
			// The pin index goes into Tag first so the click handlers can cast it back to int.
			m_contextMenuStrip.Items.Clear();
			m_contextMenuStrip.Tag = pinIndex;

			// Cancelling Opening suppresses the menu when no pin is under the mouse, the pin is
			// fixed, or pins are being toggled.
			if (pinIndex == -1 || IsFixedPin(pinIndex) || m_currentlyTogglingPins)
			{
				e.Cancel = true;
				return;
			}

			ConnectorPin pin = CurrentMapping.Pins[pinIndex];

			// Power pins get the on/off pair. While power is on nothing else is offered, which
			// matches the hidden details table.
			if (IsPowerPin(pinIndex, out var isOn))
			{
				m_contextMenuStrip.Items.Add(m_menuPowerOn);
				m_contextMenuStrip.Items.Add(m_menuPowerOff);
				if (!isOn)
				{
					m_contextMenuStrip.Items.Add(m_menuSepBeforePinUsage);
				}
				m_menuPowerOn.Checked = isOn;
				m_menuPowerOff.Checked = !isOn;
				if (isOn)
				{
					return;
				}
			}

			// Seeding the list with Other keeps the loop from adding that group, so it can be
			// appended after everything else.
			List<PinUsageGroup> addedGroups = new List<PinUsageGroup>(4) { PinUsageGroup.Other };
			foreach (var pinType in GetPinUsageEntries(pinIndex))
			{
				// Usage items are shared instances, so Enabled is reset on every opening. Grouped
				// items are attached under their group's header rather than the menu itself.
				var item = m_pinUsageMenuItems[pinType.Usage];
				item.Enabled = pinType.Enabled;
				if (pinType.Group == PinUsageGroup.None)
				{
					m_contextMenuStrip.Items.Add(item);
				}
				else
				{
					var dropDownItem = m_pinUsageGroupItems[pinType.Group];
					if (!addedGroups.Contains(pinType.Group))
					{
						m_contextMenuStrip.Items.Add(dropDownItem);
						addedGroups.Add(pinType.Group);
					}
					dropDownItem.DropDownItems.Add(item);
				}
			}
			// these will always be the last sub-items
			m_contextMenuStrip.Items.Add(m_pinUsageGroupItems[PinUsageGroup.Other]);

			// Input voltage, termination and slew entries appear only in advanced mode. XJEase
			// pins get neither the separator nor the input voltage entry.
			if (AdvancedSettingsEnabled)
			{
				if (CurrentMapping.Pins[pinIndex].Usage != PinUsage.XJEase)
				{
					m_contextMenuStrip.Items.Add(m_menuSep2);
				}

				if (IsInputPin(pinIndex))
				{
					if (CurrentMapping.Pins[pinIndex].Usage != PinUsage.XJEase)
					{
						m_contextMenuStrip.Items.Add(m_menuHeadingSetInputVoltage);
						ClearSubItemCheckStates(m_menuHeadingSetInputVoltage);
						switch (CurrentMapping.Pins[pinIndex].InputVoltage)
						{
							case PinInputVoltage.V1_2:
							m_menuSetInputVoltage1_2V.Checked = true;
							break;
							case PinInputVoltage.V1_5:
							m_menuSetInputVoltage1_5V.Checked = true;
							break;
							case PinInputVoltage.V1_8:
							m_menuSetInputVoltage1_8V.Checked = true;
							break;
							case PinInputVoltage.V3_3:
							m_menuSetInputVoltage3_3V.Checked = true;
							break;
							case PinInputVoltage.UseBankVoltage:
							m_menuSetInputVoltageUseBank.Checked = true;
							break;
							default:
							// Any value not listed, such as Indef, throws here.
							// EnsurePinInCorrectState replaces Indef on input pins whenever they
							// are edited.
							throw new ArgumentOutOfRangeException($"Input voltage unexpected value");
						}
					}
				}

				if (IsOutputPin(pinIndex))
				{
					m_contextMenuStrip.Items.Add(m_menuHeadingSetDriveStrength);

					// dynamically create the submenu that lists available target terminations for this bank voltage
					foreach (ToolStripMenuItem elem in m_menuHeadingSetDriveStrength.DropDownItems)
					{
						// The old items are unhooked before clearing, so the discarded items no
						// longer reference this control's handler.
						elem.Click -= m_menuSetDriveStrength_Click;
					}
					m_menuHeadingSetDriveStrength.DropDownItems.Clear();
					// Termination choices depend on the bank's output voltage, so the submenu is
					// rebuilt each time. Each item's Tag carries the entry that
					// m_menuSetDriveStrength_Click reads.
					List<TargetTerminationEntryTag> entryList = TargetTerminationEntryTag.Create(BankVoltage(pinIndex));
					foreach (var entry in entryList)
					{
						ToolStripMenuItem newMenuItem = new ToolStripMenuItem(entry.ToString());
						newMenuItem.Name = "m_menuSet" + entry.Termination.ToString();
						newMenuItem.Tag = entry;
						newMenuItem.Click += m_menuSetDriveStrength_Click;
						if (CurrentMapping.Pins[pinIndex].Strength == entry.Termination)
						{
							newMenuItem.Checked = true;
						}
						m_menuHeadingSetDriveStrength.DropDownItems.Add(newMenuItem);
					}

					// The same fixed-slew set as in UpdatePinPropertiesCore and
					// EnsurePinInCorrectState.
					var fixedSlewPinSelected = (CurrentMapping.Pins[pinIndex].Usage == PinUsage.PulseSense || CurrentMapping.Pins[pinIndex].Usage == PinUsage.SCK || CurrentMapping.Pins[pinIndex].Usage == PinUsage.Optic);

					if (!fixedSlewPinSelected)
					{
						m_contextMenuStrip.Items.Add(m_menuHeadingSetSlewRate);
						ClearSubItemCheckStates(m_menuHeadingSetSlewRate);
						switch (CurrentMapping.Pins[pinIndex].Slew)
						{
							case SlewRate.Fast:
							m_menuSetSlewRateFast.Checked = true;
							break;
							case SlewRate.Medium:
							m_menuSetSlewRateMedium.Checked = true;
							break;
							case SlewRate.Slow:
							m_menuSetSlewRateSlow.Checked = true;
							break;
						}
					}
				}
			}

			if (IsTdiPin(pinIndex))
			{
				// In advanced mode m_menuSep2 was already added unless the pin is XJEase; this
				// adds it when advanced mode is off.
				if (!AdvancedSettingsEnabled)
				{
					m_contextMenuStrip.Items.Add(m_menuSep2);
				}

				m_contextMenuStrip.Items.Add(m_menuTmsDriver);
				ClearSubItemCheckStates(m_menuTmsDriver);
				switch (pin.TdiTmsDriver)
				{
					case MELMELIA.PinMap.TdiTmsDriver.Tms:
						m_menuTmsDriverTms.Checked = true;
						break;
					case MELMELIA.PinMap.TdiTmsDriver.Tmsb:
						m_menuTmsDriverTmsb.Checked = true;
						break;
					case MELMELIA.PinMap.TdiTmsDriver.Tmsc:
						m_menuTmsDriverTmsc.Checked = true;
						break;
					case MELMELIA.PinMap.TdiTmsDriver.Tmsd:
						m_menuTmsDriverTmsd.Checked = true;
						break;
				}
				m_contextMenuStrip.Items.Add(m_menuTckDriver);
				ClearSubItemCheckStates(m_menuTckDriver);
				switch (pin.TdiTckDriver)
				{
					case MELMELIA.PinMap.TdiTckDriver.Tck:
						m_menuTckDriverTck.Checked = true;
						break;
					case MELMELIA.PinMap.TdiTckDriver.Tckb:
						m_menuTckDriverTckb.Checked = true;
						break;
					case MELMELIA.PinMap.TdiTckDriver.Tckc:
						m_menuTckDriverTckc.Checked = true;
						break;
					case MELMELIA.PinMap.TdiTckDriver.Tckd:
						m_menuTckDriverTckd.Checked = true;
						break;
				}
			}

			// These overrides run after the loop and are stricter than GetPinUsageEntries.
			// allowItself is false, and each single-use type is disabled whenever any pin holds
			// it, including this pin.
			m_pinUsageMenuItems[PinUsage.Vref].Enabled = VRefAllowed(pinIndex, false);
			m_pinUsageMenuItems[PinUsage.Vref1].Enabled = VRef1Allowed(pinIndex, false);
			m_pinUsageMenuItems[PinUsage.Vref2].Enabled = VRef2Allowed(pinIndex, false);
			m_pinUsageMenuItems[PinUsage.PulseSense].Enabled = !CurrentMappingContains(PinUsage.PulseSense);
			m_pinUsageMenuItems[PinUsage.SCK].Enabled = !CurrentMappingContains(PinUsage.SCK);
			m_pinUsageMenuItems[PinUsage.Optic].Enabled = !CurrentMappingContains(PinUsage.Optic);
			m_pinUsageMenuItems[PinUsage.Serial].Enabled = !CurrentMappingContains(PinUsage.Serial);
			m_pinUsageMenuItems[PinUsage.SigGenOut].Enabled = !CurrentMappingContains(PinUsage.SigGenOut);
			
			//now add the other common settings
			m_contextMenuStrip.Items.Add(m_menuSep3);
			m_contextMenuStrip.Items.Add(m_menuFixPinTypeInAutoDetect);
			// Checked shows the state at opening. The click handler reads it to decide whether to
			// add or remove the lock.
			m_menuFixPinTypeInAutoDetect.Checked = m_fixedPinsForAutoDetect.Contains(pinIndex + 1);
		}

		private void RegisterEvents()
		{
			// Every details-table edit funnels into UpdatePinDetails(int), which reads all
			// selections back. UnregisterEvents must mirror this list exactly.
			ComboDriveStrength.SelectedIndexChanged += UpdatePinDetails;
			ComboSlewRate.SelectedIndexChanged += UpdatePinDetails;
			m_detailsTable.ComboBox(PinDetailsItem.InputVoltage).SelectedIndexChanged += UpdatePinDetails;
			ComboTdiTmsDriver.SelectedIndexChanged += UpdatePinDetails;
			ComboTdiTckDriver.SelectedIndexChanged += UpdatePinDetails;
			m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndexChanged += UpdatePinDetails;
			m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect).CheckedChanged += m_checkBoxDetails_AutoDetectFixPinType_CheckedChanged;
		}

		private void UnregisterEvents()
		{
			ComboDriveStrength.SelectedIndexChanged -= UpdatePinDetails;
			ComboSlewRate.SelectedIndexChanged -= UpdatePinDetails;
			m_detailsTable.ComboBox(PinDetailsItem.InputVoltage).SelectedIndexChanged -= UpdatePinDetails;
			ComboTdiTmsDriver.SelectedIndexChanged -= UpdatePinDetails;
			ComboTdiTckDriver.SelectedIndexChanged -= UpdatePinDetails;
			m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndexChanged -= UpdatePinDetails;
			m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect).CheckedChanged -= m_checkBoxDetails_AutoDetectFixPinType_CheckedChanged;
		}

		#region Event handlers

		private void m_pinDrawing_Click(object sender, EventArgs e)
		{
			var pinIndex = GetPinIndexUnderMouse();
			// Inside the updater scope, UpdatePinDetails ignores any selection events the refresh
			// raises, so showing a pin does not write its values back.
			using (new ControlUpdater())
			{
				SelectedPinIndex = pinIndex;
				Refresh();
			}
		}

		private void m_pinDrawing_DoubleClick(object sender, EventArgs e)
		{
			// Double-click passes no explicit value, so UpdatePower flips the flag. It acts only
			// on indices 0 and 10.
			SelectedPinIndex = GetPinIndexUnderMouse();
			UpdatePower(SelectedPinIndex);
		}

		private void UpdatePinDetails(object sender, EventArgs e)
		{
			UpdatePinDetails(m_selectedPinIndex);
		}

		private void CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			UpdatePinDetails(m_selectedPinIndex);
		}

		private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// Selecting and refreshing first makes the Selected* properties describe the
			// right-clicked pin, which the menu click handlers rely on.
			var pinIndex = GetPinIndexUnderMouse();
			SelectedPinIndex = pinIndex;
			Refresh();
			PopulateContextMenu(pinIndex, e);
		}
		
		private void ContextPinUsage_Click(object sender, EventArgs e)
		{
			if (sender is ToolStripMenuItem item)
			{
				// Only usage items carry a PinUsageComboBoxEntry tag. Group headers have none and
				// are ignored.
				if (item.Tag is PinUsageComboBoxEntry usageEntry)
				{
					UpdatePinDetails((int)m_contextMenuStrip.Tag, usageEntry.Usage);
				}
			}
		}

		private void m_menuSetDriveStrength_Click(object sender, EventArgs e)
		{
			// PopulateContextMenu set Tag to a TargetTerminationEntryTag when it built this item.
			TargetTerminationEntryTag selectedItem = (TargetTerminationEntryTag)(sender as ToolStripMenuItem).Tag;
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, selectedItem.Termination, SelectedSlewRate, SelectedPinInputVoltage, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuSetTdiTmsDriverTms(object sender, EventArgs e)
		{
			// Each driver, slew and input voltage handler changes only its own field and passes
			// the details table's current values for everything else.
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, MELMELIA.PinMap.TdiTmsDriver.Tms, SelectedTdiTckDriver);
		}

		private void m_menuSetTdiTmsDriverTmsb(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, MELMELIA.PinMap.TdiTmsDriver.Tmsb, SelectedTdiTckDriver);
		}

		private void m_menuSetTdiTmsDriverTmsc(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, MELMELIA.PinMap.TdiTmsDriver.Tmsc, SelectedTdiTckDriver);
		}

		private void m_menuSetTdiTmsDriverTmsd(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, MELMELIA.PinMap.TdiTmsDriver.Tmsd, SelectedTdiTckDriver);
		}

		private void m_menuSetTdiTckDriverTck(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, SelectedTdiTmsDriver, TdiTckDriver.Tck);
		}

		private void m_menuSetTdiTckDriverTckb(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, SelectedTdiTmsDriver, TdiTckDriver.Tckb);
		}

		private void m_menuSetTdiTckDriverTckc(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, SelectedTdiTmsDriver, TdiTckDriver.Tckc);
		}

		private void m_menuSetTdiTckDriverTckd(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, SelectedTdiTmsDriver, TdiTckDriver.Tckd);
		}

		private void m_menuSetSlewRateFast_Click(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SlewRate.Fast, SelectedPinInputVoltage, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuSetSlewRateMedium_Click(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SlewRate.Medium, SelectedPinInputVoltage, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuSetSlewRateSlow_Click(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SlewRate.Slow, SelectedPinInputVoltage, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuSetInputVoltageUseBank_Click(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, PinInputVoltage.UseBankVoltage, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuSetInputVoltage3_3V_Click(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, PinInputVoltage.V3_3, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuSetInputVoltage1_8V_Click(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, PinInputVoltage.V1_8, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuSetInputVoltage1_5V_Click(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, PinInputVoltage.V1_5, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuSetInputVoltage1_2V_Click(object sender, EventArgs e)
		{
			UpdatePinDetails((int)m_contextMenuStrip.Tag, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, PinInputVoltage.V1_2, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void m_menuPowerOn_Click(object sender, EventArgs e)
		{
			// With an explicit true, choosing On while already on still runs UpdatePowerCore's
			// power-on checks.
			UpdatePower((int)m_contextMenuStrip.Tag, new bool?(true));
		}

		private void m_menuPowerOff_Click(object sender, EventArgs e)
		{
			UpdatePower((int)m_contextMenuStrip.Tag, new bool?(false));
		}

		private void m_menuFixPinTypeInAutoDetect_Click(object sender, EventArgs e)
		{
			var pinIndex = (int)m_contextMenuStrip.Tag;
			// Checked still holds the state from before the click, so unchecked means add the
			// lock. Stored numbers are 1-based.
			if (!m_menuFixPinTypeInAutoDetect.Checked)
			{
				m_fixedPinsForAutoDetect.Add(pinIndex + 1);
			}
			else
			{
				m_fixedPinsForAutoDetect.Remove(pinIndex + 1);
			}
			Refresh();
		}

		private void m_checkBoxPowerBank1_Clicked(object sender, EventArgs e)
		{
			// The checkboxes have AutoCheck off, so Checked still shows the current state and its
			// negation is the requested one. Refresh later sets Checked from the mapping.
			UpdatePower(0, new bool?(!m_checkBoxPowerBank1.Checked));
		}

		private void m_checkBoxPowerBank2_Clicked(object sender, EventArgs e)
		{
			UpdatePower(10, new bool?(!m_checkBoxPowerBank2.Checked));
		}

		private void m_checkBoxDetails_AutoDetectFixPinType_CheckedChanged(object sender, EventArgs e)
		{
			CheckBoxAutoDetectChanged();
		}

		private void m_domainUpDownBank1OutputVoltage_SelectedItemChanged(object sender, EventArgs e)
		{
			// Programmatic moves of the up/down happen inside updater scopes and are skipped here,
			// so only user steps reach the mapping.
			if (!ControlUpdater.Updating)
			{
				CurrentMapping.OutputVoltageBank1 = (m_domainUpDownBank1OutputVoltage.SelectedItem as DomainUpDownVoltage).Value;
				// The output voltage decides the termination choices, so the bank controls are
				// refreshed and the selected pin's details are written back.
				UpdateBankSettings();
				UpdatePinDetails(m_selectedPinIndex);
				OnModified();
				SetVoltageStatusText("Bank 1 output voltage changed to {0}V", CurrentMapping.OutputVoltageBank1);
			}
		}

		private void m_domainUpDownBank1InputVoltage_SelectedItemChanged(object sender, EventArgs e)
		{
			if (!ControlUpdater.Updating)
			{
				// A threshold change touches only the mapping, so no pin refresh follows.
				CurrentMapping.InputVoltageThresholdBank1 = (m_domainUpDownBank1InputVoltage.SelectedItem as DomainUpDownVoltage).Value;
				OnModified();
				SetVoltageStatusText("Bank 1 input voltage threshold changed to {0}V", CurrentMapping.InputVoltageThresholdBank1);
			}
		}

		private void m_domainUpDownBank2OutputVoltage_SelectedItemChanged(object sender, EventArgs e)
		{
			if (!ControlUpdater.Updating)
			{
				CurrentMapping.OutputVoltageBank2 = (m_domainUpDownBank2OutputVoltage.SelectedItem as DomainUpDownVoltage).Value;
				UpdateBankSettings();
				UpdatePinDetails(m_selectedPinIndex);
				OnModified();
				SetVoltageStatusText("Bank 2 output voltage changed to {0}V", CurrentMapping.OutputVoltageBank2);
			}
		}

		private void m_domainUpDownBank2InputVoltage_SelectedItemChanged(object sender, EventArgs e)
		{
			if (!ControlUpdater.Updating)
			{
				CurrentMapping.InputVoltageThresholdBank2 = (m_domainUpDownBank2InputVoltage.SelectedItem as DomainUpDownVoltage).Value;
				OnModified();
				SetVoltageStatusText("Bank 2 input voltage threshold changed to {0}V", CurrentMapping.InputVoltageThresholdBank2);
			}
		}

		private void m_comboBoxOutputVoltageBank1_SelectedIndexChanged(object sender, EventArgs e)
		{
			var newOutputVoltageLevel = (m_comboBoxBank1OutputVoltage.SelectedItem as ComboBoxPresetVoltage).Value;

			// The up/down is shown only for Custom. This runs even during updates, so visibility
			// also follows programmatic selections.
			m_domainUpDownBank1OutputVoltage.Visible = (newOutputVoltageLevel == CustomLevel);

			// When the bank's input logic level equals its output, a preset output choice is
			// mirrored to the input combo. That raises the input handler, which writes to the
			// mapping only outside an updater scope.
			bool unityInputOutputBank1 = (CurrentMapping.OutputVoltageBank1 == CurrentMapping.InputVoltageLogicBank1);
			if (unityInputOutputBank1 && newOutputVoltageLevel != CustomLevel)
			{
				m_comboBoxBank1InputVoltage.SelectedItem = m_comboBoxBank1OutputVoltage.SelectedItem;
			}

			if (!ControlUpdater.Updating)
			{
				using (new ControlUpdater())
				{
					// Seeds the up/down with the previous output level, under an updater so its
					// own handler stays quiet. For example, going from 1800 to Custom starts the
					// up/down on 1800. A value the list lacks, such as CustomLevel, falls back to
					// the top item, 3500.
					SetCustomBankVoltage(m_lastPresetOutputBank1, m_domainUpDownBank1OutputVoltage);
				}
				if (newOutputVoltageLevel == CustomLevel)
				{
					// Custom takes the value now shown on the up/down, so switching from a preset
					// to Custom keeps the same voltage.
					CurrentMapping.OutputVoltageBank1 = (m_domainUpDownBank1OutputVoltage.SelectedItem as DomainUpDownVoltage).Value;
				}
				else
				{
					CurrentMapping.OutputVoltageBank1 = newOutputVoltageLevel;
				}
				OnModified();
				UpdateBankSettings();
				UpdatePinProperties(m_selectedPinIndex);
				SetVoltageStatusText("Bank 1 output voltage changed to {0}V", CurrentMapping.OutputVoltageBank1);
			}

			// After Custom this holds CustomLevel, which affects only the hidden up/down when the
			// next choice is a preset.
			m_lastPresetOutputBank1 = newOutputVoltageLevel;
		}

		private void m_comboBoxOutputVoltageBank2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Bank 2 counterpart of the bank 1 handler, writing the Bank2 mapping values.
			var newOutputVoltageLevel = (m_comboBoxBank2OutputVoltage.SelectedItem as ComboBoxPresetVoltage).Value;

			m_domainUpDownBank2OutputVoltage.Visible = (newOutputVoltageLevel == CustomLevel);

			bool unityInputOutputBank2 = (CurrentMapping.OutputVoltageBank2 == CurrentMapping.InputVoltageLogicBank2);
			if (unityInputOutputBank2 && newOutputVoltageLevel != CustomLevel)
			{
				m_comboBoxBank2InputVoltage.SelectedItem = m_comboBoxBank2OutputVoltage.SelectedItem;
			}

			if (!ControlUpdater.Updating)
			{
				using (new ControlUpdater())
				{
					SetCustomBankVoltage(m_lastPresetOutputBank2, m_domainUpDownBank2OutputVoltage);
				}
				if (newOutputVoltageLevel == CustomLevel)
				{
					CurrentMapping.OutputVoltageBank2 = (m_domainUpDownBank2OutputVoltage.SelectedItem as DomainUpDownVoltage).Value;
				}
				else
				{
					CurrentMapping.OutputVoltageBank2 = newOutputVoltageLevel;
				}
				OnModified();
				UpdateBankSettings();
				UpdatePinProperties(m_selectedPinIndex);
				SetVoltageStatusText("Bank 2 output voltage changed to {0}V", CurrentMapping.OutputVoltageBank2);
			}

			m_lastPresetOutputBank2 = newOutputVoltageLevel;
		}

		private void m_comboBoxInputVoltageBank1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Custom writes a threshold, while a preset writes a logic level; these are separate
			// mapping fields.
			var newInputVoltageLevel = (m_comboBoxBank1InputVoltage.SelectedItem as ComboBoxPresetVoltage).Value;

			m_domainUpDownBank1InputVoltage.Visible = (newInputVoltageLevel == CustomThreshold);

			if (!ControlUpdater.Updating)
			{
				using (new ControlUpdater())
				{
					// Seeds the up/down from the half-level kept from the last preset, under an
					// updater so its handler stays quiet.
					SetCustomBankVoltage(m_lastPresetInputThresholdBank1, m_domainUpDownBank1InputVoltage);
				}
				if (newInputVoltageLevel == CustomThreshold)
				{
					CurrentMapping.InputVoltageThresholdBank1 = (m_domainUpDownBank1InputVoltage.SelectedItem as DomainUpDownVoltage).Value;
					SetVoltageStatusText("Bank 1 input voltage threshold changed to {0}V", CurrentMapping.InputVoltageThresholdBank1);
				}
				else
				{
					CurrentMapping.InputVoltageLogicBank1 = newInputVoltageLevel;
					SetVoltageStatusText("Bank 1 input voltage changed to {0}V", CurrentMapping.InputVoltageLogicBank1);
				}
				OnModified();
			}

			// don't store the custom option, keep the last preset so it can be used as the starting custom value
			if (newInputVoltageLevel != CustomThreshold)
			{
				// compute half of voltage then round down to the nearest hundred
				m_lastPresetInputThresholdBank1 = ((newInputVoltageLevel / 2) / 100) * 100;
			}
		}

		private void m_comboBoxInputVoltageBank2_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Bank 2 counterpart of the bank 1 input handler, using the same arithmetic; 1800
			// gives 900.
			var newInputVoltageLevel = (m_comboBoxBank2InputVoltage.SelectedItem as ComboBoxPresetVoltage).Value;

			m_domainUpDownBank2InputVoltage.Visible = (newInputVoltageLevel == CustomThreshold);

			if (!ControlUpdater.Updating)
			{
				using (new ControlUpdater())
				{
					SetCustomBankVoltage(m_lastPresetInputThresholdBank2, m_domainUpDownBank2InputVoltage);
				}
				if (newInputVoltageLevel == CustomThreshold)
				{
					CurrentMapping.InputVoltageThresholdBank2 = (m_domainUpDownBank2InputVoltage.SelectedItem as DomainUpDownVoltage).Value;
					SetVoltageStatusText("Bank 2 input voltage threshold changed to {0}V", CurrentMapping.InputVoltageThresholdBank2);
				}
				else
				{
					CurrentMapping.InputVoltageLogicBank2 = newInputVoltageLevel;
					SetVoltageStatusText("Bank 2 input voltage changed to {0}V", CurrentMapping.InputVoltageLogicBank2);
				}
				OnModified();
			}

			// don't store the custom option, keep the last preset so it can be used as the starting custom value
			if (newInputVoltageLevel != CustomThreshold)
			{
				// compute half of voltage, then round down to the nearest hundred
				m_lastPresetInputThresholdBank2 = ((newInputVoltageLevel / 2) / 100) * 100;
			}
		}
		#endregion

		#region Private utility methods

		private void SetupContextMenu()
		{
			// create sub menus
			foreach (PinUsageComboBoxEntry entry in GetPinUsageEntries(0))
			{
				// GetPinUsageEntries(0) is used only to list each usage once. Enabled states are
				// recomputed per pin in PopulateContextMenu.
				ToolStripMenuItem item = new ToolStripMenuItem(entry.ToString());
				item.Tag = entry;
				item.Click += ContextPinUsage_Click;

				// also fill out our list of menu items for the handlers to reference
				m_pinUsageMenuItems.Add(entry.Usage, item);

				// create dropdown menu item if one doesn't exist yet
				if (entry.Group != PinUsageGroup.None)
				{
					if (!m_pinUsageGroupItems.TryGetValue(entry.Group, out var dropDownItem))
					{
						// The header text comes from the group's enum name, for example "Set TDI".
						dropDownItem = new ToolStripMenuItem(string.Format("Set {0}", entry.Group.ToString()));
						m_pinUsageGroupItems.Add(entry.Group, dropDownItem);
					}
				}
			}
		}

		/// <summary>
		/// Whether or not enabling a Vref pinType will conflict with existing pinTypes
		/// </summary>
		/// <param name="selectedPinIndex">The pin index that's currently selected</param>
		/// <param name="allowItself">If true then this method will also return true if it's already set to Vref</param>
		private bool VRefAllowed(int selectedPinIndex, bool allowItself)
		{
			// Vref serves both banks, so it is free only when no Vref, Vref1 or Vref2 exists. It
			// is also free when this pin holds the only per-bank reference and could become the
			// shared one; for example, a Vref1 pin may switch to Vref when no Vref2 exists.
			if (!CurrentMappingContains(PinUsage.Vref1) &&
				!CurrentMappingContains(PinUsage.Vref2) &&
				!CurrentMappingContains(PinUsage.Vref))
			{
				return true;
			}
			var currentPinType = CurrentMapping.Pins[selectedPinIndex].Usage;

			if ((currentPinType == PinUsage.Vref1
				   && !CurrentMappingContains(PinUsage.Vref2))
			   || (currentPinType == PinUsage.Vref2
				   && !CurrentMappingContains(PinUsage.Vref1)))
			{
				return true;
			}

			if (allowItself && currentPinType == PinUsage.Vref)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Whether or not enabling a Vref1 pinType will conflict with existing pinTypes
		/// </summary>
		/// <param name="selectedPinIndex">The pin index that's currently selected</param>
		/// <param name="allowItself">If true then this method will also return true if it's already set to Vref1</param>
		private bool VRef1Allowed(int selectedPinIndex, bool allowItself)
		{
			// Vref1 conflicts with an existing Vref1 or a shared Vref, but not with Vref2. The pin
			// that is the shared Vref may switch to Vref1 when no Vref1 exists.
			if (!CurrentMappingContains(PinUsage.Vref1) &&
				!CurrentMappingContains(PinUsage.Vref))
			{
				return true;
			}
			var currentPinType = CurrentMapping.Pins[selectedPinIndex].Usage;

			if (currentPinType == PinUsage.Vref && !CurrentMappingContains(PinUsage.Vref1))
			{
				return true;
			}
			if (allowItself && currentPinType == PinUsage.Vref1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Whether or not enabling a Vref2 pinType will conflict with existing pinTypes
		/// </summary>
		/// <param name="selectedPinIndex">The pin index that's currently selected</param>
		/// <param name="allowItself">If true then this method will also return true if it's already set to Vref2</param>
		private bool VRef2Allowed(int selectedPinIndex, bool allowItself)
		{
			// Mirror of VRef1Allowed for bank 2. It conflicts with an existing Vref2 or Vref, but
			// not with Vref1.
			if (!CurrentMappingContains(PinUsage.Vref2) &&
				!CurrentMappingContains(PinUsage.Vref))
			{
				return true;
			}
			var currentPinType = CurrentMapping.Pins[selectedPinIndex].Usage;

			if (currentPinType == PinUsage.Vref && !CurrentMappingContains(PinUsage.Vref2))
			{
				return true;
			}
			if (allowItself && currentPinType == PinUsage.Vref2)
			{
				return true;
			}

			return false;
		}
				
		private void ClearSubItemCheckStates(ToolStripMenuItem ts)
		{
			// The loop casts every dropdown entry to ToolStripMenuItem, so the menus passed here
			// must hold no separators.
			foreach (ToolStripMenuItem i in ts.DropDownItems)
			{
				i.Checked = false;
			}
		}

		private bool IsPinTypeEnabled(int selectedPinIndex, PinUsage usage)
		{
			// Rule for single-use types: enabled when no pin has the type or this pin already
			// does.
			return (CurrentMapping.Pins[selectedPinIndex].Usage == usage || !CurrentMappingContains(usage));
		}

		private IEnumerable<PinUsageComboBoxEntry> GetPinUsageEntries(int selectedPinIndex)
		{
			// XJEase is offered only on odd indices, which are the even pin numbers 2, 4 and so on
			// up to 20.
			yield return new PinUsageComboBoxEntry(PinUsage.XJEase, selectedPinIndex % 2 != 0);
			yield return new PinUsageComboBoxEntry(PinUsage.Ignored);
			yield return new PinUsageComboBoxEntry(PinUsage.Unknown);
			yield return new PinUsageComboBoxEntry(PinUsage.No_Connect);

			// The yielded order sets the order of both the pin type combo and the context menu.
			// Entries are produced lazily, so the enabled flags read CurrentMapping at enumeration
			// time.
			foreach (var tdi in PinMapping.TdiPins)
			{
				yield return new PinUsageComboBoxEntry(tdi, IsPinTypeEnabled(selectedPinIndex, tdi))
					{ Group = PinUsageGroup.TDI };
			}
			foreach (var tdo in PinMapping.TdoPins)
			{
				yield return new PinUsageComboBoxEntry(tdo, IsPinTypeEnabled(selectedPinIndex, tdo))
					{ Group = PinUsageGroup.TDO };
			}
			foreach (var tck in PinMapping.TckPins)
			{
				yield return new PinUsageComboBoxEntry(tck) { Group = PinUsageGroup.TCK };
			}
			foreach (var tms in PinMapping.TmsPins)
			{
				yield return new PinUsageComboBoxEntry(tms) { Group = PinUsageGroup.TMS };
			}

			yield return new PinUsageComboBoxEntry(PinUsage.Reset) { Group = PinUsageGroup.Other };
			yield return new PinUsageComboBoxEntry(PinUsage.SigGenOut, IsPinTypeEnabled(selectedPinIndex, PinUsage.SigGenOut))
			{
				Group = PinUsageGroup.Other
			};

			// PIOB has no group, so it sits on the menu's top level.
			yield return new PinUsageComboBoxEntry(PinUsage.PIOB);
			yield return new PinUsageComboBoxEntry(PinUsage.Vref, VRefAllowed(selectedPinIndex, true)) { Group = PinUsageGroup.Other };
			yield return new PinUsageComboBoxEntry(PinUsage.Vref1, VRef1Allowed(selectedPinIndex, true)) { Group = PinUsageGroup.Other };
			yield return new PinUsageComboBoxEntry(PinUsage.Vref2, VRef2Allowed(selectedPinIndex, true)){ Group = PinUsageGroup.Other };
			yield return new PinUsageComboBoxEntry(PinUsage.PulseSense, IsPinTypeEnabled(selectedPinIndex, PinUsage.PulseSense)) { Group = PinUsageGroup.Other };
			yield return new PinUsageComboBoxEntry(PinUsage.SCK, IsPinTypeEnabled(selectedPinIndex, PinUsage.SCK)) { Group = PinUsageGroup.Other };
			yield return new PinUsageComboBoxEntry(PinUsage.Optic, IsPinTypeEnabled(selectedPinIndex, PinUsage.Optic)) { Group = PinUsageGroup.Other };
			yield return new PinUsageComboBoxEntry(PinUsage.Serial, IsPinTypeEnabled(selectedPinIndex, PinUsage.Serial)) { Group = PinUsageGroup.Other };
		}

		private void PopulatePinTypesCombo(int selectedPinIndex)
		{
			// The combo lists only enabled types, whereas the context menu lists every type and
			// greys out the rest.
			var entries = GetPinUsageEntries(selectedPinIndex).Where(i => i.Enabled);

			m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.AddRange(entries.ToArray());
		}

		private void PopulateDriveStrengthCombo(int selectedPinIndex)
		{
			// Choices depend on the bank's output voltage, so a pin must be refreshed after a bank
			// voltage change to see the new list.
			List<TargetTerminationEntryTag> myChoices = TargetTerminationEntryTag.Create(BankVoltage(selectedPinIndex));
			ComboDriveStrength.Items.Clear();
			foreach (var entry in myChoices)
			{
				ComboDriveStrength.Items.Add(entry);
			}
		}

		private void SetupBankVoltageItems()
		{
			// Output up/downs span 1100..3500. Input up/downs run from the bank's output voltage
			// down to 0, and UpdateBankSettings rebuilds them later.
			SetupOutputBankVoltageItems(m_comboBoxBank1OutputVoltage, m_domainUpDownBank1OutputVoltage, maxVal: 3500, minVal: 1100);
			SetupOutputBankVoltageItems(m_comboBoxBank2OutputVoltage, m_domainUpDownBank2OutputVoltage, maxVal: 3500, minVal: 1100);
			SetupInputBankVoltageItems(m_comboBoxBank1InputVoltage, m_domainUpDownBank1InputVoltage, CurrentMapping.OutputVoltageBank1, minVal: 0);
			SetupInputBankVoltageItems(m_comboBoxBank2InputVoltage, m_domainUpDownBank2InputVoltage, CurrentMapping.OutputVoltageBank2, minVal: 0);
		}

		private void SetupOutputBankVoltageItems(ComboBox comboPresets, DomainUpDown upDown, int maxVal, int minVal)
		{
			using (new ControlUpdater())
			{
				comboPresets.Items.Clear();
				foreach (var v in m_presetBankVoltages)
				{
					// All five presets fall within 1100..3500, so the current values filter
					// nothing out.
					if (v <= maxVal && v >= minVal)
					{
						comboPresets.Items.Add(new ComboBoxPresetVoltage(v));
					}
				}
				comboPresets.Items.Add(new ComboBoxPresetVoltage(CustomLevel));
				// Tag records the Custom index, which is 5 with five presets. SetOutputBankVoltage
				// and SetInputBankVoltage compare against it and select it.
				comboPresets.Tag = comboPresets.Items.Count - 1; // last one is custom
				SetupDomainBankVoltageItems(upDown, maxVal, minVal);
			}
		}

		private void SetupInputBankVoltageItems(ComboBox comboPresets, DomainUpDown upDown, int maxVal, int minVal)
		{
			using (new ControlUpdater())
			{
				comboPresets.Items.Clear();
				foreach (var v in m_presetBankVoltages)
				{
					// Input combos list every preset unfiltered; maxVal and minVal bound only the
					// up/down.
					comboPresets.Items.Add(new ComboBoxPresetVoltage(v));
				}
				comboPresets.Items.Add(new ComboBoxPresetVoltage(CustomThreshold));
				comboPresets.Tag = comboPresets.Items.Count - 1; // last one is custom
				SetupDomainBankVoltageItems(upDown, maxVal, minVal);
			}
		}

		private void SetupDomainBankVoltageItems(DomainUpDown upDown, int maxVal, int minVal)
		{
			upDown.Items.Clear();
			// Values run from maxVal down in steps of 100, with the highest at index 0. 3500..1100
			// gives 25 items and 3300..0 gives 34; a maxVal of 3250 would end at 50.
			upDown.SelectedIndex = -1;
			for (var i = maxVal; i >= minVal; i -= 100)
			{
				upDown.Items.Add(new DomainUpDownVoltage(i));
			}
			upDown.SelectedIndex = 0;
		}

		private void UpdateBankSettings()
		{
			using (new ControlUpdater())
			{
				// AutoCheck is off on these boxes, so this is where their check state follows the
				// mapping.
				m_checkBoxPowerBank1.Checked = CurrentMapping.PowerPin1FromUSB;
				m_checkBoxPowerBank2.Checked = CurrentMapping.PowerPin11FromUSB;

				var vRefPins = CurrentMapping.FindPinUsage(PinUsage.Vref).ToList();
				var vRef1Pins = CurrentMapping.FindPinUsage(PinUsage.Vref1).ToList();
				var vRef2Pins = CurrentMapping.FindPinUsage(PinUsage.Vref2).ToList();
				// Without Vref or Vref1, bank 1 drives its own output: the output combo shows and
				// thresholds top out at the bank output. With a reference pin the output comes
				// from that pin, so the combo hides, the text box shows, and thresholds range up
				// to 3500.
				if (vRef1Pins.Count == 0 && vRefPins.Count == 0)
				{
					SetupInputBankVoltageItems(m_comboBoxBank1InputVoltage, m_domainUpDownBank1InputVoltage, CurrentMapping.OutputVoltageBank1, minVal: 0);
					m_comboBoxBank1OutputVoltage.Visible = true;
					m_domainUpDownBank1OutputVoltage.Visible = (m_comboBoxBank1OutputVoltage.SelectedItem is ComboBoxPresetVoltage customc) && (customc.Value == CustomLevel);
					m_textBoxOutputVoltageVREF1.Visible = false;
				}
				else
				{
					if (vRef1Pins.Count > 0)
					{
						UpdateVRef1LiveValue(vRef1Pins[0]);
					}
					SetupInputBankVoltageItems(m_comboBoxBank1InputVoltage, m_domainUpDownBank1InputVoltage, 3500, minVal: 0);
					m_comboBoxBank1OutputVoltage.Visible = false;
					m_domainUpDownBank1OutputVoltage.Visible = false;
					m_textBoxOutputVoltageVREF1.Visible = true;
				}
				// The same decision for bank 2, based on Vref2 or Vref.
				if (vRef2Pins.Count == 0 && vRefPins.Count == 0)
				{
					SetupInputBankVoltageItems(m_comboBoxBank2InputVoltage, m_domainUpDownBank2InputVoltage, CurrentMapping.OutputVoltageBank2, minVal: 0);
					m_comboBoxBank2OutputVoltage.Visible = true;
					m_domainUpDownBank2OutputVoltage.Visible = (m_comboBoxBank2OutputVoltage.SelectedItem is ComboBoxPresetVoltage customc) && (customc.Value == CustomLevel);
					m_textBoxOutputVoltageVREF2.Visible = false;
				}
				else
				{
					if (vRef2Pins.Count > 0)
					{
						UpdateVRef2LiveValue(vRef2Pins[0]);
					}
					SetupInputBankVoltageItems(m_comboBoxBank2InputVoltage, m_domainUpDownBank2InputVoltage, 3500, minVal: 0);
					m_comboBoxBank2OutputVoltage.Visible = false;
					m_domainUpDownBank2OutputVoltage.Visible = false;
					m_textBoxOutputVoltageVREF2.Visible = true;
				}
				// This runs last, so when a Vref pin exists its text overwrites what the Vref1 and
				// Vref2 updates wrote.
				if (vRefPins.Count > 0)
				{
					UpdateVRefLiveValue(vRefPins[0]);
				}

				// Selections are restored after the input combos were rebuilt above, which emptied
				// them.
				SetOutputBankVoltage(CurrentMapping.OutputVoltageBank1, m_comboBoxBank1OutputVoltage, m_domainUpDownBank1OutputVoltage);
				SetOutputBankVoltage(CurrentMapping.OutputVoltageBank2, m_comboBoxBank2OutputVoltage, m_domainUpDownBank2OutputVoltage);
				SetInputBankVoltage(CurrentMapping.InputVoltageLogicBank1, CurrentMapping.InputVoltageThresholdBank1, m_comboBoxBank1InputVoltage, m_domainUpDownBank1InputVoltage);
				SetInputBankVoltage(CurrentMapping.InputVoltageLogicBank2, CurrentMapping.InputVoltageThresholdBank2, m_comboBoxBank2InputVoltage, m_domainUpDownBank2InputVoltage);
			}
		}

		private void UpdateVRefLiveValue(uint vrefPinNum)
		{
			if (LiveMode)
			{
				// Pin numbers are 1-based and the array is 0-based. Outside live mode a fixed
				// label is shown instead of a reading.
				uint myVoltage = m_realPinVoltages[(int)vrefPinNum - 1];
				m_textBoxOutputVoltageVREF1.Text = myVoltage + " mV from VREF";
				m_textBoxOutputVoltageVREF2.Text = myVoltage + " mV from VREF";
			}
			else
			{
				m_textBoxOutputVoltageVREF1.Text = "Use VREF";
				m_textBoxOutputVoltageVREF2.Text = "Use VREF";
			}
		}

		private void UpdateVRef1LiveValue(uint vref1PinNum)
		{
			if (LiveMode)
			{
				uint myVoltage = m_realPinVoltages[(int)vref1PinNum - 1];
				m_textBoxOutputVoltageVREF1.Text = myVoltage + " mV from VREF1";
			}
			else
			{
				m_textBoxOutputVoltageVREF1.Text = "Use VREF1";
			}
		}

		private void UpdateVRef2LiveValue(uint vref2PinNum)
		{
			if (LiveMode)
			{
				uint myVoltage = m_realPinVoltages[(int)vref2PinNum - 1];
				m_textBoxOutputVoltageVREF2.Text = myVoltage + " mV from VREF2";
			}
			else
			{
				m_textBoxOutputVoltageVREF2.Text = "Use VREF2";
			}
		}

		private void SetOutputBankVoltage(int value, ComboBox comboPresets, DomainUpDown upDown)
		{
			// A combo already on Custom is left alone, so the custom value is not replaced.
			if (comboPresets.SelectedIndex == (int)comboPresets.Tag)
			{
				return;
			}
			using (new ControlUpdater())
			{
				int index = 0;
				foreach (var item in comboPresets.Items)
				{
					ComboBoxPresetVoltage preset = item as ComboBoxPresetVoltage;
					if (preset.Value == value)
					{
						comboPresets.SelectedIndex = index;
						upDown.SelectedIndex = 0;
						return;
					}
					index++;
				}
				// A value that is not a preset selects Custom plus the matching up/down item, for
				// example 2700. A value missing from the 100-step list, such as 2750, falls back
				// to the top item.
				comboPresets.SelectedIndex = (int)comboPresets.Tag;
				SetCustomBankVoltage(value, upDown);
			}
		}

		private void SetInputBankVoltage(int logic, int threshold, ComboBox comboPresets, DomainUpDown upDown)
		{
			using (new ControlUpdater())
			{
				// A logic level of -1, the CustomThreshold marker, means the mapping uses a custom
				// threshold rather than a preset.
				if (logic == -1)
				{
					comboPresets.SelectedIndex = (int)comboPresets.Tag;
					SetCustomBankVoltage(threshold, upDown);
					return;
				}
				int index = 0;
				foreach (var item in comboPresets.Items)
				{
					ComboBoxPresetVoltage preset = item as ComboBoxPresetVoltage;
					if (preset.Value == logic)
					{
						comboPresets.SelectedIndex = index;
						// A preset match resets the hidden up/down to its top item.
						upDown.SelectedIndex = 0;
						return;
					}
					index++;
				}
				// if it's not in the list of presets then fallback to the first one
				comboPresets.SelectedIndex = 0;
			}
		}

		private void SetCustomBankVoltage(int value, DomainUpDown upDown)
		{
			int index = 0;
			foreach (var item in upDown.Items)
			{
				DomainUpDownVoltage preset = item as DomainUpDownVoltage;
				if (preset.Value == value)
				{
					upDown.SelectedIndex = index;
					return;
				}
				index++;
			}
			// An unmatched value falls back to index 0, the highest value in the list.
			upDown.SelectedIndex = 0;
		}

		private int BankVoltage(int pinIndex)
		{
			// Indices 0..9 use bank 1's output voltage and 10..19 use bank 2's.
			return (pinIndex > 9) ? CurrentMapping.OutputVoltageBank2 : CurrentMapping.OutputVoltageBank1;
		}

		private bool IsPowerPin(int pinIndex, out bool isOn)
		{
			// Only pins 1 and 11, at indices 0 and 10, can take power from USB; isOn reports the
			// matching mapping flag.
			if (pinIndex == 0)
			{
				isOn = CurrentMapping.PowerPin1FromUSB;
				return true;
			}
			if (pinIndex == 10)
			{
				isOn = CurrentMapping.PowerPin11FromUSB;
				return true;
			}
			isOn = false;
			return false;
		}

		private bool IsInputPin(int pinIndex)
		{
			PinUsage pinUsage = CurrentMapping.Pins[pinIndex].Usage;
			return PinMapping.IsInputPin(pinUsage);
		}

		private bool IsOutputPin(int pinIndex)
		{
			PinUsage pinUsage = CurrentMapping.Pins[pinIndex].Usage;
			return PinMapping.IsOutputPin(pinUsage);
		}

		private bool IsTdiPin(int pinIndex)
		{
			return CurrentMapping.Pins[pinIndex].Usage.IsTdiPin();
		}

		/// <summary> Update pin details from the pin details controls </summary>
		private void UpdatePinDetails(int pinIndex)
		{
			// Skips when nothing is selected, during programmatic updates, and for a powered-on
			// pin, whose details table is hidden.
			if (pinIndex == -1 || ControlUpdater.Updating)
			{
				return;
			}

			if (IsPowerPin(pinIndex, out var isOn) && isOn)
			{
				return;
			}

			UpdatePinDetails(pinIndex, SelectedPinUsage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		private void UpdatePinDetails(int pinIndex, PinUsage usage)
		{
			if (pinIndex == -1 || ControlUpdater.Updating)
			{
				return;
			}

			UpdatePinDetails(pinIndex, usage, SelectedDriveStrength, SelectedSlewRate, SelectedPinInputVoltage, SelectedTdiTmsDriver, SelectedTdiTckDriver);
		}

		/// <summary>
		/// Update pin details from stated values
		/// </summary>
		/// <param name="pinIndex">0 to 19</param>
		/// <param name="usage">Serial, other or input or XJEASE (ignored)</param>
		/// <param name="voltage">Input voltage - not used for output but can initialise</param>
		private void UpdatePinDetails(int pinIndex, PinUsage usage, DriveStrength strength, SlewRate slew, PinInputVoltage voltage, TdiTmsDriver tms, TdiTckDriver tck)
		{
			if (pinIndex == -1 || ControlUpdater.Updating)
			{
				return;
			}

			// A pin leaving XJEase for an input type starts on UseBankVoltage, not the 1.2V that
			// XJEase forced on it.
			if (CurrentMapping.Pins[pinIndex].Usage == PinUsage.XJEase && PinMapping.IsInputPin(usage))
			{
				// we need this or else we will step on the USE_BANK_VOLTAGE value from when it's first enabled
				voltage = PinInputVoltage.UseBankVoltage;
			}

			// Usage, strength and drivers go through the base class. Slew and input voltage are
			// written only when it reports success, and then normalised.
			if (UpdatePinDetailsCommon(pinIndex, usage, strength, tms, tck))
			{
				CurrentMapping.Pins[pinIndex].Slew = slew;
				CurrentMapping.Pins[pinIndex].InputVoltage = voltage;

				EnsurePinInCorrectState(pinIndex);

				OnModified();
				// Both the details table and the context menu act on the selected pin, so the
				// status describes the edited pin.
				UpdateStatus(m_selectedPinIndex);
				// Reference pin types need the bank group boxes, so advanced mode is switched on;
				// enabling never prompts.
				if (usage == PinUsage.Vref2 || usage == PinUsage.Vref1 || usage == PinUsage.Vref)
				{
					// if this pin is set to something that requires advanced settings, then turn those on to make it visible
					using (new ControlUpdater())
					{
						TryEnableAdvancedSettings(true);
					}
				}
			}
			// Refresh runs whether or not the base update succeeded.
			Refresh();
		}

		/// <summary>
		/// This method changes other settings behind the scenes to ensure that the settings are consistent, e.g. if XJEASE or PIOA is set
		/// then this method makes sure that the input voltage is valid.
		/// Setting PIOB 'Input voltage' also effects PIOA, when called PIOB will ensure PIOA is in the correct state
		/// </summary>
		private void EnsurePinInCorrectState(int pinIndex)
		{
			// Input pins that were Indef get UseBankVoltage, and non-input pins are set to Indef.
			if (IsInputPin(pinIndex))
			{
				// if we change from a non-input pintype then set back to an input pintype then we don't want to stay at 'Iindef'
				if (CurrentMapping.Pins[pinIndex].InputVoltage == PinInputVoltage.Indef)
				{
					CurrentMapping.Pins[pinIndex].InputVoltage = PinInputVoltage.UseBankVoltage;
				}
			}
			else
			{
				// want to make sure that the PinInputVoltage was in the correct stste
				CurrentMapping.Pins[pinIndex].InputVoltage = PinInputVoltage.Indef;
			}

			if (IsOutputPin(pinIndex))
			{
				// SetDriveStrength still needs to be done but this is recorded separately so this is fine
				if ((int)CurrentMapping.Pins[pinIndex].Strength == -1)
					CurrentMapping.Pins[pinIndex].Strength = DriveStrength.T100; // Default when none previously selected
				if (CurrentMapping.Pins[pinIndex].Slew == SlewRate.None)
					CurrentMapping.Pins[pinIndex].Slew = SlewRate.Medium; // when we're not initialising then default to Medium
			}
			else
			{
				if (CurrentMapping.Pins[pinIndex].Slew != SlewRate.None)
					CurrentMapping.Pins[pinIndex].Slew = SlewRate.None; // as soon as we're an input pin then slew rate doesn't apply
				CurrentMapping.Pins[pinIndex].Strength = unchecked((DriveStrength)(-1));    // as soon as we're an input pin then drive strength doesn't apply
			}

			// if this pin is PIOB then we need to update PIOA to match the same settings
			if (CurrentMapping.Pins[pinIndex].Usage == PinUsage.PIOB)
			{
				// Looks up the paired PIO pin by 1-based pin number and copies strength, slew and
				// input voltage to it, skipping a null result.
				var pioaPin = CurrentMapping.FindPioPin((uint)(pinIndex + 1));

				// somehow the A maybe didn't initialise in this case just silently ignore it without updating it
				if (pioaPin != null)
				{
					pioaPin.Pin.Strength = CurrentMapping.Pins[pinIndex].Strength;
					pioaPin.Pin.Slew = CurrentMapping.Pins[pinIndex].Slew;
					pioaPin.Pin.InputVoltage = CurrentMapping.Pins[pinIndex].InputVoltage;
				}
			}

			// specific special cases for this new pinmap where types need correct and valid settings
			if (CurrentMapping.Pins[pinIndex].Usage == PinUsage.XJEase)
			{
				// Returns before the slew switch below, which lists no XJEase case anyway.
				CurrentMapping.Pins[pinIndex].InputVoltage = PinInputVoltage.V1_2;   // XJEase requires 1.2V exactly, we don't give the user the option of changing it
				return;
			}

			switch (CurrentMapping.Pins[pinIndex].Usage)
			{
				case PinUsage.SCK: // SCK is fed back into the Optic module as a test signal and is the most tied down signal excepting the LEDs
				case PinUsage.Optic:
				case PinUsage.PulseSense:
				// Pins of these types always end with Slow slew, whatever value was requested.
				CurrentMapping.Pins[pinIndex].Slew = SlewRate.Slow;
				break;
			}
		}

		private void UpdatePower(int pinIndex, bool? value = null)
		{
			// Skipped during programmatic updates. For pins other than 0 and 10 only the refresh
			// at the end runs.
			if (ControlUpdater.Updating)
			{
				return;
			}

			if (pinIndex == 0)
			{
				// The lambda names the mapping property that UpdatePowerCore both reads and sets.
				if (UpdatePowerCore(pinIndex: 0, value, powerStateFlagExpression: m => m.PowerPin1FromUSB))
				{
					SetStatusText("Switch power from USB cancelled");
				}
			}
			else if (pinIndex == 10)
			{
				if (UpdatePowerCore(pinIndex: 10, value, powerStateFlagExpression: m => m.PowerPin11FromUSB ))
				{
					SetStatusText("Switch power from USB cancelled");
				}
			}
			Refresh();
		}

		/// <returns>true if cancelled, false otherwise</returns>
		private bool UpdatePowerCore(uint pinIndex, bool? value, Expression<Func<PinMapping, bool>> powerStateFlagExpression)
		{
			// The compiled delegate reads the flag. A null value means toggle: with the flag off
			// and no value, power is turned on.
			var powerFlagCompiled = powerStateFlagExpression.Compile();
			var powerUsb = value.HasValue ? value.Value : !powerFlagCompiled(CurrentMapping);

			string GetPowerStateString(bool on) => $"Power Bank {(pinIndex == 0 ? "1" : "2")} from USB turned {(on ? "on" : "off")}";

			void SetPowerState()
			{
				// The expression body must be a direct property access such as m =>
				// m.PowerPin1FromUSB; any other shape fails these casts.
				var member = (PropertyInfo)((MemberExpression)powerStateFlagExpression.Body).Member;
				member.SetValue(CurrentMapping, powerUsb);
			}

			#region Checks if we can modify the pin state

			// Checks run only when switching on, in this order, and the first that declines
			// cancels with the flag unchanged. Switching off needs no checks.
			if (powerUsb && !OnSwitchingPowerOn())
			{
				return true;
			}


			// Reset sequences take 1-based pin numbers, hence pinIndex + 1.
			if (powerUsb && !RemovePinFromResetSequences(pinIndex + 1, CurrentMapping.Pins[(int)pinIndex].Usage))
			{
				return true;
			}

			if (powerUsb && !RemovePinFromSwd((int)pinIndex))
			{
				return true;
			}

			#endregion

			SetPowerState();
			OnModified();

			// The flag is read back after setting, so the status reflects the stored state.
			if (powerFlagCompiled(CurrentMapping))
			{
				SetStatusText(GetPowerStateString(true));
			}
			else
			{
				SetStatusText(GetPowerStateString(false));
			}
			return false;
		}

		/// <summary>
		/// Update the status below the control
		/// </summary>
		private void UpdateStatus(int pinIndex)
		{
			// With no selected pin there is nothing to report.
			if (pinIndex == -1)
			{
				return;
			}

			var pin = CurrentMapping.Pins[pinIndex];
			var usage = pin.Usage;
			var pinNum = (pinIndex + 1).ToString();

			if (IsInputPin(pinIndex))
			{
				var voltageString = new StringBuilder();

				// Voltage details are added only in advanced mode. The default case throws for
				// values without a label, such as Indef.
				if (AdvancedSettingsEnabled)
				{
					voltageString.Append("(voltage: ");
					switch (pin.InputVoltage)
					{
						case PinInputVoltage.V1_2:
						voltageString.Append("1.2V");
						break;
						case PinInputVoltage.V1_5:
						voltageString.Append("1.5V");
						break;
						case PinInputVoltage.V1_8:
						voltageString.Append("1.8V");
						break;
						case PinInputVoltage.V3_3:
						voltageString.Append("3.3V");
						break;
						case PinInputVoltage.UseBankVoltage:
						voltageString.Append("Use Input Bank Voltage");
						break;
						default:
						throw new ArgumentOutOfRangeException($"Input voltage unexpected value");
					}
					voltageString.Append(")");
				}

				SetStatusText("Pin " + pinNum + " changed to " + OutputFormatAttribute.ToString(usage) + ". " 
					+ voltageString.ToString());
				return;
			}

			// Every non-input pin reports termination and slew when advanced mode is on.
			var driveStrengthString = new StringBuilder();
			if (AdvancedSettingsEnabled)
			{
				driveStrengthString.Append("(drive strength: ");
				driveStrengthString.Append("Term ");
				driveStrengthString.Append(EnumStringAttribute.ToString(pin.Strength));
				driveStrengthString.Append(", slew rate: ");
				driveStrengthString.Append(pin.Slew.ToString());
				driveStrengthString.Append(")");
			}
			SetStatusText(string.Format("Pin {0} changed to {1}. {2}", pinNum, OutputFormatAttribute.ToString(usage), driveStrengthString));
		}

		private PinMapping PinMapWithAdvancedSettingsCleared(out List<string> conversionErrors)
		{
			// Callers treat a non-empty conversionErrors list as meaning that non-default advanced
			// settings exist.
			return CurrentMapping.ClearAdvancedSettings(out conversionErrors);
		}

		/// <summary>
		/// Determine if we can hide the advanced settings if they're currently visible
		/// </summary>
		private bool CanDisableAdvancedSettings()
		{
			var mapping = PinMapWithAdvancedSettingsCleared(out var conversionErrors);
			// When nothing would be lost, the cleared mapping is applied without asking. Otherwise
			// the user must confirm, and only then is the change marked as a modification.
			if (conversionErrors.Count == 0)
			{
				SetPinMapping(mapping);
				return true;
			}
			var result = DialogBoxHelper.Show(() => MessageBox.Show("There are 'advanced settings' in a non default state.\nClick 'Yes' to continue, which will reset bank voltages, drive strengths, slew rates and pin input voltages to their default settings.\nClick 'No' to cancel.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1));
			if (result == DialogResult.Yes)
			{
				SetPinMapping(mapping);
				OnModified();
				return true;
			}
			return false;
		}
		#endregion

	}
}
