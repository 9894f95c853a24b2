/*
 * Draws a two-column connector of numbered pins in a picture box, labels each pin with its usage,
 * and lets a derived control edit the mapping through a details table beside it. The constructor
 * measures the widest usage label once and derives every column, selection and hit-test coordinate
 * from it, so painting, selection outlines and mouse lookup share one geometry. Choosing a pin
 * raises events and refills the details table through the abstract UpdatePinPropertiesCore. Edits
 * go through UpdatePinDetailsCommon, which may ask the user before removing a pin from the reset
 * sequences or from SWD, and derived classes supply pin colours, toggle rules and the context
 * menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcretePinMappingCtrlBase))]
    public abstract partial class PinMappingCtrlBase : UserControl, IPinMappingCtrl
    {
        /// <summary>
        /// Layout constants in pixels; together with the measured label width they fix where every
        /// pin, label, outline and hit-test band sits.
        /// </summary>
        private const int XMarginPixels = 15;
        private const int YMarginPixels = 10;
        private const int XPinPaddingPixels = 5;
        private const int YPinPaddingPixels = 5;
        private const int PinDiameterPixels = 20;
        private const int XPinToTextGapPixels = 15;
        /// <summary>
        /// Added to the selection width so the outline also covers the gap next to the pin circle.
        /// </summary>
        private const int ConnectorGapFirstRow = 4;
        private const int ConnectorGapLastRow = 5;

        private const int SelectionLineWidthPixels = 1;
        private const int SelectionMarginPixelsX = 2;
        private const int SelectionMarginPixelsY = 2;
        private const int ConnectorLineWidthPixels = 1;

        /// <summary>
        /// Used both for measuring label widths in the constructor and for drawing, so measured and
        /// drawn text agree.
        /// </summary>
        private readonly Font m_pinFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);        
        
        /// <summary>
        /// X of the inner edge of the even-pin (left) column. With a widest label of 60 px it is 30
        /// + 60 + 5 + 20 = 115.
        /// </summary>
        private readonly int m_firstColumnInnerCoordinate;
        /// <summary>
        /// X where odd-pin (right) circles start, 5 px right of the left column's inner edge (120
        /// in the 60 px example).
        /// </summary>
        private readonly int m_secondColumnInnerCoordinate;
        /// <summary>
        /// Top and bottom Y of the background-coloured line that DrawConnector draws over the
        /// connector outline's left edge, leaving a gap in it.
        /// </summary>
        private readonly int m_connectorGapTop;
        private readonly int m_connectorGapBottom;
        /// <summary>
        /// Size of the dashed outline around a pin and its label; also the width of the mouse hit
        /// band in each column.
        /// </summary>
        private readonly Size m_selectionSize;
        private readonly int m_maxPinUsageTextWidthPixels;
        /// <summary>
        /// Pin last used for the tooltip, so the tooltip is only reset when the pin under the mouse
        /// changes; -1 means no pin.
        /// </summary>
        private int m_pinIndexLastUnderMouse = -1;
        private bool m_liveMode;
        private bool m_disposed;

        protected const System.Drawing.Drawing2D.DashStyle SelectionDashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

        protected readonly Color PinColourPowerOn = System.Drawing.Color.Red;
        protected readonly Color PinColourPowerOff = System.Drawing.Color.Black;
        protected readonly Color PinColourSwd = System.Drawing.Color.RosyBrown;
        protected readonly Color PinColourHigh = System.Drawing.Color.FromArgb(255, 204, 204);
        protected readonly Color PinColourLow = System.Drawing.Color.FromArgb(204, 204, 255);
        protected readonly Color PinColourNotLive = System.Drawing.Color.FromArgb(204, 204, 204);

        protected readonly Color PinTextColourNormal = System.Drawing.Color.Black;
        protected readonly Color PinTextColourFixed = System.Drawing.Color.FromArgb(150, 150, 150);
        protected readonly Color PinTextColourHighDrive = System.Drawing.Color.Blue;
        protected readonly Color BackgroundColour = System.Drawing.Color.White;

        protected readonly Color ConnectorColour = System.Drawing.Color.FromArgb(204, 204, 204);
        protected readonly Color SelectionDashColour = System.Drawing.Color.Black;

        protected readonly String PinTextPowerOn = "Power On";
        protected readonly String PinTextPowerOff = "Power Off";

        /// <summary>
        /// Zero-based selected pin; -1 means none, in which case no outline is drawn and no tooltip
        /// text is made.
        /// </summary>
        protected int m_selectedPinIndex = -1;

        protected bool m_currentlyTogglingPins = false;

        /// <summary>
        /// One bit per pin, bit n for zero-based pin n; only read when LiveMode is on.
        /// </summary>
        protected uint m_realPinValues;

        /// <summary>
        /// Holds one-based pin numbers (SelectedPinIndex + 1), not zero-based indices.
        /// </summary>
        protected List<int> m_fixedPinsForAutoDetect = new List<int>();

        protected CheckBox CheckBoxFixOnAutoDetect { get; set; }

        protected ComboBox ComboPinType { get; set; }

        /// <summary>
        /// Chains to the XJLink2 form of the protected constructor.
        /// </summary>
        private PinMappingCtrlBase()
            : this(true)
        {
        }

        protected PinMappingCtrlBase(bool isXJLink2)
        {
            // Must run first: the designer-created table and picture box are used by the lines
            // that follow.
            InitializeComponent();

            // Gives the details table a reference back to this control.
            m_detailsTable.SetMappingControl(this);

            IsXJLink2 = isXJLink2;
            // Starts from the Safe mapping, which also supplies the special pin names measured
            // below.
            CurrentMapping = PinmapFactory.Create(PinMappingType.Safe, IsXJLink2, PowerFromUsb.Enabled);
            m_pinDrawing.Paint += new System.Windows.Forms.PaintEventHandler(m_pinDrawing_Paint);

            // Collects the display text of every PinUsage value and adds the default mapping's
            // special pin names; the widest of these sets the label column width.
            var pinTextFromUsages = ((PinUsage[]) Enum.GetValues(typeof (PinUsage))).Select(p => p.GetOutputFormat());
            var pinNames = pinTextFromUsages.Union(CurrentMapping.SpecialPinNames.Values);

            foreach (var pinText in pinNames)
            {
                m_maxPinUsageTextWidthPixels = Math.Max(m_maxPinUsageTextWidthPixels, TextRenderer.MeasureText(pinText, m_pinFont).Width);
            }

            // Width covers circle, widest label, padding, text gap and connector gap; e.g. a 60 px
            // label gives 20 + 60 + 5 + 15 + 4 = 104 px, with a fixed height of 24.
            m_selectionSize = new Size(PinDiameterPixels + m_maxPinUsageTextWidthPixels + XPinPaddingPixels + XPinToTextGapPixels + ConnectorGapFirstRow, 24);

            m_firstColumnInnerCoordinate = XMarginPixels * 2 + m_maxPinUsageTextWidthPixels + XPinPaddingPixels + PinDiameterPixels;
            m_secondColumnInnerCoordinate = m_firstColumnInnerCoordinate + XPinPaddingPixels;

            m_connectorGapTop = 116;
            m_connectorGapBottom = 159;

            // Drives the hand cursor and the tooltip for the pin under the mouse.
            m_pinDrawing.MouseMove += new System.Windows.Forms.MouseEventHandler(PinmapConnector_MouseMove);
        }

        #region Properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedPinIndex
        {
            get
            {
                return m_selectedPinIndex;
            }
            set
            {
                // Stores the value before SelectedPinChanging fires, so Changing handlers already
                // see the new index; the details table is then rebuilt before SelectedPinChanged
                // reports the one-based pin number.
                m_selectedPinIndex = value;
                SelectedPinChanging?.Invoke(this, EventArgs.Empty);
                UpdatePinProperties(m_selectedPinIndex);
                SelectedPinChanged?.Invoke(this, new SelectedPinChangedEventArgs(m_selectedPinIndex + 1));
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsXJLink2 { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PinMapping PinMapping
        {
            get { return CurrentMapping; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<int> FixedPinsForAutoDetect
        {
            get { return m_fixedPinsForAutoDetect; }
            // Replaces the list itself; later auto-detect checkbox changes then add to and remove
            // from the caller's list.
            set { m_fixedPinsForAutoDetect = value; }
        }

        [DefaultValue(false)]
        [Browsable(true)]
        public bool XJEaseStepsAllowed { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LiveMode
        {
            get
            {
                return m_liveMode;
            }
            set
            {
                // Refresh repaints so pins switch between the grey not-live colour and the
                // high/low colours taken from m_realPinValues.
                m_liveMode = value;
                Refresh();
            }
        }

        /// <summary>
        /// Exposes the picture box that the pins are drawn in.
        /// </summary>
        internal PictureBox PinMapConnector
        {
            get { return m_pinDrawing; }
        }

        protected PinMapping CurrentMapping { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool CurrentlyTogglingPins
        {
            get
            {
                return m_currentlyTogglingPins;
            }
            set
            {
                m_currentlyTogglingPins = value;
                // Disables the pin type combo while toggling; derived classes must have set
                // ComboPinType before this setter runs.
                ComboPinType.Enabled = !value;
            }
        }

        protected virtual PinUsage SelectedPinUsage { get; set; }

        protected virtual DriveStrength SelectedDriveStrength { get; set; }

        #endregion

        /// <summary>
        /// Sizes the picture box for the current mapping. Width is (56 + label width) * 2 + 5, e.g.
        /// 237 for a 60 px label; height uses Pins.Length / 4 rows per side, so 20 pins give (10 +
        /// 5 * 25 + 1) * 2 + 5 = 277.
        /// </summary>
        protected void ApplyControlSizes()
        {
            m_pinDrawing.ClientSize = new Size(
                (XMarginPixels * 2 + m_maxPinUsageTextWidthPixels + XPinPaddingPixels + PinDiameterPixels + ConnectorLineWidthPixels) * 2 + XPinPaddingPixels,
                (YMarginPixels + (CurrentMapping.Pins.Length / 4 * (YPinPaddingPixels + PinDiameterPixels)) + 1) * 2 + 5);
        }

        /// <summary>
        /// Unhooks the two picture box handlers once; the C# delegate equality on target and method
        /// lets the new delegates match the ones added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && !m_disposed)
                {
                    m_pinDrawing.MouseMove -= new System.Windows.Forms.MouseEventHandler(PinmapConnector_MouseMove);
                    m_pinDrawing.Paint -= new System.Windows.Forms.PaintEventHandler(m_pinDrawing_Paint);
                    m_disposed = true;
                }
            }
            finally
            {
                // Runs in finally so the base disposal happens even if unhooking throws.
                base.Dispose(disposing);
            }
        }

        #region Drawing Functions

        /// <summary>
        /// Returns the same outline area that DrawSelectPin marks: even pins extend left over their
        /// right-aligned label, odd pins extend right from the circle.
        /// </summary>
        public Rectangle GetPinSelectionBounds(int pinIndex)
        {
            // Accepts indices 0 to 19; the upper bound compares against PinDiameterPixels, which
            // is 20.
            if (pinIndex < 0 || pinIndex >= PinDiameterPixels)
            {
                throw new ArgumentOutOfRangeException("Pin out of range.");
            }
            Point origin = GetPinOrigin(pinIndex);

            if (pinIndex % 2 == 0)
            {
                // Shifts left so the rectangle's right edge lines up with the circle's right edge;
                // with a 60 px label, pin 0 at X 95 moves to 95 + (20 - 104) = 11.
                origin.X = origin.X +
                    (PinDiameterPixels - (m_selectionSize.Width));
            }

            return new Rectangle(origin, m_selectionSize);
        }
        #endregion

        #region External Event Handlers
        public override void Refresh()
        {
            base.Refresh();
            // After the base repaint, the details table is rebuilt for the selected pin so it
            // reflects mapping changes.
            UpdatePinProperties(m_selectedPinIndex);
        }

        public void UpdatePinValues(uint newValues)
        {
            // Stores the raw pin bits and repaints the drawing so live colours follow the new
            // values; Update then asks for pending painting to be done now.
            m_realPinValues = newValues;
            m_pinDrawing.Invalidate();
            Update();
        }
        #endregion

        #region Public Methods

        public string GetPinDisplayText(int pinIndex, bool includeSecondaryUsage = false)
        {
            // -1 (no pin under the mouse) yields null, which the mouse-move handler passes on to
            // clear the tooltip.
            if (pinIndex == -1)
            {
                return null;
            }
            // Shows the pin one-based, e.g. index 4 becomes "Pin 5: ...".
            return string.Format("Pin {0}: {1}", pinIndex + 1, GetPinText(pinIndex, includeSecondaryUsage));
        }

        public virtual bool SetPinMapping(PinMapping newMapping, bool suppressConfirmation = false)
        {
            // Asks for confirmation only when the current mapping has sequences and the new one's
            // sequences differ; a handler sets Cancel to abort, and without handlers the change
            // goes ahead.
            bool ChangeWillClearTrstAndUserAborted()
            {
                if (CurrentMapping.Sequences.Any() && !CurrentMapping.SequenceCollectionMatches(newMapping))
                {
                    var args = new CancelEventArgs();
                    ConfirmContinueChangePinMapping?.Invoke(this, args);
                    return args.Cancel;
                }
                return false;
            }

            if (!suppressConfirmation && ChangeWillClearTrstAndUserAborted())
            {
                return false;
            }

            // A null mapping resets to a fresh Safe mapping instead of leaving CurrentMapping
            // null.
            if (newMapping == null)
            {
                CurrentMapping = PinmapFactory.Create(PinMappingType.Safe, IsXJLink2, PowerFromUsb.Enabled);
            }
            else
            {
                CurrentMapping = newMapping;
            }
            // Repaints and rebuilds the details table for the new mapping; returns true whenever
            // the mapping was replaced.
            Refresh();
            return true;
        }

        /// <summary>
        /// Picks the label in priority order: a special pin name for this index, then the PIO pin's
        /// name (looked up by one-based number), then the usage's output format text.
        /// </summary>
        public virtual string GetPinText(int pinIndex, bool includeSecondaryUsage = false)
        {
            string primaryUsageText;
            if (CurrentMapping.SpecialPinNames.TryGetValue((uint)pinIndex, out var primaryText))
            {
                primaryUsageText = primaryText;
            }
            else if (CurrentMapping.Pins[pinIndex].Usage == PinUsage.PIO)
            {
                primaryUsageText = CurrentMapping.FindPioPin((uint)(pinIndex + 1)).Name;
            }
            else
            {
                var pin = CurrentMapping.Pins[pinIndex];
                primaryUsageText = OutputFormatAttribute.ToString(pin.Usage);
            }

            string usageText;
            // Only when asked, appends the SWD role, e.g. "TDI + SWDCLK"; tooltips ask for it, the
            // drawn labels do not.
            if (includeSecondaryUsage && TryGetSwdPinName(pinIndex, out usageText))
            {
                primaryUsageText += " + " + usageText;
            }
            return primaryUsageText;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Compares the mapping's zero-based SWD indices with pinIndex; SwdClk is checked first, so
        /// a pin set for both reports only SWDCLK.
        /// </summary>
        protected bool TryGetSwdPinName(int pinIndex, out string name)
        {
            if (CurrentMapping.SwdClk == pinIndex)
            {
                name = "SWDCLK";
                return true;
            }
            if (CurrentMapping.SwdIo == pinIndex)
            {
                name = "SWDIO";
                return true;
            }
            name = null;
            return false;
        }

        /// <summary>
        /// Reads back the error text DisplayError attached to the details table control for the
        /// given item.
        /// </summary>
        public string GetCurrentPinDetailErrorText(PinDetailsItem item = PinDetailsItem.None)
        {
            return m_errorProvider.GetError(m_detailsTable.Control(item));
        }

        protected void UpdatePinProperties(int selectedPinIndex)
        {
            // The whole rebuild runs inside a ControlUpdater scope; CheckBoxAutoDetectChanged does
            // nothing while ControlUpdater.Updating is set.
            using (new ControlUpdater())
            {
                // Visibility goes back to defaults first, so rows a derived class or the PIO step
                // showed for the previous pin are hidden again.
                m_detailsTable.ResetAllItemsVisibilityToDefault();

                UpdatePinPropertiesCore(selectedPinIndex);

                // Looks up by one-based number; with no selection (-1) the number is 0.
                var pioPin = CurrentMapping.FindPioPin((uint)(selectedPinIndex + 1));
                if (pioPin != null)
                {
                    m_detailsTable.PioPinName = pioPin.Name;
                    m_detailsTable.SetItemVisibility(PinDetailsItem.PioName, true);
                }

                // Applies all visibility changes made above in one step.
                m_detailsTable.RefreshVisibility();
            }
        }

        #endregion

        #region Private Methods

        public abstract bool IsPinToggleAble(int index);

        public abstract Color GetPinTextColour(int pinIndex);

        public abstract Color GetPinBorderColour(int pinIndex);

        protected abstract void UpdatePinPropertiesCore(int selectedPinIndex);

        protected abstract void PopulateContextMenu(int pinIndex, CancelEventArgs e);

        protected bool IsFixedPin(int pinIndex)
        {
            return CurrentMapping.IsFixedPin((uint)pinIndex);
        }

        /// <summary>
        /// Top-left corner of a pin circle. Even pins go in the left column and odd pins in the
        /// right, two pins per row; with a 60 px label, pin 3 is row 1 at (120, 1 * 25 + 15 = 40).
        /// </summary>
        private Point GetPinOrigin(int pinIndex)
        {
            Point origin = new Point();

            if (pinIndex % 2 == 0)
            {
                origin.X = m_firstColumnInnerCoordinate -
                    PinDiameterPixels;
            }
            else
            {
                origin.X = m_secondColumnInnerCoordinate;
            }
            origin.Y = ((pinIndex / 2) * (YPinPaddingPixels + PinDiameterPixels)) + YMarginPixels + YPinPaddingPixels;

            return origin;
        }

        protected void OnModified()
        {
            // Tells listeners the mapping was edited; derived controls and the details table reach
            // it through IPinMappingCtrl.OnModified.
            PinMappingEdited?.Invoke(this, EventArgs.Empty);
        }

        void IPinMappingCtrl.OnModified()
        {
            OnModified();
        }

        void IPinMappingCtrl.DisplayError(Control control, string errorMessage)
        {
            // Pads the error icon 2 px from the control before setting the message;
            // GetCurrentPinDetailErrorText reads the message back.
            m_errorProvider.SetIconPadding(control, 2);
            m_errorProvider.SetError(control, errorMessage);
        }

        void IPinMappingCtrl.RepaintConnector()
        {
            // Repaints the pin drawing immediately.
            m_pinDrawing.Refresh();
        }
        #endregion

        #region IPinMappingCtrl Implementation
        public event EventHandler SelectedPinChanging;
        public event EventHandler<SelectedPinChangedEventArgs> SelectedPinChanged;
        public event EventHandler PinMappingEdited;
        public event EventHandler<TextEventArgs> StatusChanged;
        public event EventHandler<CancelEventArgs> ConfirmContinueChangePinMapping;
        public event EventHandler<CancelEventArgs> SwitchingPowerOn;

        /// <summary>
        /// Returns true unless a SwitchingPowerOn handler set Cancel; with no handlers power-on
        /// proceeds.
        /// </summary>
        protected bool OnSwitchingPowerOn()
        {
            var args = new CancelEventArgs();
            SwitchingPowerOn?.Invoke(this, args);
            return !args.Cancel;
        }

        //Used to define tool tip text
        protected int GetPinIndexUnderMouse()
        {
            // Works out the column from the mouse X and the row from the mouse Y, using the same
            // bands that DrawSelectPin outlines.
            int xPin = -1;
            int yPin = -1;

            // The mouse position is read directly and converted to picture box coordinates, so the
            // result does not depend on any event arguments.
            Point locationMouse = m_pinDrawing.PointToClient(Control.MousePosition);
            const int XOffset = XMarginPixels - 2;
            // Column bands with a 60 px label: left spans X 13 to 117, right spans 118 to 222; X
            // outside both gives -1.
            int x1Col1 = XOffset;
            int x2Col1 = x1Col1 + m_selectionSize.Width;
            int x1Col2 = m_secondColumnInnerCoordinate - 2;
            int x2Col2 = x1Col2 + m_selectionSize.Width;
            if (locationMouse.X >= x1Col1 && locationMouse.X <= x2Col1)
            {
                xPin = 0;
            }
            else if (locationMouse.X >= x1Col2 && locationMouse.X <= x2Col2)
            {
                xPin = 1;
            }

            if (xPin != -1)
            {
                // Rows are 25 px apart starting at Y 13; e.g. Y 40 gives 27 / 25 = 1.08, which is
                // row 1.
                double yPos = (locationMouse.Y - YMarginPixels - YPinPaddingPixels + 2) / (double)(YPinPaddingPixels + PinDiameterPixels);
                if ((yPos - Math.Floor(yPos)) <= 0.96)
                {
                    yPin = (int)Math.Floor(yPos);
                }
                else
                {
                    yPin = -1;
                }
            }

            // Only rows 0 to 9 count, so the result lies in 0 to 19: row * 2 plus 0 for left and 1
            // for right.
            if (yPin < 0 || yPin > 9 || xPin == -1)
            {
                return -1;
            }
            else
            {
                return ((yPin) * 2) + xPin;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// True when at least one pin in the mapping has the given usage.
        /// </summary>
        protected bool CurrentMappingContains(PinUsage pinUsage)
        {
            return CurrentMapping.FindPinUsage(pinUsage).Any();
        }

        /// <summary>
        /// Applies a usage and drive strength to one pin and returns false, leaving the pin
        /// unchanged, if the user declines removing it from the reset sequences.
        /// </summary>
        protected bool UpdatePinDetailsCommon(int pinIndex, PinUsage newUsage, DriveStrength strength,
            TdiTmsDriver tdiTmsDriver, TdiTckDriver tdiTckDriver)
        {
            // The mapping's PIO and sequence functions use one-based pin numbers, the Pins array
            // zero-based indices.
            uint rawPinIdx = (uint)(pinIndex + 1);

            PinUsage oldUsage = CurrentMapping.Pins[pinIndex].Usage;

            if (newUsage != oldUsage)
            {
                // Need to modify IO sequences if we're changing a pin used in them
                if (!RemovePinFromResetSequences(rawPinIdx, oldUsage))
                    return false;
                // Switching to PIO adds a PIO entry named "Pin" plus the number; if that name is
                // taken, "_1", "_2" and so on are tried, so pin 7 may become "Pin7_2".
                if (newUsage == PinUsage.PIO && oldUsage != PinUsage.PIO)
                {
                    // Reconfiguring an existing pin to PIO; need to allocate a pio pin
                    PinDescription pio = new PinDescription(rawPinIdx, strength);
                    string pioName = "Pin" + rawPinIdx;

                    // Find a name for the new PIO pin
                    if (CurrentMapping.PioPins.ContainsKey(pioName))
                    {
                        int i = 1;
                        while (CurrentMapping.PioPins.ContainsKey(pioName + "_" + i))
                        {
                            i++;
                        }
                        pioName = pioName + "_" + i;
                    }
                    CurrentMapping.PioPins.Add(new PioPin(pioName, pio));
                }
            }

            if (newUsage.IsTdiPin())
            {
                // Driver settings from the caller are kept only if the pin was already of this TDI
                // usage; a newly assigned TDI pin starts with both drivers at 0.
                if (newUsage == oldUsage)
                {
                    CurrentMapping.Pins[pinIndex].TdiTmsDriver = tdiTmsDriver;
                    CurrentMapping.Pins[pinIndex].TdiTckDriver = tdiTckDriver;
                }
                else
                {
                    CurrentMapping.Pins[pinIndex].TdiTmsDriver = 0;
                    CurrentMapping.Pins[pinIndex].TdiTckDriver = 0;
                }
            }
            else
            {
                // Non-TDI pins use default values
                CurrentMapping.Pins[pinIndex].TdiTmsDriver = TdiTmsDriver.TDI_TDO_4mA;
                CurrentMapping.Pins[pinIndex].TdiTckDriver = TdiTckDriver.TDO_4mA;
            }

            // Now store all the other values
            CurrentMapping.Pins[pinIndex].Usage = newUsage;
            // Usage and strength are stored last, after sequence cleanup succeeded.
            CurrentMapping.Pins[pinIndex].Strength = strength;

            return true;
        }

        /// <summary>
        /// Only TDI, TCK, TMS and PIO usages are looked up in sequences; any other usage returns
        /// true at once.
        /// </summary>
        protected bool RemovePinFromResetSequences(uint actualPinNum, PinUsage oldUsage)
        {
            DialogResult PinInSequenceWarning()
            {
                return MessageBox.Show($"The pin you are currently changing is in the Test Reset Sequence.\nApplying this change will remove the pin from the Test Reset Sequence. Continue?", @"PinMapping/Test Reset Sequence",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            }
            if (oldUsage.IsTdiPin() || oldUsage.IsTckPin() || oldUsage.IsTmsPin() || oldUsage == PinUsage.PIO)
            {
                SetStepPin stepPin = new SetStepPin(oldUsage);
                int pinNumUsagesToRemove;
                // A PIO pin is matched in sequences by its PIO name and always counts as a single
                // usage.
                if (oldUsage == PinUsage.PIO)
                {
                    var pioPin = CurrentMapping.FindPioPin(actualPinNum);
                    stepPin = new SetStepPin(pioPin.Name);
                    pinNumUsagesToRemove = 1;
                }
                else
                {
                    // For TDI/TCK/TMS, counts how many pins share the usage; sequences are only
                    // touched when this pin is the last one, e.g. with two TCK pins nothing is
                    // asked or removed.
                    pinNumUsagesToRemove = CurrentMapping.FindPinUsage(oldUsage).Count();
                }

                if (CurrentMapping.Sequences.ContainsPin(stepPin) && pinNumUsagesToRemove == 1)
                {
                    // On Yes the pin is removed from every sequence; on No the method returns
                    // false before the PIO entry is removed, leaving the mapping as it was.
                    if (DialogBoxHelper.Show(PinInSequenceWarning, PopupWindowType.Warning) == DialogResult.Yes)
                    {
                        //The existing usage is going to be optimised so lets remove it from sequences.
                        foreach (var seq in CurrentMapping.Sequences)
                        {
                            seq.RemovePin(stepPin);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }

                // The old PIO entry is removed whenever the user did not decline, even when it was
                // not in any sequence.
                if (oldUsage == PinUsage.PIO)
                {
                    CurrentMapping.RemovePioPin(actualPinNum);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when the pin is not an SWD pin or the user agreed to clear it; No returns
        /// false and leaves SWD as is.
        /// </summary>
        protected bool RemovePinFromSwd(int pinIndex)
        {
            DialogResult RemovePinWarning()
            {
                return MessageBox.Show($"The pin you are currently changing is an SWD pin.\nApplying this change will remove SWD from this pin. Continue?", @"Power/SWD",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            }
            // Need to modify SWD mapping array if we're changing a pin used as SWD
            if (CurrentMapping.IsSwdPin(pinIndex))
            {
                var userResponse = DialogBoxHelper.Show(RemovePinWarning, PopupWindowType.Warning);

                if (userResponse == DialogResult.Yes)
                {
                    // Remove pin from SWD mapping
                    if (CurrentMapping.SwdIo == pinIndex)
                    {
                        CurrentMapping.SwdIo = -1;
                    }
                    if (CurrentMapping.SwdClk == pinIndex)
                    {
                        CurrentMapping.SwdClk = -1;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Ignored with no selection and while the details table is being refilled, so setting the
        /// checkbox from code does not change the list.
        /// </summary>
        protected void CheckBoxAutoDetectChanged()
        {
            if (SelectedPinIndex != -1 && !ControlUpdater.Updating)
            {
                if (CheckBoxFixOnAutoDetect.Checked)
                {
                    // Stores the one-based pin number; Remove takes out only the first matching
                    // entry.
                    m_fixedPinsForAutoDetect.Add(SelectedPinIndex + 1);
                }
                else
                {
                    m_fixedPinsForAutoDetect.Remove(SelectedPinIndex + 1);
                }
               // Repaints the drawing and rebuilds the details table.
               Refresh();
            }
        }

        protected void SetStatusText(string statusText)
        {
            // Raised for both derived classes and IPinMappingCtrl callers.
            StatusChanged?.Invoke(this, new TextEventArgs(statusText));
        }

        void IPinMappingCtrl.SetStatusText(string statusText)
        {
            SetStatusText(statusText);
        }

        protected void PinmapConnector_MouseMove(object sender, MouseEventArgs e)
        {
            // Hand cursor over a pin, default elsewhere.
            int pinIndex = GetPinIndexUnderMouse();
            if (pinIndex != -1)
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.Default;
            }

            // The tooltip text is only set when the pin under the mouse changes, not on every
            // move.
            if (pinIndex != m_pinIndexLastUnderMouse)
            {
                m_tooltip.SetToolTip(m_pinDrawing, GetPinDisplayText(pinIndex, true));
                m_pinIndexLastUnderMouse = pinIndex;
            }
        }

        protected void SetVoltageStatusText(string format, int mV)
        {
            // Converts millivolts to volts with one decimal and puts it in the format's first
            // placeholder, e.g. 3300 becomes "3.3".
            var voltage = (double)mV / 1000;
            SetStatusText(string.Format(format, voltage.ToString("0.0")));
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape clears the pin tooltip and is marked handled, so it is not processed further
            // by the base class.
            if (keyData == Keys.Escape)
            {
                m_tooltip.SetToolTip(m_pinDrawing, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Graphical Drawing
        /// <summary>
        /// Paints in a fixed order: background, connector outline, the pins, then the selection
        /// outline on top.
        /// </summary>
        private void m_pinDrawing_Paint(object sender, PaintEventArgs args)
        {
            args.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            args.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

            DrawBackground(args.Graphics, new Rectangle(0, 0, m_pinDrawing.Width, m_pinDrawing.Height));
            DrawConnector(args.Graphics, PinDiameterPixels);

            // Draws 20 pins; the loop bound is PinDiameterPixels, which is 20.
            for (int i = 0; i < PinDiameterPixels; i++)
            {
                DrawPin(args.Graphics, i);
            }

            if (SelectedPinIndex != -1)
            {
                DrawSelectPin(args.Graphics, SelectedPinIndex);
            }
        }

        private void DrawBackground(Graphics graphics, Rectangle size)
        {
            using (SolidBrush backBrush = new SolidBrush(BackgroundColour))
            {
                graphics.FillRectangle(backBrush, size);
            }

        }

        /// <summary>
        /// Outline enclosing both pin columns; with a 60 px label it starts at (90, 10), is 55 px
        /// wide and for 20 pins 10 * 5 + 10 * 20 + 5 = 255 px tall.
        /// </summary>
        private void DrawConnector(Graphics graphics, int numPins)
        {
            using (Pen p1 = new Pen(ConnectorColour, ConnectorLineWidthPixels))
            {
                using (Pen p2 = new Pen(BackgroundColour, ConnectorLineWidthPixels))
                {
                    graphics.DrawRectangle(p1,
                        new Rectangle(
                            m_firstColumnInnerCoordinate - XPinPaddingPixels - PinDiameterPixels,
                            YMarginPixels,
                            3 * XPinPaddingPixels + 2 * PinDiameterPixels,
                            (numPins / 2 * YPinPaddingPixels) + (numPins / 2 * PinDiameterPixels) + YPinPaddingPixels));
                    // Draws a background-coloured line over part of the outline's left edge,
                    // between Y 116 and 159, which leaves a gap in it.
                    graphics.DrawLine(p2,
                        m_firstColumnInnerCoordinate - XPinPaddingPixels - PinDiameterPixels,
                        m_connectorGapTop,
                        m_firstColumnInnerCoordinate - XPinPaddingPixels - PinDiameterPixels, m_connectorGapBottom);
                }
            }
        }

        /// <summary>
        /// Dashed outline 2 px outside the pin and label; with a 60 px label, even pins start at X
        /// 115 + 2 - 104 = 13 and odd pins at 118.
        /// </summary>
        private void DrawSelectPin(Graphics graphics, int selectedPin)
        {
            Point origin = new Point();

            // Calculate X coord
            if (selectedPin % 2 == 0)
            {
                origin.X = (m_firstColumnInnerCoordinate + SelectionMarginPixelsX) - m_selectionSize.Width;
            }
            else
            {
                origin.X = m_secondColumnInnerCoordinate - SelectionMarginPixelsX;
            }

            // Calculate Y coord
            origin.Y = ((selectedPin / 2) * (YPinPaddingPixels + PinDiameterPixels)) + YMarginPixels + YPinPaddingPixels - SelectionMarginPixelsY;

            using (Pen selectPen = new Pen(SelectionDashColour, SelectionLineWidthPixels))
            {
                selectPen.DashStyle = SelectionDashStyle;
                // The custom dash style takes its pattern from DashPattern: 4 units drawn, 3
                // skipped.
                selectPen.DashPattern = new float[] { 4.0F, 3.0F, };
                graphics.DrawRectangle(selectPen, new Rectangle(origin, m_selectionSize));
            }

        }

        private void DrawPin(Graphics graphics, int pinIndex)
        {
            Point origin = GetPinOrigin(pinIndex);

            // Grey unless live; in live mode bit pinIndex of m_realPinValues chooses high or low,
            // e.g. values 5 (binary 101) make pins 0 and 2 high.
            Color pinColour = PinColourNotLive;
            if (LiveMode)
            {
                pinColour = (((m_realPinValues >> pinIndex) & 1) == 1) ? PinColourHigh : PinColourLow;
            }
            using (SolidBrush pinBrush = new SolidBrush(pinColour))
            {
                graphics.FillEllipse(pinBrush, new Rectangle(origin.X, origin.Y, PinDiameterPixels, PinDiameterPixels));
            }

            var pinNumberSize = TextRenderer.MeasureText(graphics, (pinIndex + 1).ToString(), m_pinFont);
            // Centres the one-based pin number in the circle, then nudges it 1 px right and down.
            float pinNumberTextStartX = origin.X + ((PinDiameterPixels - pinNumberSize.Width) / 2);
            float pinNumberTextStartY = origin.Y + ((PinDiameterPixels - pinNumberSize.Height) / 2);
            var drawPoint = new Point((int)pinNumberTextStartX + 1, (int)pinNumberTextStartY + 1);
            var pinNumberRect = new Rectangle(drawPoint, pinNumberSize);
            TextRenderer.DrawText(graphics, (pinIndex + 1).ToString(), m_pinFont, pinNumberRect, Color.Black, TextFormatFlags.Default);

            var primaryUsageText = GetPinText(pinIndex);
            var primaryFormatting = TextFormatFlags.EndEllipsis;
            int primaryX;

            // Even pins get right-aligned labels from X 15 ending next to their circle; odd pins
            // get labels starting 40 px past the right circle's left edge.
            if (pinIndex % 2 == 0)
            {
                primaryFormatting |= TextFormatFlags.Right;
                primaryX = XMarginPixels;
            }
            else
            {
                primaryFormatting |= TextFormatFlags.Default;
                primaryX = m_secondColumnInnerCoordinate + PinDiameterPixels + XPinPaddingPixels + XPinToTextGapPixels;
            }

            // Labels are clipped to the widest measured text and end with an ellipsis if longer;
            // the colour comes from the derived class.
            var textPosition = new Rectangle(primaryX, (int)pinNumberTextStartY, m_maxPinUsageTextWidthPixels, TextRenderer.MeasureText(graphics, primaryUsageText, m_pinFont).Height);
            TextRenderer.DrawText(graphics, primaryUsageText, m_pinFont, textPosition, GetPinTextColour(pinIndex), primaryFormatting);

            var pinBorderColour = GetPinBorderColour(pinIndex);
            // Color.Empty from the derived class means no border is drawn for this pin.
            if (pinBorderColour != Color.Empty)
            {
                using (var pen = new Pen(pinBorderColour, 2.0f))
                {
                    graphics.DrawEllipse(pen, new Rectangle(origin.X, origin.Y, PinDiameterPixels, PinDiameterPixels));
                }
            }
        }
        #endregion
    }
}
