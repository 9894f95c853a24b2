/*
 * A user control that shows the editable settings of one pin as label and control rows in a
 * two-column TableLayoutPanel. The constructor builds every row and keeps each row in a dictionary
 * keyed by its PinDetailsItem flag. Typed accessors and the Selected… properties read and write
 * those controls. Which rows show is held as a flag set: SetItemVisibility and the HighDrive
 * setter only change the flags, and RefreshVisibility applies them to the controls, hiding
 * advanced rows unless IsAdvanced is set. SetMappingControl must be called before the validated
 * rows (PIO name and initial frequency) commit edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Displays the editable details of the selected pin.
    /// </summary>
    public partial class PinDetailsTable : UserControl
    {
        /// <summary>
        /// Owns one row's label, editable control and optional validator. The validator is disposed
        /// first so its handlers are detached before the control goes away.
        /// </summary>
        private class PinDetailsRow : IDisposable
        {
            bool m_disposedValue;
            public Control EditableControl { get; }

            public Label Label { get; }

            public PinDetailValidator Validator { get; }
            /// <summary>
            /// Only the editable control is required. The label and the validator may be null; most
            /// rows have no validator.
            /// </summary>
            public PinDetailsRow(Control editableControl, Label label, PinDetailValidator validator)
            {
                EditableControl = Guard.AgainstNull(editableControl, nameof(editableControl));
                Label = label;
                Validator = validator;
            }

            public void Dispose()
            {
                Dispose(true);
            }

            protected virtual void Dispose(bool disposing)
            {
                if (!m_disposedValue)
                {
                    if (disposing)
                    {
                        Validator?.Dispose();
                        Label?.Dispose();
                        EditableControl.Dispose();
                    }

                    m_disposedValue = true;
                }
            }
        }

        /// <summary>
        /// Array order is the order of the combo entries. The setters fall back to index 0, here
        /// Slow, when no entry matches.
        /// </summary>
        static readonly MELMELIA.PinMap.SlewRate[] m_slewRates = new[] {
            SlewRate.Slow, 
            SlewRate.Medium, 
            SlewRate.Fast 
        };

        static readonly MELMELIA.PinMap.TdiTmsDriver[] m_tdiTmsDrivers = new[] {
            TdiTmsDriver.Strong0Weak1, 
            TdiTmsDriver.PullDown, 
            TdiTmsDriver.PullUp,
            TdiTmsDriver.Disabled
        };

        static readonly MELMELIA.PinMap.TdiTckDriver[] m_tdiTckDrivers = new[] {
            TdiTckDriver.Strong0Weak1,
            TdiTckDriver.PullDown,
            TdiTckDriver.PullUp,
            TdiTckDriver.Disabled
        };

        /// <summary>
        /// Bank must stay first: the Bank setter rewrites Items[0], and the SelectedPinInputVoltage
        /// setter falls back to index 0.
        /// </summary>
        static readonly MELMELIA.PinMap.PinInputVoltage[] m_inputVoltages = new[] {
            PinInputVoltage.Bank,
            PinInputVoltage.One_Point_Eight,
            PinInputVoltage.One_Point_Seven,
            PinInputVoltage.One_Point_Five,
            PinInputVoltage.One_Point_Two
        };

        static readonly Padding MarginEditableControl = new Padding(4, 4, 20, 4);
        /// <summary>
        /// Check boxes get a larger top margin than the other controls (8 instead of 4).
        /// </summary>
        static readonly Padding MarginCheckBox = new Padding(4, 8, 20, 4);

        /// <summary>
        /// Holds one row per item. Looking up an item that was never added throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<PinDetailsItem, PinDetailsRow> m_controlsDictionary
                          = new Dictionary<PinDetailsItem, PinDetailsRow>();

        /// <summary>
        /// Snapshot restored by ResetAllItemsVisibilityToDefault. It is replaced by
        /// SetDefaultVisibleItems.
        /// </summary>
        private PinDetailsItem m_defaultVisibleItems;
        private PinDetailsItem m_visibleItems;

        /// <summary>
        /// These rows show only while IsAdvanced is true.
        /// </summary>
        private readonly PinDetailsItem m_advancedItems = PinDetailsItem.SlewRate
                                                        | PinDetailsItem.DriveStrength
                                                        | PinDetailsItem.InputVoltage;

        /// <summary>
        /// Kept to 1 or 2 by the Bank setter, and used in the text of the Bank input voltage entry.
        /// </summary>
        private int m_bank { get; set; } = 1;

        /// <summary>
        /// Every row gets this fixed height, measured once in the constructor.
        /// </summary>
        private float m_rowHeight;

        /// <summary>
        /// Takes effect at the next RefreshVisibility.
        /// </summary>
        public bool IsAdvanced { get; set; }

        /// <summary>
        /// When false, SelectedSlewRate and SelectedDriveStrength return Undefined.
        /// </summary>
        public bool IsOutput { get; set; }

        /// <summary>
        /// When false, SelectedPinInputVoltage returns Undefined.
        /// </summary>
        public bool IsInput { get; set; }

        public uint? PinMeasuredMillivolts
        {
            // For example, 3300 shows as "3300 mV", and null clears the box.
            set => TextBox(PinDetailsItem.MeasuredVoltage).Text = value.HasValue ? $"{value} mV" : "";
        }

        public string PioPinName
        {
            set => TextBox(PinDetailsItem.PioName).Text = value;
        }

        public uint InitialSigGenFrequencyHz
        {
            get
            {
                // Converts MHz to Hz. For example, 12.34 becomes 12,340,000.
                return (uint)(((Control(PinDetailsItem.SigGenInitialFreq) as RoundingNumericUpDown).Value 
                                * 1000000M));
            }
            set
            {
                // Converts Hz to MHz. For example, 12,340,000 becomes 12.34. The value is clamped
                // between the picker's Minimum and Maximum, each first cast through uint.
                decimal setValueMHz = value / 1000000M;
                var frequencyPicker = Control(PinDetailsItem.SigGenInitialFreq) as RoundingNumericUpDown;
                setValueMHz = Math.Max(setValueMHz, (decimal)(uint)frequencyPicker.Minimum);
                setValueMHz = Math.Min(setValueMHz, (decimal)(uint)frequencyPicker.Maximum);
                frequencyPicker.Value = setValueMHz;
            }
        }

        public int Bank
        {
            get { return m_bank; }

            set
            {
                // Any value other than 1 or 2 throws.
                if (value != 1 && value != 2)
                {
                    throw new ArgumentOutOfRangeException();
                }

                // Changing the bank replaces the first input voltage entry. For example, bank 2
                // shows "Bank 2 Setting".
                if (m_bank != value)
                {
                    m_bank = value;

                    // Update the bank voltage setting string appropriately.
                    ComboBox(PinDetailsItem.InputVoltage).Items[0] = CreateInputVoltageListItem(PinInputVoltage.Bank);
                }
            }
        }

        public PinInputVoltage SelectedPinInputVoltage
        {
            get
            {
                // Returns Undefined when IsInput is false or nothing is selected.
                if (!IsInput)
                {
                    return PinInputVoltage.Undefined;
                }

                var comboBoxEntry = ComboBox(PinDetailsItem.InputVoltage).SelectedItem
                                    as ComboBoxPinInputVoltageEntry;

                return comboBoxEntry?.InputVoltage ?? PinInputVoltage.Undefined;
            }

            set
            {
                // Linear search for the entry with the requested voltage. If none matches, the
                // Bank entry at index 0 is selected.
                int i = 0;
                foreach (ComboBoxPinInputVoltageEntry entry in ComboBox(PinDetailsItem.InputVoltage).Items)
                {
                    if (entry.InputVoltage == value)
                    {
                        ComboBox(PinDetailsItem.InputVoltage).SelectedIndex = i;
                        return;
                    }

                    ++i;
                }

                // If we've searched everything and got nowhere, select the first.
                ComboBox(PinDetailsItem.InputVoltage).SelectedIndex = 0;
            }
        }

        public SlewRate SelectedSlewRate
        {
            get
            {
                // Returns Undefined when IsOutput is false or no entry is selected.
                if (!IsOutput)
                {
                    return SlewRate.Undefined;
                }

                var comboBoxEntry = ComboBox(PinDetailsItem.SlewRate).SelectedItem as ComboBoxSlewRateEntry;

                return comboBoxEntry?.SlewRate ?? SlewRate.Undefined;
            }

            set
            {
                // Selects the entry with the requested rate, falling back to index 0 when none
                // matches.
                int i = 0;
                foreach (ComboBoxSlewRateEntry entry in ComboBox(PinDetailsItem.SlewRate).Items)
                {
                    if (entry.SlewRate == value)
                    {
                        ComboBox(PinDetailsItem.SlewRate).SelectedIndex = i;
                        return;
                    }

                    ++i;
                }

                // If we've searched everything and got nowhere, select the first.
                ComboBox(PinDetailsItem.SlewRate).SelectedIndex = 0;
            }
        }

        public DriveStrength SelectedDriveStrength
        {
            // Returns Undefined when IsOutput is false or SelectedIndex is -1. The constructor
            // adds no entries to this combo box.
            get
            {
                if (!IsOutput)
                {
                    return DriveStrength.Undefined;
                }

                if (ComboBox(PinDetailsItem.DriveStrength).SelectedIndex != -1)
                {
                    TargetTerminationEntryTag driveStrengthEntry
                        = ComboBox(PinDetailsItem.DriveStrength).Items[
                            ComboBox(PinDetailsItem.DriveStrength).SelectedIndex] as TargetTerminationEntryTag;

                    return driveStrengthEntry.Termination;
                }

                return DriveStrength.Undefined;
            }

            set
            {
                // Entries must already be in the combo box. With none, setting SelectedIndex to 0
                // throws ArgumentOutOfRangeException.
                int i = 0;
                foreach (TargetTerminationEntryTag entry in ComboBox(PinDetailsItem.DriveStrength).Items)
                {
                    if (entry.Termination == value)
                    {
                        ComboBox(PinDetailsItem.DriveStrength).SelectedIndex = i;
                        return;
                    }

                    ++i;
                }

                // If we've searched everything and got nowhere, select the first.
                ComboBox(PinDetailsItem.DriveStrength).SelectedIndex = 0;
            }
        }

        public DriveStrength SelectedHighDrive
        {
            get
            {
                // The visibility flag of the row encodes whether high drive applies to this pin; a
                // cleared flag means Undefined.
                if (IsControlVisible(PinDetailsItem.HighDrive))
                {
                    return CheckBox(PinDetailsItem.HighDrive).Checked
                            ? DriveStrength.HighDrive
                            : DriveStrength.NotHighDrive;
                }

                return DriveStrength.Undefined;
            }
            set
            {
                // Undefined hides the row and unchecks the box. HighDrive shows it checked, and
                // any other value shows it unchecked. Only the visibility flag changes here; the
                // row itself changes at the next RefreshVisibility.
                switch(value)
                {
                    case DriveStrength.HighDrive:
                        SetItemVisibility(PinDetailsItem.HighDrive, true);
                        CheckBox(PinDetailsItem.HighDrive).Checked = true;
                        break;

                    case DriveStrength.Undefined:
                        SetItemVisibility(PinDetailsItem.HighDrive, false);
                        CheckBox(PinDetailsItem.HighDrive).Checked = false;
                        break;

                    default:
                        SetItemVisibility(PinDetailsItem.HighDrive, true);
                        CheckBox(PinDetailsItem.HighDrive).Checked = false;
                        break;
                }
            }
        }

        public TdiTckDriver SelectedTdiTckDriver
        {
            get
            {
                // Tests the visibility flag, not the control's Visible property, so advanced-mode
                // hiding does not affect the result.
                if (!IsControlVisible(PinDetailsItem.TdiTckDriver))
                {
                    return TdiTckDriver.Ignore;
                }

                var driverEntry = ComboBox(PinDetailsItem.TdiTckDriver).SelectedItem as ComboBoxTdiTckDriverEntry;
                return driverEntry.TdiTckDriver;
            }

            set
            {
                // Falls back to index 0, Strong0Weak1, when no entry matches.
                int i = 0;
                foreach (ComboBoxTdiTckDriverEntry entry in ComboBox(PinDetailsItem.TdiTckDriver).Items)
                {
                    if (entry.TdiTckDriver == value)
                    {
                        ComboBox(PinDetailsItem.TdiTckDriver).SelectedIndex = i;
                        return;
                    }

                    ++i;
                }

                // If we've searched everything and got nowhere, select the first.
                ComboBox(PinDetailsItem.TdiTckDriver).SelectedIndex = 0;
            }
        }

        public TdiTmsDriver SelectedTdiTmsDriver
        {
            get
            {
                // Returns Ignore when the row's visibility flag is cleared.
                if (!IsControlVisible(PinDetailsItem.TdiTmsDriver))
                {
                    return TdiTmsDriver.Ignore;
                }

                var driverEntry = ComboBox(PinDetailsItem.TdiTmsDriver).SelectedItem as ComboBoxTdiTmsDriverEntry;
                return driverEntry.TdiTmsDriver;
            }

            set
            {
                // Falls back to index 0, Strong0Weak1, when no entry matches.
                int i = 0;
                foreach (ComboBoxTdiTmsDriverEntry entry in ComboBox(PinDetailsItem.TdiTmsDriver).Items)
                {
                    if (entry.TdiTmsDriver == value)
                    {
                        ComboBox(PinDetailsItem.TdiTmsDriver).SelectedIndex = i;
                        return;
                    }

                    ++i;
                }

                // If we've searched everything and got nowhere, select the first.
                ComboBox(PinDetailsItem.TdiTmsDriver).SelectedIndex = 0;
            }
        }

        public PinDetailsTable()
        {
            InitializeComponent();

            // Drops the designer's row styles so rows match the ones appended below. Column 0
            // sizes to the labels and column 1 takes the remaining width.
            m_detailsTableControl.RowStyles.Clear();
            m_detailsTableControl.RowCount = 0;
            m_detailsTableControl.ColumnStyles[0].SizeType = SizeType.AutoSize;
            m_detailsTableControl.ColumnStyles[1].SizeType = SizeType.Percent;
            m_detailsTableControl.ColumnStyles[1].Width = 99f;

            // A throwaway text box, used only to measure the row height and then disposed.
            using (XJTextBox textBox = new XJTextBox())
            {
                m_rowHeight = textBox.Height + textBox.Margin.Vertical;
            }

            // The order of these calls is the order of the rows on screen, because each row is
            // appended to the next free cells.
            AddControlToTable(PinDetailsItem.PinType, MakeComboBox());
            AddControlToTable(PinDetailsItem.LockTypeDuringAutoDetect, MakeCheckBox());
            AddControlToTable(PinDetailsItem.MeasuredVoltage, MakeTextBox(readOnly: true));
            AddControlToTable(PinDetailsItem.HighDrive, MakeCheckBox());

            ComboBox slewRateCombo = MakeComboBox();
            AddControlToTable(PinDetailsItem.SlewRate, slewRateCombo);
            foreach (MELMELIA.PinMap.SlewRate slewRate in m_slewRates)
            {
                slewRateCombo.Items.Add(new ComboBoxSlewRateEntry(slewRate.ToString(), slewRate));
            }

            AddControlToTable(PinDetailsItem.DriveStrength, MakeComboBox());

            ComboBox tckDriverCombo = MakeComboBox();
            AddControlToTable(PinDetailsItem.TdiTckDriver, tckDriverCombo);
            foreach (MELMELIA.PinMap.TdiTckDriver driver in m_tdiTckDrivers)
            {
                tckDriverCombo.Items.Add(new ComboBoxTdiTckDriverEntry(driver));
            }

            ComboBox tmsDriverCombo = MakeComboBox();
            AddControlToTable(PinDetailsItem.TdiTmsDriver, tmsDriverCombo);
            foreach (MELMELIA.PinMap.TdiTmsDriver driver in m_tdiTmsDrivers)
            {
                tmsDriverCombo.Items.Add(new ComboBoxTdiTmsDriverEntry(driver));
            }

            ComboBox inputVoltageCombo = MakeComboBox();
            AddControlToTable(PinDetailsItem.InputVoltage, inputVoltageCombo);
            foreach (MELMELIA.PinMap.PinInputVoltage voltage in m_inputVoltages)
            {
                inputVoltageCombo.Items.Add(CreateInputVoltageListItem(voltage));
            }

            AddControlToTable(PinDetailsItem.PioName, MakeTextBox(readOnly: false), new PinDetailValidatorPioName());
            AddControlToTable(PinDetailsItem.SigGenInitialFreq, MakeNumericUpDown(), new PinDetailValidatorInitialSigGenFreq());
            // m_visibleItems is still empty here, so every row starts hidden. The default snapshot
            // stays empty until SetDefaultVisibleItems is called.
            RefreshVisibility();
            m_defaultVisibleItems = m_visibleItems;
        }

        /// <summary>
        /// These accessors return null when the item's control is of another type. Control throws
        /// for an item that was never added.
        /// </summary>
        public CheckBox CheckBox(PinDetailsItem item) => Control(item) as CheckBox;

        public ComboBox ComboBox(PinDetailsItem item) => Control(item) as ComboBox;

        public XJTextBox TextBox(PinDetailsItem item) => Control(item) as XJTextBox;

        public Control Control(PinDetailsItem item) => m_controlsDictionary[item].EditableControl;

        /// <summary>
        /// Update the visibility of the controls to reflect the current active items.
        /// </summary>
        public void RefreshVisibility()
        {
            m_detailsTableControl.SuspendLayout();

            // Walks the rows in enum order. Suspend and Resume make the table lay out once instead
            // of once per row.
            foreach (PinDetailsItem key in 
                m_controlsDictionary.Keys.OrderBy<PinDetailsItem, PinDetailsItem>(p => p))
            {
                SetRowVisibility(key);
            }

            m_detailsTableControl.ResumeLayout();
        }

        /// <summary>
        /// Only the flags change; RefreshVisibility must follow for the rows to change.
        /// </summary>
        public void ResetAllItemsVisibilityToDefault()
        {
            m_visibleItems = m_defaultVisibleItems;
        }

        /// <summary>
        /// Flag arithmetic example: hiding SlewRate in PioName|SlewRate leaves PioName.
        /// </summary>
        public void SetItemVisibility(PinDetailsItem item, bool visible)
        {
            if (visible)
            {
                m_visibleItems |= item;
            }
            else
            {
                m_visibleItems &= ~item;
            }
        }

        public void SetDefaultVisibleItems(PinDetailsItem items)
        {
            m_defaultVisibleItems = items;
        }

        /// <summary>
        /// Only rows that have a validator are initialised. Calling this again subscribes the
        /// validators' handlers again.
        /// </summary>
        public void SetMappingControl(IPinMappingCtrl mappingControl)
        {
            Guard.AgainstNull(mappingControl, nameof(mappingControl));
            foreach (KeyValuePair<PinDetailsItem, PinDetailsRow> pair in m_controlsDictionary)
            {
                pair.Value.Validator?.Initialise(pair.Value.EditableControl, mappingControl);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Rows are disposed only when components is non-null. InitializeComponent always
            // creates it.
            if (disposing && (components != null))
            {
                components.Dispose();
                foreach (PinDetailsRow row in m_controlsDictionary.Values)
                {
                    row.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void AddControlToTable(PinDetailsItem controlId, Control controlToAdd,
                                        PinDetailValidator validator = null)
        {
            // Uses the PinDetailTextAttribute label, or else the enum name, followed by a colon.
            // For example, an item without the attribute named PinType shows "PinType:".
            Label label = new Label()
            {
                Text = (controlId.GetPinDetailTextLabel() ?? controlId.ToString()) + ":",
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                Dock = DockStyle.Fill,
                Anchor = System.Windows.Forms.AnchorStyles.Top
                                    | System.Windows.Forms.AnchorStyles.Bottom
                                    | System.Windows.Forms.AnchorStyles.Left
                                    | System.Windows.Forms.AnchorStyles.Right,
                AutoSize = true
            };

            controlToAdd.Name = controlId.ToString();
            controlToAdd.Anchor = System.Windows.Forms.AnchorStyles.Top
                                    | System.Windows.Forms.AnchorStyles.Bottom
                                    | System.Windows.Forms.AnchorStyles.Left
                                    | System.Windows.Forms.AnchorStyles.Right;
            controlToAdd.Width = m_detailsTableControl.Width;

            if (controlToAdd is CheckBox checkBox)
            {
                // Lets a click on the label toggle the check box.
                label.Click += (_, __) =>
                {
                    checkBox.Checked = !checkBox.Checked;
                };
            }

            // Each row has a fixed height. Adding at (-1, -1) fills the next free cell, so with
            // two columns the label lands in column 0 and the control in column 1.
            m_detailsTableControl.RowStyles.Add(new RowStyle(SizeType.Absolute, m_rowHeight));
            m_detailsTableControl.RowCount++;
            m_detailsTableControl.Controls.Add(label, -1, -1);
            m_detailsTableControl.Controls.Add(controlToAdd, -1, -1);

            // Adding the same item twice throws, because Dictionary.Add rejects duplicate keys.
            m_controlsDictionary.Add(controlId, new PinDetailsRow(editableControl: controlToAdd, label, validator));

            // The same tooltip, taken from the attribute, goes on both the label and the control.
            var toolTipText = controlId.GetPinDetailTextToolTip();
            m_detailsToolTip.SetToolTip(label, toolTipText);
            m_detailsToolTip.SetToolTip(controlToAdd, toolTipText);
        }

        private CheckBox MakeCheckBox()
        {
            return new CheckBox()
            {
                Margin = MarginCheckBox
            };
        }

        private XJTextBox MakeTextBox(bool readOnly)
        {
            return new XJTextBox()
            {
                ReadOnly = readOnly,
                Margin = MarginEditableControl
            };
        }

        private System.Windows.Forms.ComboBox MakeComboBox()
        {
            // DropDownList stops the user from typing text that is not one of the entries.
            return new System.Windows.Forms.ComboBox()
            {
                FormattingEnabled = true,
                DropDownStyle = ComboBoxStyle.DropDownList,
                Margin = MarginEditableControl
            };
        }

        private RoundingNumericUpDown MakeNumericUpDown()
        {
            return new RoundingNumericUpDown()
            {
                Margin = MarginEditableControl
            };
        }

        /// <summary>
        /// True when the item shares any bit with the visible set.
        /// </summary>
        private bool IsControlVisible(PinDetailsItem item) => (m_visibleItems & item) != 0;

        private void SetRowVisibility(PinDetailsItem pinDetailsItem)
        {
            // A row shows only when it is flagged and either IsAdvanced is set or it is not an
            // advanced item. For example, SlewRate that is flagged but not in advanced mode stays
            // hidden.
            PerformItemAction(pinDetailsItem, c => c.Visible = IsControlVisible(pinDetailsItem) 
                                                       && (IsAdvanced || (!m_advancedItems.IsSet(pinDetailsItem))));
        }

        private void PerformItemAction(PinDetailsItem pinDetailsItem, Action<Control> actionToPerform)
        {
            PinDetailsRow pinDetailsRow = m_controlsDictionary[pinDetailsItem];
            // Applies the action to the label as well, so a row's label and control hide together.
            if (pinDetailsRow.Label != null)
            {
                actionToPerform(pinDetailsRow.Label);
            }
            actionToPerform(pinDetailsRow.EditableControl);
        }

        private ComboBoxPinInputVoltageEntry CreateInputVoltageListItem(MELMELIA.PinMap.PinInputVoltage voltage)
        {
            // The Bank entry's text embeds the current bank, as in "Bank 1 Setting". Other
            // voltages use their EnumStringAttribute text.
            string displayString = (voltage == MELMELIA.PinMap.PinInputVoltage.Bank)
                                        ? $"Bank {m_bank} Setting"
                                        : EnumStringAttribute.ToString(voltage);
            return new ComboBoxPinInputVoltageEntry(displayString, voltage);
        }
    }
}
