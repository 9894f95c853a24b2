/*
 * Shows a pin map whose pin at index 0 is a USB power switch, and lets the user give every other
 * pin a usage and drive strength through a details panel, a right-click menu and double-clicks.
 * Most edits go through SetPinUsage or SetPower, which do nothing while ControlUpdater.Updating is
 * set; otherwise they write into CurrentMapping, call OnModified, post a status message and
 * redraw. UpdatePinPropertiesCore rebuilds the details table for the selected pin.
 * PopulateContextMenu rebuilds the menu for the pin under the mouse and stores that pin's index in
 * the menu's Tag for the click handlers. Pins fixed for auto-detect are kept in
 * m_fixedPinsForAutoDetect as 1-based numbers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    public class PinMappingCtrlXJLink1 : PinMappingCtrlBase
    {
        #region Constructors

        /// <summary>
        /// Order matters here: InitializeComponent creates the menu items before anything uses
        /// them, and the details table must exist before its check box and combo are fetched. The
        /// events are hooked only after that, so the setup itself raises no change handlers. The
        /// details panel is placed 8 pixels right of the drawing and given the same top and height
        /// as PinMapConnector.
        /// </summary>
        public PinMappingCtrlXJLink1()
            : base(false)
        {
            InitializeComponent();
            ApplyControlSizes();
            CheckBoxFixOnAutoDetect = m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect);
            ComboPinType = m_detailsTable.ComboBox(PinDetailsItem.PinType);
            m_panelDetails.Left = m_drawing.Right + 8;
            m_panelDetails.Top = PinMapConnector.Top;
            m_panelDetails.Height = PinMapConnector.Height;
            RegisterEvents();
            m_detailsTable.SetDefaultVisibleItems(PinDetailsItem.PinType);
            Refresh();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only the setter is overridden: while pins are being toggled, the pin-type combo is
        /// greyed out so the usage cannot be changed at the same time.
        /// </summary>
        protected override bool CurrentlyTogglingPins
        {
            set
            {
                base.CurrentlyTogglingPins = value;
                m_detailsTable.ComboBox(PinDetailsItem.PinType).Enabled = !value;
            }
        }

        protected override PinUsage SelectedPinUsage
        {
            // Reads the usage from the combo's selected entry, so the combo must hold only
            // PinUsageComboBoxEntry items. With nothing selected (index -1) it throws.
            get
            {
                if (m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex != -1)
                {
                    PinUsageComboBoxEntry entry = m_detailsTable.ComboBox(PinDetailsItem.PinType).Items[m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex] as PinUsageComboBoxEntry;
                    return entry.Usage;
                }

                throw new Exception("No selection in combo box");
            }
            // Linear search for the entry carrying the given usage. If no entry matches, for
            // example Tdi when that entry was left out, the selection stays as it was.
            set
            {
                int index = 0;
                foreach (object item in m_detailsTable.ComboBox(PinDetailsItem.PinType).Items)
                {
                    PinUsageComboBoxEntry entry = item as PinUsageComboBoxEntry;
                    if (entry.Usage == value)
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
                return m_detailsTable.SelectedHighDrive;
            }
            set
            {
                m_detailsTable.SelectedHighDrive = value;
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// A pin can be toggled only if it exists (index not -1), is neither the power pin nor a
        /// fixed pin, and its usage in PinMapping is neither Free nor Tdo. For example, index 0
        /// always returns false because it is the power pin.
        /// </summary>
        public override bool IsPinToggleAble(int index)
        {
            if (index == -1)
            {
                return false;
            }

            if (IsPowerPin(index) || IsFixedPin(index))
            {
                return false;
            }

            PinUsage pinUsage = PinMapping.Pins[index].Usage;
            if (pinUsage == PinUsage.Free || pinUsage == PinUsage.Tdo)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in order of priority. A fixed pin gets the fixed colour even if it is the
        /// power pin. The power pin is coloured by its on/off state. All other pins get the
        /// high-drive colour only when their usage can carry a strength and that strength is High.
        /// </summary>
        public override Color GetPinTextColour(int pinIndex)
        {
            // Local function determining if a drive strength other than the default has been configured.
            bool IsHighDrive()
            {
                return CurrentMapping.Pins[pinIndex].Usage != PinUsage.Free &&
                       CurrentMapping.Pins[pinIndex].Usage != PinUsage.Tdo &&
                       CurrentMapping.Pins[pinIndex].Strength == DriveStrength.High;
            }

            Color colour;

            if (IsFixedPin(pinIndex))
            {
                colour = PinTextColourFixed;
            }
            else if (IsPowerPin(pinIndex, out bool isOn))
            {
                colour = isOn ? PinColourPowerOn : PinColourPowerOff;
            }
            else
            {
                // Special case for high drive
                colour = IsHighDrive() ? PinTextColourHighDrive : PinTextColourNormal;
            }

            return colour;
        }

        /// <summary>
        /// Only the power pin gets a border colour, chosen by its on/off state. Every other pin
        /// returns Color.Empty.
        /// </summary>
        public override Color GetPinBorderColour(int pinIndex)
        {
            if (IsPowerPin(pinIndex, out bool isOn))
            {
                return isOn ? PinColourPowerOn : PinColourPowerOff;
            }
            else
            {
                return Color.Empty;
            }
        }

        /// <summary>
        /// The power pin shows its on or off text. Every other pin uses the base text, including
        /// the secondary-usage option.
        /// </summary>
        public override string GetPinText(int pinIndex, bool includeSecondaryUsage = false)
        {
            if (IsPowerPin(pinIndex, out bool isOn))
            {
                return isOn ? PinTextPowerOn : PinTextPowerOff;
            }
            else
            {
                return base.GetPinText(pinIndex, includeSecondaryUsage);
            }
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// UnregisterEvents runs before base.Dispose, while the details table controls can still be
        /// reached. The finally block makes sure base disposal still runs if the earlier steps
        /// throw.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }

                    UnregisterEvents();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// The fixed-for-auto-detect set holds 1-based pin numbers, so pin index 3 is looked up as
        /// 4.
        /// </summary>
        protected override void UpdatePinPropertiesCore(int selectedPinIndex)
        {
            // Fix whatever or not
            m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect).Checked = m_fixedPinsForAutoDetect.Contains(selectedPinIndex + 1);

            // When no pin is selected or the pin is fixed, the table is hidden and its inputs are
            // cleared, so no values from the previous pin remain.
            if (selectedPinIndex == -1 || IsFixedPin(selectedPinIndex))
            {
                m_detailsTable.Visible = false;
                m_panelDetails.HeaderText = "Pin Details";
                m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Clear();
                m_detailsTable.CheckBox(PinDetailsItem.HighDrive).Checked = false;
                m_detailsTable.TextBox(PinDetailsItem.PioName).Text = string.Empty;
            }
            else
            {
                m_detailsTable.Visible = true;
                m_panelDetails.HeaderText = string.Format("Pin {0} Details", selectedPinIndex + 1);

                // The combo is refilled from scratch for each pin, because the choices depend on
                // the pin type and on which JTAG roles are already taken.
                m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Clear();

                // The power pin offers only two entries. They must be added in the order given by
                // POWER_ON_COMBO_INDEX (0) and POWER_OFF_COMBO_INDEX (1), which the selection code
                // below and the change handler rely on.
                if (IsPowerPin(selectedPinIndex))
                {
                    m_detailsTable.SetItemVisibility(PinDetailsItem.LockTypeDuringAutoDetect, false);
                    m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect).Checked = false;
                    m_detailsTable.SetItemVisibility(PinDetailsItem.HighDrive, false);
                    m_detailsTable.CheckBox(PinDetailsItem.HighDrive).Checked = false;
                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.High, "Power On"));
                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.Low, "Power Off"));

                    if (CurrentMapping.PowerPin1FromUSB)
                    {
                        m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex = POWER_ON_COMBO_INDEX;
                    }
                    else
                    {
                        m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex = POWER_OFF_COMBO_INDEX;
                    }
                }
                else
                {
                    // For other pins the combo stays greyed out while toggling is in progress, and
                    // the lock-type check box is shown again in case a power pin hid it earlier.
                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Enabled = !m_currentlyTogglingPins;
                    m_detailsTable.SetItemVisibility(PinDetailsItem.LockTypeDuringAutoDetect, true);

                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.High));
                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.Low));
                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.Free));

                    // TDI is offered only if no pin has it yet, or if this pin is the one that has
                    // it. This keeps at most one TDI in the mapping; TDO works the same way.
                    if (!CurrentMappingContains(PinUsage.Tdi) || CurrentMapping.Pins[selectedPinIndex].Usage == PinUsage.Tdi)
                    {
                        m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.Tdi));
                    }
                    if (!CurrentMappingContains(PinUsage.Tdo) || CurrentMapping.Pins[selectedPinIndex].Usage == PinUsage.Tdo)
                    {
                        m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.Tdo));
                    }

                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.Tck));
                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.Tms));
                    m_detailsTable.ComboBox(PinDetailsItem.PinType).Items.Add(new PinUsageComboBoxEntry(PinUsage.Pio));

                    // These setters change the controls, which raises their change handlers.
                    // SetPinUsage and SetPower return at once while ControlUpdater.Updating is
                    // set.
                    SelectedPinUsage = CurrentMapping.Pins[selectedPinIndex].Usage;
                    SelectedDriveStrength = CurrentMapping.Pins[selectedPinIndex].Strength;
                }
            }
        }

        /// <summary>
        /// Stores the pin index in the menu's Tag so the item click handlers act on the pin that
        /// was right-clicked, even if the selection changes later. The item list is cleared and
        /// rebuilt each time, so only the items that fit the pin are shown.
        /// </summary>
        protected override void PopulateContextMenu(int pinIndex, CancelEventArgs e)
        {
            m_contextMenuStrip.Tag = pinIndex;
            m_contextMenuStrip.Items.Clear();

            // Setting e.Cancel stops the menu from opening when there is no pin under the mouse,
            // the pin is fixed, or pins are being toggled.
            if (pinIndex == -1 || IsFixedPin(pinIndex) || m_currentlyTogglingPins)
            {
                e.Cancel = true;
            }
            else if (IsPowerPin(pinIndex))
            {
                m_contextMenuStrip.Items.Add(powerOnToolStripMenuItem);
                m_contextMenuStrip.Items.Add(powerOffToolStripMenuItem);
            }
            else
            {
                m_contextMenuStrip.Items.AddRange(new ToolStripItem[]
                {
                    m_menuSetHigh, m_menuSetLow, m_menuSetInput, m_menuSetTDI, m_menuSetTDO,
                    m_menuSetTCK, m_menuSetTMS, m_menuSetPIO, toolStripSeparator1, highDriveEnabledToolStripMenuItem
                });

                m_contextMenuStrip.Items.Add(toolStripSeparator2);
                m_contextMenuStrip.Items.Add(fixPToolStripMenuItem);
            }

            // Check marks and enabled states are set only when the menu will really open, because
            // SetRightClickMenuItemsState reads CurrentMapping.Pins[pinIndex] and needs a real
            // pin.
            if (!e.Cancel)
            {
                SetRightClickMenuItemsState(pinIndex);
            }
        }

        #endregion

        #region Events handling

        /// <summary>
        /// Every handler hooked here must be unhooked in UnregisterEvents; the two lists are kept
        /// in step.
        /// </summary>
        private void RegisterEvents()
        {
            m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndexChanged += m_comboBoxDetails_Type_SelectedIndexChanged;
            m_detailsTable.CheckBox(PinDetailsItem.HighDrive).CheckedChanged += m_checkBoxDetails_HighDrive_CheckedChanged;
            m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect).CheckedChanged += m_checkBoxDetails_AutoDetectFixPinType_CheckedChanged;
        }

        private void UnregisterEvents()
        {
            m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndexChanged -= m_comboBoxDetails_Type_SelectedIndexChanged;
            m_detailsTable.CheckBox(PinDetailsItem.HighDrive).CheckedChanged -= m_checkBoxDetails_HighDrive_CheckedChanged;
            m_detailsTable.CheckBox(PinDetailsItem.LockTypeDuringAutoDetect).CheckedChanged -= m_checkBoxDetails_AutoDetectFixPinType_CheckedChanged;
        }

        /// <summary>
        /// For the power pin, the combo index is turned into on or off; index 0 means on. For other
        /// pins, the chosen usage is applied with the strength currently shown in the table.
        /// </summary>
        private void m_comboBoxDetails_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedPinIndex != -1)
            {
                if (IsPowerPin(SelectedPinIndex))
                {
                    SetPower(m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex == POWER_ON_COMBO_INDEX);
                }
                else
                {
                    SetPinUsage(SelectedPinIndex, SelectedPinUsage);
                }
            }
        }

        /// <summary>
        /// Swaps the strength between Low and High. A pin whose strength is None (Free or Tdo) is
        /// left as it is, but OnModified and Refresh still run.
        /// </summary>
        private void m_checkBoxDetails_HighDrive_CheckedChanged(object sender, EventArgs e)
        {
            if (ControlUpdater.Updating)
            {
                return;
            }

            if (CurrentMapping.Pins[SelectedPinIndex].Strength != DriveStrength.None)
            {
                // Toggle between high and low
                if (CurrentMapping.Pins[SelectedPinIndex].Strength == DriveStrength.Low)
                {
                    CurrentMapping.Pins[SelectedPinIndex].Strength = DriveStrength.High;
                }
                else
                {
                    CurrentMapping.Pins[SelectedPinIndex].Strength = DriveStrength.Low;
                }

                // The matching PIO entry is looked up by its 1-based pin number and given the same
                // strength, so the two stay in step.
                PioPin pioPin = CurrentMapping.FindPioPin((uint)(m_selectedPinIndex + 1));
                if (pioPin != null)
                {
                    pioPin.Pin.Strength = CurrentMapping.Pins[SelectedPinIndex].Strength;
                }


                UpdateStatus(SelectedPinIndex);
            }

            OnModified();
            Refresh();
        }

        private void m_checkBoxDetails_AutoDetectFixPinType_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxAutoDetectChanged();
        }

        /// <summary>
        /// Selects the pin under the mouse and redraws before the menu is filled, so the
        /// highlighted pin and the details panel match the pin the menu acts on.
        /// </summary>
        private void m_contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            int pinIndex = GetPinIndexUnderMouse();
            SelectedPinIndex = pinIndex;
            Refresh();
            PopulateContextMenu(pinIndex, e);
        }

        private void m_pinDrawing_Click(object sender, EventArgs e)
        {
            SelectedPinIndex = GetPinIndexUnderMouse();
            Refresh();
        }

        /// <summary>
        /// On the power pin a double-click flips the USB power. On other pins it swaps Low and High
        /// strength and keeps the usage. Pins with strength None, and clicks on empty space, change
        /// nothing apart from the selection.
        /// </summary>
        private void m_pinDrawing_DoubleClick(object sender, EventArgs e)
        {
            int pinIndex = GetPinIndexUnderMouse();
            SelectedPinIndex = pinIndex;

            if (pinIndex != -1)
            {
                if (IsPowerPin(pinIndex))
                {
                    SetPower(!CurrentMapping.PowerPin1FromUSB);
                }
                else
                {
                    if (CurrentMapping.Pins[pinIndex].Strength != DriveStrength.None)
                    {
                        DriveStrength strength = (CurrentMapping.Pins[pinIndex].Strength == DriveStrength.Low ? DriveStrength.High : DriveStrength.Low);
                        SetPinUsage(pinIndex, CurrentMapping.Pins[pinIndex].Usage, strength);
                    }
                }
            }
        }

        private void setHighToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsageFromMenu(PinUsage.High);
        }

        private void setLowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsageFromMenu(PinUsage.Low);
        }

        private void setInputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsageFromMenu(PinUsage.Free);
        }

        private void setTDOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsageFromMenu(PinUsage.Tdo);
        }

        private void setTCKToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsageFromMenu(PinUsage.Tck);
        }

        private void setTMSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsageFromMenu(PinUsage.Tms);
        }

        private void setPIOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsageFromMenu(PinUsage.Pio);
        }

        /// <summary>
        /// The item's check mark shows whether the pin is currently High (set in
        /// SetRightClickMenuItemsState), so a checked item switches to Low and an unchecked one to
        /// High.
        /// </summary>
        private void highDriveEnabledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsage((int)m_contextMenuStrip.Tag, SelectedPinUsage, highDriveEnabledToolStripMenuItem.Checked ? DriveStrength.Low : DriveStrength.High);
        }

        /// <summary>
        /// TDI goes through the five-argument overload directly, passing the enum defaults for both
        /// driver values and keeping the strength shown in the details table.
        /// </summary>
        private void setTDIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPinUsage((int)m_contextMenuStrip.Tag, PinUsage.Tdi, SelectedDriveStrength, default(TdiTmsDriver), default(TdiTckDriver));
        }

        /// <summary>
        /// The check mark shows whether the pin is already fixed, so clicking removes it if checked
        /// and adds it if not. The pin is stored 1-based, so index 2 is stored as 3.
        /// </summary>
        private void fixPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int pinIndex = (int)m_contextMenuStrip.Tag;
            if (!fixPToolStripMenuItem.Checked)
            {
                m_fixedPinsForAutoDetect.Add(pinIndex + 1);
            }
            else
            {
                m_fixedPinsForAutoDetect.Remove(pinIndex + 1);
            }

            Refresh();
        }

        private void powerOnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPower(true);
        }

        private void powerOffToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPower(false);
        }

        /// <summary>
        /// TDI and TDO can be chosen only while no pin holds that role. Even the pin that already
        /// has the role sees the item greyed out.
        /// </summary>
        private void SetRightClickMenuItemsState(int pinIndex)
        {
            if (IsPowerPin(pinIndex))
            {
                powerOnToolStripMenuItem.Checked = CurrentMapping.PowerPin1FromUSB;
                powerOffToolStripMenuItem.Checked = !CurrentMapping.PowerPin1FromUSB;
            }

            m_menuSetTDI.Enabled = !CurrentMappingContains(PinUsage.Tdi);
            m_menuSetTDO.Enabled = !CurrentMappingContains(PinUsage.Tdo);

            // Pins with no strength (Free or Tdo) cannot change drive strength, so the item is
            // disabled and unchecked.
            if (CurrentMapping.Pins[pinIndex].Strength == DriveStrength.None)
            {
                highDriveEnabledToolStripMenuItem.Enabled = false;
                highDriveEnabledToolStripMenuItem.Checked = false;
            }
            else
            {
                highDriveEnabledToolStripMenuItem.Enabled = true;
                highDriveEnabledToolStripMenuItem.Checked = CurrentMapping.Pins[pinIndex].Strength == DriveStrength.High;
            }

            fixPToolStripMenuItem.Checked = m_fixedPinsForAutoDetect.Contains(pinIndex + 1);
        }
            #endregion

            #region Private methods

        /// <summary>
        /// Determines whether a pin is a power pin and whether the power is off or on.
        /// </summary>
        /// <param name="pinIndex">Pin number - zero based</param>
        /// <param name="isOn">On exit is set to true if the power is switched on, false if power is switched off.</param>
        /// <returns>true if the pin is a power pin</returns>
        private bool IsPowerPin(int pinIndex, out bool isOn)
        {
            // Only pin index 0 counts as a power pin. Its on state comes from
            // CurrentMapping.PowerPin1FromUSB; for any other index isOn is false.
            isOn = pinIndex == 0 ? CurrentMapping.PowerPin1FromUSB : false;

            return pinIndex == 0;
        }

        /// <summary>
        /// Determines whether a pin is a power pin.
        /// </summary>
        /// <param name="pinIndex">Pin number - zero based</param>
        /// <returns>true if the pin is a power pin</returns>
        private bool IsPowerPin(int pinIndex)
        {
            return IsPowerPin(pinIndex, out bool _);
        }

        /// <summary>
        /// The strength is made to fit the usage. Free and Tdo pins are set to None, and any other
        /// usage that had None gets Low. For example, changing a Free pin to High leaves it with
        /// Low strength. All this runs only when UpdatePinDetailsCommon reports a change. Refresh
        /// runs in both cases.
        /// </summary>
        private void SetPinUsage(int pinIndex, PinUsage usage, DriveStrength strength, TdiTmsDriver tms = TdiTmsDriver.Unused, TdiTckDriver tck = TdiTckDriver.Unused)
        {
            // Ignore all events from UI controls if the contents are being transferred from the model
            if (ControlUpdater.Updating)
            {
                return;
            }

            if (UpdatePinDetailsCommon(pinIndex, usage, strength, tms, tck))
            {
                // Call common method to update the pin details if they have changed
                if (usage == PinUsage.Free)
                {
                    CurrentMapping.Pins[pinIndex].Strength = DriveStrength.None;
                }
                else if (usage == PinUsage.Tdo)
                {
                    CurrentMapping.Pins[pinIndex].Strength = DriveStrength.None;
                }
                else if (CurrentMapping.Pins[pinIndex].Strength == DriveStrength.None)
                {
                    CurrentMapping.Pins[pinIndex].Strength = DriveStrength.Low;
                }

                // A PIO pin also has its entry in the PIO list, found by 1-based pin number,
                // updated with the new strength.
                if (CurrentMapping.Pins[pinIndex].Usage == PinUsage.Pio)
                {
                    PioPin pioPin = CurrentMapping.FindPioPin((uint)(pinIndex + 1));
                    if (pioPin != null)
                    {
                        pioPin.Pin.Strength = CurrentMapping.Pins[pinIndex].Strength;
                    }
                }

                OnModified();
                UpdateStatus(pinIndex);
            }

            Refresh();
        }

        /// <summary>
        /// Uses the strength currently shown in the details table, not the strength stored in the
        /// mapping.
        /// </summary>
        private void SetPinUsage(int pinIndex, PinUsage usage)
        {
            SetPinUsage(pinIndex, usage, SelectedDriveStrength);
        }

        /// <summary>
        /// The target pin is the one saved in the menu's Tag when the menu opened.
        /// </summary>
        private void SetPinUsageFromMenu(PinUsage usage)
        {
            int pinIndex = (int)m_contextMenuStrip.Tag;
            SetPinUsage(pinIndex, usage);
        }

        /// <summary>
        /// The message for a normal pin is built from its 1-based number, its usage and its
        /// strength. For example, index 3 set to PIO with Low gives "Pin 4 changed to …. (Drive
        /// strength low)". For strength None the strength part is empty.
        /// </summary>
        private void UpdateStatus(int pinIndex)
        {
            if (IsPowerPin(pinIndex))
            {
                if (CurrentMapping.PowerPin1FromUSB)
                {
                    SetStatusText("Power from USB turned on");
                }
                else
                {
                    SetStatusText("Power from USB turned off");
                }
            }
            else
            {
                PinUsage newPinUsage = CurrentMapping.Pins[pinIndex].Usage;
                string pinNumber = (pinIndex + 1).ToString();
                string strength = string.Empty;

                if (CurrentMapping.Pins[pinIndex].Strength == DriveStrength.High)
                {
                    strength = "(Drive strength high)";
                }
                else if (CurrentMapping.Pins[pinIndex].Strength == DriveStrength.Low)
                {
                    strength = "(Drive strength low)";
                }

                SetStatusText("Pin " + pinNumber + " changed to " + OutputFormatAttribute.ToString(newPinUsage) + ". " + strength);
            }
        }

        /// <summary>
        /// Turning power on must first be allowed by OnSwitchingPowerOn. If it is refused, the
        /// combo is set back to the Power Off entry and the mapping is not changed. Turning power
        /// off is never checked.
        /// </summary>
        private void SetPower(bool on)
        {
            // Ignore all events from UI controls if the contents are being transferred from the model
            if (ControlUpdater.Updating)
            {
                return;
            }

            if (on && !OnSwitchingPowerOn())
            {
                // Power cannot be turned on. Reset the UI.
                m_detailsTable.ComboBox(PinDetailsItem.PinType).SelectedIndex = POWER_OFF_COMBO_INDEX;
                return;
            }

            CurrentMapping.PowerPin1FromUSB = on;
            OnModified();
            Refresh();
            // The status is reported for index 0 because that is the power pin.
            UpdateStatus(0);
        }

        #endregion

        #region Constants

        /// <summary>
        /// Positions of the Power On and Power Off entries in the power pin's combo. They must
        /// match the order in which UpdatePinPropertiesCore adds those entries.
        /// </summary>
        private const int POWER_ON_COMBO_INDEX = 0;
        private const int POWER_OFF_COMBO_INDEX = 1;

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These menu items are created once. PopulateContextMenu takes them in and out of the
        /// menu's item list for each pin.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem m_menuSetHigh;
        private System.Windows.Forms.ToolStripMenuItem m_menuSetLow;
        private System.Windows.Forms.ToolStripMenuItem m_menuSetInput;
        private System.Windows.Forms.ToolStripMenuItem m_menuSetTDI;
        private System.Windows.Forms.ToolStripMenuItem m_menuSetTDO;
        private System.Windows.Forms.ToolStripMenuItem m_menuSetTCK;
        private System.Windows.Forms.ToolStripMenuItem m_menuSetTMS;
        private System.Windows.Forms.ToolStripMenuItem m_menuSetPIO;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem highDriveEnabledToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem fixPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem powerOnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem powerOffToolStripMenuItem;

        /// <summary>
        /// Designer setup: the context menu is attached to the drawing, and the Opening handler
        /// fills it for each pin. The full item list added here is replaced each time
        /// PopulateContextMenu runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_menuSetHigh = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSetLow = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSetInput = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSetTDI = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSetTDO = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSetTCK = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSetTMS = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuSetPIO = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.highDriveEnabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fixPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.powerOnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.powerOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_drawing)).BeginInit();
            this.m_panelDetails.SuspendLayout();
            this.m_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelDetails
            // 
            this.m_panelDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_panelDetails.Location = new System.Drawing.Point(284, 4);
            this.m_panelDetails.ContentPanel.Size = new System.Drawing.Size(266, 250);
            // 
            // m_drawing
            // 
            this.m_drawing.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_drawing.ContextMenuStrip = this.m_contextMenuStrip;
            this.m_drawing.Location = new System.Drawing.Point(4, 4);
            this.m_drawing.Size = new System.Drawing.Size(274, 276);
            this.m_drawing.TabIndex = 5;
            this.m_drawing.TabStop = false;
            this.m_drawing.Click += new System.EventHandler(this.m_pinDrawing_Click);
            this.m_drawing.DoubleClick += new System.EventHandler(this.m_pinDrawing_DoubleClick);
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuSetHigh,
            this.m_menuSetLow,
            this.m_menuSetInput,
            this.m_menuSetTDI,
            this.m_menuSetTDO,
            this.m_menuSetTCK,
            this.m_menuSetTMS,
            this.m_menuSetPIO,
            this.toolStripSeparator2,
            this.highDriveEnabledToolStripMenuItem,
            this.toolStripSeparator1,
            this.fixPToolStripMenuItem,
            this.powerOnToolStripMenuItem,
            this.powerOffToolStripMenuItem});
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size(214, 280);
            this.m_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_contextMenuStrip_Opening);
            // 
            // m_menuSetHigh
            // 
            this.m_menuSetHigh.Name = "m_menuSetHigh";
            this.m_menuSetHigh.Size = new System.Drawing.Size(213, 22);
            this.m_menuSetHigh.Text = "Set High";
            this.m_menuSetHigh.Click += new System.EventHandler(this.setHighToolStripMenuItem_Click);
            // 
            // m_menuSetLow
            // 
            this.m_menuSetLow.Name = "m_menuSetLow";
            this.m_menuSetLow.Size = new System.Drawing.Size(213, 22);
            this.m_menuSetLow.Text = "Set Low";
            this.m_menuSetLow.Click += new System.EventHandler(this.setLowToolStripMenuItem_Click);
            // 
            // m_menuSetInput
            // 
            this.m_menuSetInput.Name = "m_menuSetInput";
            this.m_menuSetInput.Size = new System.Drawing.Size(213, 22);
            this.m_menuSetInput.Text = "Set Input";
            this.m_menuSetInput.Click += new System.EventHandler(this.setInputToolStripMenuItem_Click);
            // 
            // m_menuSetTDI
            // 
            this.m_menuSetTDI.Name = "m_menuSetTDI";
            this.m_menuSetTDI.Size = new System.Drawing.Size(213, 22);
            this.m_menuSetTDI.Text = "Set TDI";
            this.m_menuSetTDI.Click += new System.EventHandler(this.setTDIToolStripMenuItem_Click);
            // 
            // m_menuSetTDO
            // 
            this.m_menuSetTDO.Name = "m_menuSetTDO";
            this.m_menuSetTDO.Size = new System.Drawing.Size(213, 22);
            this.m_menuSetTDO.Text = "Set TDO";
            this.m_menuSetTDO.Click += new System.EventHandler(this.setTDOToolStripMenuItem_Click);
            // 
            // m_menuSetTCK
            // 
            this.m_menuSetTCK.Name = "m_menuSetTCK";
            this.m_menuSetTCK.Size = new System.Drawing.Size(213, 22);
            this.m_menuSetTCK.Text = "Set TCK";
            this.m_menuSetTCK.Click += new System.EventHandler(this.setTCKToolStripMenuItem_Click);
            // 
            // m_menuSetTMS
            // 
            this.m_menuSetTMS.Name = "m_menuSetTMS";
            this.m_menuSetTMS.Size = new System.Drawing.Size(213, 22);
            this.m_menuSetTMS.Text = "Set TMS";
            this.m_menuSetTMS.Click += new System.EventHandler(this.setTMSToolStripMenuItem_Click);
            // 
            // m_menuSetPIO
            // 
            this.m_menuSetPIO.Name = "m_menuSetPIO";
            this.m_menuSetPIO.Size = new System.Drawing.Size(213, 22);
            this.m_menuSetPIO.Text = "Set PIO";
            this.m_menuSetPIO.Click += new System.EventHandler(this.setPIOToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(210, 6);
            // 
            // highDriveEnabledToolStripMenuItem
            // 
            this.highDriveEnabledToolStripMenuItem.Name = "highDriveEnabledToolStripMenuItem";
            this.highDriveEnabledToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.highDriveEnabledToolStripMenuItem.Text = "High Drive Enabled";
            this.highDriveEnabledToolStripMenuItem.Click += new System.EventHandler(this.highDriveEnabledToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(210, 6);
            // 
            // fixPToolStripMenuItem
            // 
            this.fixPToolStripMenuItem.Name = "fixPToolStripMenuItem";
            this.fixPToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.fixPToolStripMenuItem.Text = "Fix pin type in auto-detect";
            this.fixPToolStripMenuItem.Click += new System.EventHandler(this.fixPToolStripMenuItem_Click);
            // 
            // powerOnToolStripMenuItem
            // 
            this.powerOnToolStripMenuItem.Name = "powerOnToolStripMenuItem";
            this.powerOnToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.powerOnToolStripMenuItem.Text = "Power On";
            this.powerOnToolStripMenuItem.Click += new System.EventHandler(this.powerOnToolStripMenuItem_Click);
            // 
            // powerOffToolStripMenuItem
            // 
            this.powerOffToolStripMenuItem.Name = "powerOffToolStripMenuItem";
            this.powerOffToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.powerOffToolStripMenuItem.Text = "Power Off";
            this.powerOffToolStripMenuItem.Click += new System.EventHandler(this.powerOffToolStripMenuItem_Click);
            // 
            // PinMappingCtrlXJLink1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "PinMappingCtrlXJLink1";
            this.Size = new System.Drawing.Size(726, 305);
            this.Controls.SetChildIndex(this.m_drawing, 0);
            this.Controls.SetChildIndex(this.m_panelDetails, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_drawing)).EndInit();
            this.m_panelDetails.ResumeLayout(false);
            this.m_contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
