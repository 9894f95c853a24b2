/*
 * Provides the shared behaviour of a WinForms pin-mapping editor: it holds the current PinMapping,
 * keeps the mapping-type combo box in step with it, and raises events for selection, edits, status
 * text and saves. The first user edit turns a built-in mapping into a custom copy. Pin edits go
 * through UpdatePinDetailsCommon, which first calls RemovePinFromResetSequences to take a pin's
 * old role out of the test reset sequences, after asking the user. PIO renames are held in the
 * m_PIO fields and applied at once, or in live mode after a one-second pause. Loading parses a
 * file, rejects invalid or incompatible maps and then hands the result to SetPinMapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Autofac;

using MELMELIA.Common;
using MELMELIA.Controls.PinMapping.Properties;
using MELMELIA.DI;
using MELMELIA.Errors;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Parser;
using MELMELIA.Test.Ui;
using MELMELIA.Win32;

namespace MELMELIA.Controls.PinMapping
{
    /// <summary>
    /// Ties this abstract control to ConcretePinMappingCtrlBase through a custom
    /// TypeDescriptionProvider.
    /// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcretePinMappingCtrlBase))]
    public abstract class PinMappingCtrlBase : UserControl
    {
        /// <summary>
        /// Set through the Autowire attribute. The save and load methods use it to ask the user for
        /// a path when none is given.
        /// </summary>
        [Autowire]
        private readonly IFileDialogFactory m_fileDialogFactory;

        private ComboBox m_comboPinmapType;
        /// <summary>
        /// Zero-based index of the selected pin, or -1 for none. Events and PIO lookups add 1 to
        /// get the one-based pin number.
        /// </summary>
        protected int m_selectedPin = -1;
        protected PinMap.PinMapping m_currentMapping;
        protected bool m_currentlyTogglingPins;
        /// <summary>
        /// Stored by UpdatePinValues just before the connector is invalidated.
        /// </summary>
        protected uint m_realPinValues;
        /// <summary>
        /// Holds one-based pin numbers, added and removed by CheckBoxAutoDetectChanged.
        /// </summary>
        protected List<int> m_fixedPinsForAutoDetect = new List<int>();
        protected const string m_hardGndText = "Hard GND";
        protected const int XNumOffsetPixels = 0;
        /// <summary>
        /// Pins sit in rows of two, one row every ButtonSize plus YNumButtonSeparationPixels (25)
        /// pixels, with the first row YNumOffsetPixels (15) below the top.
        /// </summary>
        protected const int YNumOffsetPixels = 15;
        protected const int YNumButtonSeparationPixels = 5;
        protected const int ButtonSize = 20;
        protected const int SelectionHeight = 24;
        protected const int SelectionOffset = 2;
        /// <summary>
        /// Pending PIO rename state: the zero-based pin being renamed (-1 for none), its name
        /// before the edit, the typed text, and whether that text passed validation, with the error
        /// message if it did not.
        /// </summary>
        protected int m_PIONamePin = -1;
        protected string m_PIOOldName = "";
        protected string m_PIONewName = "";
        protected bool m_PIONameValid = true;
        protected string m_PIONameError = "";

        /// <summary>
        /// Created on the first live-mode edit and restarted on each keystroke, so a rename is
        /// applied one second after typing stops.
        /// </summary>
        private Timer m_PIONameTimer;
        private bool m_liveMode;
        public Func<bool> CheckPowerWarning;

        public event Action<int> SelectedPinChanged;

        public event Action<string> PinMappingEdited;

        public event Action<string> StatusChanged;

        public event Action<string> PinMapSaved;

        public event EventHandler<CancelEventArgs> ConfirmContinueChangePinMapping;

        protected PinMap.PinMapping ComboBoxPinMapping
        {
            get
            {
                // Each read builds a fresh mapping from the combo selection. The Custom entry
                // (null Type) copies the current mapping, a built-in entry asks PinmapFactory for
                // that type with USB power allowed, and a missing or foreign item throws.
                return (ComboPinmapType.SelectedItem as BuiltInComboBoxItem) switch
                {
                    null => throw new InvalidOperationException("Pin mapping type not supported"),
                    BuiltInComboBoxItem { Type: null } => new CustomPinMapping(m_currentMapping),
                    BuiltInComboBoxItem { Type: PinMappingType mappingType } => PinmapFactory.Create(mappingType, IsXJLink2, PowerFromUsb.Allow)
                };
            }
            set
            {
                // Selects the entry that matches a built-in mapping's type. The selection is made
                // inside a ControlUpdater scope, which the handlers here test through
                // ControlUpdater.Updating.
                BuiltInComboBoxItem boxItem = null;
                if (value is BuiltInPinMapping builtin)
                {
                    boxItem = ComboPinmapType.Items.OfType<BuiltInComboBoxItem>().FirstOrDefault(t => t.Type == builtin.MappingType);
                }

                // A mapping that is not built-in, or a built-in type missing from the list, falls
                // back to the Custom entry.
                boxItem ??= ComboPinmapType.Items.OfType<BuiltInComboBoxItem>().FirstOrDefault(t => t.Type == null);

                if (boxItem != null)
                {
                    using (new ControlUpdater())
                    {
                        ComboPinmapType.SelectedItem = boxItem;
                    }
                }
            }
        }

        internal CheckBox CheckBoxFixOnAutoDetect { get; set; }

        internal ComboBox ComboPinmapType
        {
            get => m_comboPinmapType;
            set
            {
                // The new combo is filled with the built-in list, which depends on IsXJLink2, so
                // IsXJLink2 must be set before this combo is assigned for the right list to
                // appear.
                PopulateBuiltInPinmaps(value);
                m_comboPinmapType = value;
            }
        }

        internal ComboBox ComboPinType { get; set; }

        internal PictureBox PinMapConnector { get; set; }

        /// <summary>
        /// Select a pin to show on the right hand side
        /// </summary>
        public int SelectedPin
        {
            get => m_selectedPin;
            set
            {
                // Stores the index, redraws the derived property panel, then reports the one-based
                // pin number, which is 0 when nothing is selected.
                m_selectedPin = value;
                UpdatePinProperties(m_selectedPin);
                SelectedPinChanged?.Invoke(m_selectedPin + 1);
            }
        }

        public virtual bool CurrentlyTogglingPins
        {
            get => m_currentlyTogglingPins;
            set
            {
                // Both combos are disabled while pins are being toggled, so the mapping type and
                // the pin type cannot be changed at the same time.
                m_currentlyTogglingPins = value;
                ComboPinmapType.Enabled = !value;
                ComboPinType.Enabled = !value;
            }
        }

        // XJLink2 provides more pins so we have to account for that.
        public bool IsXJLink2 { get; protected set; }

        public bool LiveMode
        {
            get => m_liveMode;
            set
            {
                // Entering or leaving live mode first applies any rename still waiting on the
                // timer.
                m_liveMode = value;
                FlushPIONameChanges();
                Refresh();
            }
        }

        public PinMap.PinMapping PinMapping => m_currentMapping;

        public List<int> FixedPinsForAutoDetect
        {
            get => m_fixedPinsForAutoDetect;
            set => m_fixedPinsForAutoDetect = value;
        }

        protected virtual PinUsage SelectedPinUsage { get; set; }

        protected virtual DriveStrength SelectedDriveStrength { get; set; }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool XJEaseStepsAllowed { get; set; }

        public virtual bool LoadSaveButtonsVisible { get; set; }

        protected void OnModified()
        {
            OnModified(false);
        }

        protected void OnModified(bool editingPower)
        {
            // The first edit of a built-in mapping replaces it with a CustomPinMapping copy and
            // moves the combo to Custom. Changes made inside a ControlUpdater scope, or edits to
            // power settings, keep the built-in mapping.
            if (!ControlUpdater.Updating && !editingPower && m_currentMapping is BuiltInPinMapping)
            {
                m_currentMapping = new CustomPinMapping(m_currentMapping);
                ComboBoxPinMapping = m_currentMapping;
            }

            // Don't keep creating filesd when pinmap will be saved at start of debugging session.
            PinMappingEdited?.Invoke(string.Empty);
        }

        protected int GetPinAtPoint(int x, int y)
        {
            // The hit test uses the cursor position read from the system and converted into the
            // client coordinates of the window under it, not the x and y arguments.
            var point = new NativePoint(x, y);
            User.GetCursorPos(out point);
            User.ScreenToClient(User.WindowFromPoint(point), ref point);

            using Graphics g = CreateGraphics();
            int selectionWidth = SelectionWidth(g);
            int leftButtonX = selectionWidth + 5;
            // There are two column hit zones, each selectionWidth wide. The left zone starts at
            // SelectionOffset (2) and the right at selectionWidth + 3, so with a width of 100 they
            // span 2–102 and 103–203.
            int leftSelectionStart = (selectionWidth + SelectionOffset) - selectionWidth;
            int leftSelectionEnd = leftSelectionStart + selectionWidth;
            int rightSelectionStart = leftButtonX - SelectionOffset;
            int rightSelectionEnd = rightSelectionStart + selectionWidth;
            int buttonIndex;
            if (point.X >= leftSelectionStart && point.X <= leftSelectionEnd)
            {
                buttonIndex = 0;
            }
            else if (point.X >= rightSelectionStart && point.X <= rightSelectionEnd)
            {
                buttonIndex = 1;
            }
            else
            {
                // X position is not over a button
                return -1;
            }

            // The row is found by dividing the distance below the first row by the 25-pixel pitch.
            // A fractional part above 0.8 falls in the 5-pixel gap: Y = 70 gives 2.2 and row 2,
            // while Y = 37 gives 0.88 and -1.
            double y2 = point.Y - YNumOffsetPixels;
            y2 /= ButtonSize + YNumButtonSeparationPixels;
            int buttonsDown;
            if (y2 - Math.Floor(y2) <= 0.8)  // last separation of 5 pixels is not clickable.
            {
                buttonsDown = (int)Math.Floor(y2);
            }
            else
            {
                return -1;
            }

            // Only ten rows, which is pins 0 to 19, can be hit.
            if (buttonsDown < 0 || buttonsDown >= 10)
            {
                return -1;
            }

            // Left-column pins get even indexes and right-column pins get odd ones, so row 2 in
            // the right column gives 2*2+1 = 5.
            return buttonsDown * 2 + buttonIndex;
        }

        /// <summary>
        /// Follows the same layout as GetPinAtPoint. Even pins sit at selectionWidth - ButtonSize
        /// and odd pins at selectionWidth + 5, and each pair moves down one 25-pixel row, so with a
        /// width of 100, pin 5 is at (105, 65).
        /// </summary>
        internal Point GetPinPosition(int pinNum)
        {
            using Graphics g = CreateGraphics();
            int selectionWidth = SelectionWidth(g);
            int leftButtonX = selectionWidth + 5;
            Point position = default;
            if (pinNum % 2 == 0)
            {
                position.X = selectionWidth - ButtonSize;
            }
            else
            {
                position.X = leftButtonX;
            }

            position.Y = (pinNum / 2 * (ButtonSize + YNumButtonSeparationPixels)) + YNumOffsetPixels;

            return position;
        }


        /// <summary>
        /// Called after every selection change and refresh to show the pin's details. It receives
        /// -1 when nothing is selected.
        /// </summary>
        protected abstract void UpdatePinProperties(int selectedPin);

        /// <summary>
        /// Pixel width of a pin's selection box, on which all the layout arithmetic here depends.
        /// </summary>
        protected abstract int SelectionWidth(Graphics g);

        protected void SetMappingAsComboBox()
        {
            // Applies the combo's choice. OnModified runs inside a ControlUpdater scope so that
            // picking a built-in entry is not turned straight back into a custom copy. If
            // SetPinMapping refuses the change, nothing else happens.
            if (!ControlUpdater.Updating && SetPinMapping(ComboBoxPinMapping))
            {
                using (_ = new ControlUpdater())
                {
                    OnModified();
                }
            }
        }

        protected bool CurrentMappingContains(PinUsage pinUsage)
        {
            // True when at least one pin has the given usage.
            return m_currentMapping.FindPinUsage(pinUsage).Count > 0;
        }

        protected bool UpdatePinDetailsCommon(int pinIndex, PinUsage newUsage, DriveStrength strength, TdiTmsDriver tdiTmsDriver, TdiTckDriver tdiTckDriver)
        {
            // Works on pinIndex (zero-based) but uses the one-based pinNum for pin descriptions
            // and sequence lookups. It returns false, leaving the pin untouched, when the user
            // declines to remove the old role from the reset sequences. That question only comes
            // up when the usage actually changes.
            var pinNum = (uint)pinIndex + 1u;
            PinUsage oldUsage = m_currentMapping.PinMap[pinIndex].Usage;
            if (newUsage != oldUsage && !RemovePinFromResetSequences(pinNum, oldUsage))
            {
                return false;
            }

            if (newUsage == PinUsage.PIO && oldUsage != PinUsage.PIO)
            {
                var description = new PinDescription(pinNum, strength);
                // A pin that becomes PIO gets a name of the form Pin<n>, or Pin<n>_1, Pin<n>_2 and
                // so on if the name is taken. For example, pin index 3 becomes Pin4, or Pin4_1 if
                // Pin4 already exists.
                string name = "Pin" + pinNum;
                if (m_currentMapping.PioPins.ContainsKey(name))
                {
                    int i = 1;
                    string namei;
                    do
                    {
                        namei = name + "_" + i;
                        i++;
                    }
                    while (m_currentMapping.PioPins.ContainsKey(namei));
                    name = namei;
                }

                m_currentMapping.PioPins.Add(new PioPin(name, description));
            }

            // A TDI pin keeps the supplied driver settings only if it was already TDI. A pin newly
            // made TDI starts with both drivers at zero, and every other usage gets Full and
            // Level.
            if (newUsage.IsTdiPin())
            {
                if (newUsage == oldUsage)
                {
                    m_currentMapping.PinMap[pinIndex].TdiTmsDriver = tdiTmsDriver;
                    m_currentMapping.PinMap[pinIndex].TdiTckDriver = tdiTckDriver;
                }
                else
                {
                    m_currentMapping.PinMap[pinIndex].TdiTmsDriver = 0;
                    m_currentMapping.PinMap[pinIndex].TdiTckDriver = 0;
                }
            }
            else
            {
                m_currentMapping.PinMap[pinIndex].TdiTmsDriver = TdiTmsDriver.Full;
                m_currentMapping.PinMap[pinIndex].TdiTckDriver = TdiTckDriver.Level;
            }

            m_currentMapping.PinMap[pinIndex].Usage = newUsage;
            m_currentMapping.PinMap[pinIndex].Strength = strength;

            return true;
        }

        private static bool TRSContainsXJEaseFunction(PinMap.PinMapping pinmap)
        {
            return pinmap.Sequences.Any(seq => seq.ContainsXJEaseStep);
        }

        private static bool TRSContainsDynamic(PinMap.PinMapping pinmap)
        {
            // Subchain resets count as dynamic content as well as any dynamic step.
            if (pinmap.Sequences.Any(seq => seq.ContainsDynamicStep))
            {
                return true;
            }

            if (pinmap.Sequences.SubchainResets.Count > 0)
            {
                return true;
            }

            return false;
        }

        protected bool RemovePinFromResetSequences(uint actualPinNum, PinUsage oldUsage)
        {
            DialogResult PinInSequenceWarning()
            {
                return MessageBox.Show("The pin you are currently changing is in the Test Reset Sequence.\nApplying this change will remove the pin from the Test Reset Sequence. Continue?", "PinMapping/Test Reset Sequence", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }

            // Only TDI, TCK, TMS and PIO roles are checked against the sequences. Any other old
            // usage returns true at once.
            if (oldUsage.IsTdiPin() || oldUsage.IsTckPin() || oldUsage.IsTmsPin() || oldUsage == PinUsage.PIO)
            {
                // The sequence step is identified by the usage itself, or by the PIO pin's current
                // name when the pin was PIO.
                var stepType = new PinMap.Sequences.SetStepType(oldUsage);
                if (oldUsage == PinUsage.PIO)
                {
                    // OldUsage is PIO so PIO name must be the one that was sequenced
                    stepType = new PinMap.Sequences.SetStepType(m_currentMapping.FindPioPin(actualPinNum).Name);
                }

                var n = 0;
                if (oldUsage == PinUsage.PIO)
                {
                    // We check whether the (new) usage of the pin is used in any sequences.
                    // If we check whether the PIO is used in any sequences we run the risk of removing TDI/TMS/TCK from the sequences instead.
                    n = 1;
                }
                else
                {
                    // For a shared role such as TCK, the step is only removed when this is the
                    // last pin carrying that usage, because other pins with the role keep the step
                    // valid.
                    n = m_currentMapping.FindPinUsage(oldUsage).Count;
                }

                // This returns false only when the step is present and the user answers No.
                // Otherwise the step is removed from every sequence.
                if (m_currentMapping.Sequences.ContainsPin(stepType) && n == 1)
                {
                    if (DialogBoxHelper.Show(PinInSequenceWarning) == DialogResult.Yes)
                    {
                        foreach (var sequence in m_currentMapping.Sequences)
                        {
                            sequence.RemovePin(stepType);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                // The PIO entry is dropped once its pin is leaving the PIO role.
                if (oldUsage == PinUsage.PIO)
                {
                    PioPin pio = m_currentMapping.FindPioPin(actualPinNum);
                    m_currentMapping.PioPins.Remove(pio);
                }
            }

            return true;
        }

        protected void UpdatePIOPinName(int editedPin, string newText)
        {
            // Outside a ControlUpdater scope, the edit first converts a built-in mapping to custom
            // and raises PinMappingEdited. With editedPin at -1 that is all that happens.
            if (!ControlUpdater.Updating)
            {
                OnModified();
            }

            if (editedPin != -1)
            {
                PioPin pio = m_currentMapping.FindPioPin((uint)(editedPin + 1));

                if (pio != null)
                {
                    string oldName = pio.Name;
                    // PioPins is looked up by name, so the entry is removed and added again around
                    // the rename. Sequence steps that use the old name are then renamed to follow
                    // it.
                    m_currentMapping.PioPins.Remove(pio);
                    pio.Name = newText;
                    m_currentMapping.PioPins.Add(pio);
                    m_currentMapping.Sequences.RenamePioPin(oldName, pio.Name);
                }
            }
        }

        protected void PIONameLeave(object sender, EventArgs e)
        {
            // Clears the rename target when the name box loses focus, then runs any pending timed
            // rename and redraws.
            m_PIONamePin = -1;
            FlushPIONameChanges();
            Refresh();
        }

        private void PIONameChanged()
        {
            // Stopping the timer makes each pending rename fire only once.
            if (m_PIONameTimer != null)
            {
                m_PIONameTimer.Stop();
            }

            PioPin pio = m_currentMapping.FindPioPin((uint)(m_PIONamePin + 1));
            if (pio == null)
            {
                return;
            }

            string pinNum = (pio.Pin.PinNum + 1).ToString();
            // Text that failed validation reverts to the name the pin had before editing. If the
            // pin has no PioPin or already has that name, nothing is done.
            string newName = m_PIONameValid ? m_PIONewName : m_PIOOldName;

            if (pio.Name == newName)
            {
                return;
            }

            SetStatusText(Resources.Status_PinMap_PIOPin_Name, pinNum, newName);

            UpdatePIOPinName(m_PIONamePin, newName);
        }

        private void PIONameChangedTick(object sender, EventArgs e)
        {
            PIONameChanged();
            Refresh();
        }

        protected void PIONameTextChanged(object sender, EventArgs e)
        {
            var box = sender as TextBox;
            PioPin selectedPin = m_currentMapping.FindPioPin((uint)(m_selectedPin + 1));

            if (selectedPin == null || selectedPin.Name == box.Text)   // new text box, not actually changing pin name...
            {
                return;
            }

            // Switching to another pin first applies the previous pin's pending rename, then
            // records the new pin's original name for later validation and revert.
            if (m_selectedPin != m_PIONamePin)
            {
                FlushPIONameChanges();
                m_PIONamePin = m_selectedPin;
                m_PIOOldName = selectedPin.Name;
            }

            m_PIONewName = box.Text;
            // The validation result and error text are kept for PIONameChanged and
            // PIONameShowToolTip.
            m_PIONameValid = PinMapping.PioPins.IsValid(m_PIOOldName, m_PIONewName, out m_PIONameError);

            // Outside live mode each keystroke is applied straight away.
            if (!LiveMode)
            {
                PIONameChanged();
                Refresh();
                return;
            }

            // In live mode only update after user has stopped typing for 1 second.
            if (m_PIONameTimer == null)
            {
                m_PIONameTimer = new Timer();
                m_PIONameTimer.Tick += PIONameChangedTick;
            }

            // Stopping and starting again resets the one-second countdown.
            m_PIONameTimer.Stop();
            m_PIONameTimer.Interval = 1000;
            m_PIONameTimer.Start();
        }

        protected void FlushPIONameChanges()
        {
            // Applies a timed rename at once. Before the timer exists nothing can be pending,
            // because non-live edits are applied immediately.
            if (m_PIONameTimer != null)
            {
                m_PIONameTimer.Stop();
                PIONameChanged();
            }
        }

        protected void PIONameShowToolTip(ToolTip tip, TextBox box)
        {
            // The error is shown under the box for ten seconds only while the invalid text in the
            // box belongs to the pin being renamed. Otherwise the tooltip is hidden.
            if (m_PIONameValid || m_selectedPin != m_PIONamePin || box.Text != m_PIONewName)
            {
                tip.Hide(box);
            }
            else
            {
                tip.Show(m_PIONameError, box, 0, box.Height, 10000);
            }
        }

        protected void CheckBoxAutoDetectChanged()
        {
            // Ignored when no pin is selected or during a programmatic update. The list stores the
            // one-based pin number.
            if (SelectedPin != -1 && !ControlUpdater.Updating)
            {
                if (CheckBoxFixOnAutoDetect.Checked)
                {
                    m_fixedPinsForAutoDetect.Add(SelectedPin + 1);
                }
                else
                {
                    m_fixedPinsForAutoDetect.Remove(SelectedPin + 1);
                }

                Refresh();
            }
        }


        protected void SetStatusText(string statusText, params object[] args)
        {
            if (StatusChanged != null)
            {
                // The text is only formatted when arguments are given, so a status string
                // containing braces passes through unchanged when called without arguments.
                if (args == null || args.Length == 0)
                {
                    StatusChanged(statusText);
                }
                else
                {
                    StatusChanged(string.Format(statusText, args));
                }
            }
        }

        protected void SetVoltageStatusText(string format, int mV)
        {
            // Converts millivolts to volts with one decimal place, so 3300 is shown as "3.3".
            var voltage = mV / 1000d;
            SetStatusText(format, voltage.ToString("0.0"));
        }

        public override void Refresh()
        {
            base.Refresh();
            // Every refresh also redraws the pin property panel for the current selection.
            UpdatePinProperties(m_selectedPin);
        }

        public void UpdatePinValues(uint newValues)
        {
            m_realPinValues = newValues;
            // Invalidate marks the connector for repainting, and Update asks this control to
            // process pending paints now.
            PinMapConnector.Invalidate();
            this.Update();
        }

        /// <summary>
        /// This method sets up the pinmapping for the control and checks if we need to warn the user.
        /// </summary>
        public virtual bool SetPinMapping(PinMap.PinMapping newMapping, bool suppressConfirmation = false)
        {
            // Asks for confirmation only when the current map has sequences that the new map would
            // not keep. With no handler attached the change goes ahead, and a handler stops it by
            // setting Cancel.
            bool ChangeWillClearTrstAndUserAborted()
            {
                // If incoming sequences will clear the jtag test reset sequences then ask the user to confirm.

                if (m_currentMapping.Sequences.Any() && !m_currentMapping.SequenceCollectionMatches(newMapping))
                {
                    var confirmationCancelled = new CancelEventArgs();
                    ConfirmContinueChangePinMapping?.Invoke(this, confirmationCancelled);

                    return confirmationCancelled.Cancel;
                }

                return false;
            }

            if (!suppressConfirmation && ChangeWillClearTrstAndUserAborted())
            {
                // On cancel the combo is put back on the current mapping, and the method returns
                // false.
                ComboBoxPinMapping = m_currentMapping;
                return false;
            }

            if (newMapping == null)
            {
                // A null mapping resets the control to the Safe built-in map for the current link
                // type.
                m_currentMapping = PinmapFactory.Create(PinMappingType.Safe, IsXJLink2);
            }
            else
            {
                m_currentMapping = newMapping;
            }

            if (m_currentMapping is BuiltInPinMapping builtin)
            {
                SetStatusText(Resources.Status_PinMap_ChangedToStandard, builtin.MappingType);
            }

            Refresh();
            return true;
        }

        public string SavePinMappingToFile(string fileName)
        {
            // With no file name, a save dialog asks for one. The method returns the path written,
            // or an empty string when the user cancels or WriteToFile fails, and raises
            // PinMapSaved only after a successful write.
            if (string.IsNullOrEmpty(fileName))
            {
                using SaveFileDialog saveFileDialog = m_fileDialogFactory.GetSaveDialog(
                    "Save MELMELIA Pin Mapping",
                    type: FileDialogType.PinMap,
                    initialDirectory: "",
                    defaultFileName: null);

                if (DialogBoxHelper.Show(this.ParentForm, saveFileDialog) == DialogResult.OK)
                {
                    fileName = saveFileDialog.FileName;
                }
                else
                {
                    return string.Empty;
                }
            }

            PinMap.PinMapping currentMapping = m_currentMapping;
            if (!string.IsNullOrEmpty(fileName) &&
                currentMapping.WriteToFile(fileName))
            {
                PinMapSaved?.Invoke(fileName);
                return fileName;
            }

            return string.Empty;
        }

        public string LoadPinMappingFile(string fileName)
        {
            // Each rejection below shows an error and returns an empty string before SetPinMapping
            // is reached, so the current mapping stays as it was.
            if (string.IsNullOrEmpty(fileName))
            {
                using var openFileDialog = m_fileDialogFactory.GetOpenDialog("Open MELMELIA pin mapping", type: FileDialogType.PinMap, initialDirectory: null, chooseMultipleFiles: false, showPreview: false);
                if (DialogBoxHelper.Show(this.ParentForm, openFileDialog) == DialogResult.OK)
                {
                    fileName = openFileDialog.FileName;
                }
                else
                {
                    return string.Empty;
                }
            }

            if (!PathUtils.IsFileNameValid(fileName))
            {
                ErrorHelper.ShowErrorMessages(
                    this.ParentForm,
                    "Load Pinmap Failure",
                    "The pinmap filename is invalid.");
                return string.Empty;
            }

            PinMap.PinMapping newPinmap;
            // The parser gets an IO context rooted at the file's directory.
            using (var ioContext = new BaseIoContext(Path.GetDirectoryName(fileName)))
            using (var parser = new PinmapParser(ioContext, fileName))
            {
                newPinmap = parser.Parse();
            }

            // Deal with pinmaps which are not valid.
            if (!newPinmap.IsValid)
            {
                ErrorHelper.ShowErrorMessages(
                    this.ParentForm,
                    "Load Pinmap Failure",
                    "Pinmap file failed to parse due to the following errors:\nWill now default to Safe pinmap",
                    newPinmap.ParseErrors);
                return string.Empty;
            }

            // Check whether the pinmap gives jtag safe usage.
            if (!XJEaseStepsAllowed)
            {
                if (TRSContainsDynamic(newPinmap))
                {
                    ErrorHelper.ShowErrorMessage(
                        this.ParentForm,
                        "Load Pinmap Failure",
                        "Cannot use a pinmap file that contains dynamic chain steps.");
                    return string.Empty;
                }

                if (TRSContainsXJEaseFunction(newPinmap))
                {
                    ErrorHelper.ShowErrorMessage(
                        this.ParentForm,
                        "Load Pinmap Failure",
                        "Cannot use a pinmap file with XJEase steps in Chain Debugger/XJAnalyser.");
                    return string.Empty;
                }
            }

            // Convert adapts the map to the current link type and lists any features that cannot
            // be carried over. A single listed item rejects the file.
            newPinmap = PinMap.PinMapping.Convert(newPinmap, m_currentMapping.IsXJLink2, out List<string> incompatibleWithXJLink);
            if (incompatibleWithXJLink.Count > 0)
            {
                string message = m_currentMapping.IsXJLink2 ?
                    $"The pinmap is not compatible with XJLink2:\n{string.Join(".\n", incompatibleWithXJLink)}." :
                    $"The pinmap contains XJLink2 features and is not compatible with this XJLink:\n{string.Join(".\n", incompatibleWithXJLink)}.";

                ErrorHelper.ShowErrorMessage(
                    this.ParentForm,
                    "Load Pinmap Failure",
                    message);
                return string.Empty;
            }

            // Update all the sequences with the XJEase Data.
            foreach (PinMap.Sequences.Sequence sequence in newPinmap.Sequences)
            {
                sequence.UnOptimise();
            }

            SetPinMapping(newPinmap);
            PinMappingEdited?.Invoke(fileName);
            return fileName;
        }

        /// <summary>
        /// Returns the screen rectangle of the pin usage selection button
        /// </summary>
        public Rectangle GetPinBounds(int pinIndex)
        {
            // Valid indexes run from 0 to PinMap.Length - 1. Anything else throws.
            if (pinIndex >= 0 && pinIndex < m_currentMapping.PinMap.Length)
            {
                int width;
                using (Graphics g = CreateGraphics())
                {
                    width = SelectionWidth(g);
                }

                Point loc = GetPinPosition(pinIndex);

                // left control
                if (pinIndex % 2 == 0)
                {
                    // A left-column box is shifted so it ends where its button ends. With a width
                    // of 100, pin 0 spans X 0–100 and pin 1 starts at 105.
                    loc.X += ButtonSize - width;
                }

                return new Rectangle(loc.X, loc.Y, width, SelectionHeight);
            }

            throw new ArgumentOutOfRangeException("Pin out of range.");
        }

        protected abstract void PopulateContextMenu(int pinIndex, CancelEventArgs e);

        public abstract bool IsPinToggleAble(int index);

        protected abstract void DrawPinMapConnector(Graphics g);

        /// <summary>
        /// Rebuilds the items from BuiltInPinMapping.DisplayOrder for the current link type and
        /// adds Custom last. It then selects Safe, or index 0 if Safe is absent, inside a
        /// ControlUpdater scope.
        /// </summary>
        private void PopulateBuiltInPinmaps(ComboBox comboBox)
        {
            using (new ControlUpdater())
            {
                var customIndex = 0;

                var list = BuiltInPinMapping.DisplayOrder(IsXJLink2);
                comboBox.Items.Clear();
                // Add the list of built in pinmaps
                foreach ((PinMappingType type, string name) in list)
                {
                    var boxItem = new BuiltInComboBoxItem(type, name);
                    comboBox.Items.Add(boxItem);
                    if (type == PinMappingType.Safe)
                    {
                        customIndex = comboBox.Items.Count - 1; // this index is display order
                    }
                }

                // Add the custom pinmap entry
                comboBox.Items.Add(BuiltInComboBoxItem.Custom());

                comboBox.SelectedIndex = customIndex;
            }
        }

        /// <summary>
        /// Combo entry that pairs a display name with a built-in mapping type. A null Type marks
        /// the Custom entry, and ToString supplies the text the combo shows.
        /// </summary>
        private class BuiltInComboBoxItem
        {
            public string Name { get; }

            public PinMappingType? Type { get; }

            public BuiltInComboBoxItem(PinMappingType type, string name)
            {
                Type = type;
                Name = name;
            }

            public static BuiltInComboBoxItem Custom() => new BuiltInComboBoxItem(null, "Custom");

            /// <inheritdoc/>
            public override string ToString() => Name;
        }
    }
}
