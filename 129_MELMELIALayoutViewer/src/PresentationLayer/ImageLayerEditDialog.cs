/*
 * Acts as an image layer edit dialog that changes no layer itself: each button, numeric box and
 * track bar handler only raises a public event, and subscribers read the typed angle and move
 * amount through properties. Right after the designer builds the controls, the constructor records
 * their starting values as defaults. Reset writes those defaults back, and each scale handler
 * reports the new and previous value of its axis. Fit-to-bounds progress is pushed back in through
 * SetFitToBoundsText, and OK raises SaveClick before the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.LayoutViewer.BusinessLayer;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    internal partial class ImageLayerEditDialog : XJDialog
    {
        /// <summary>
        /// Defaults read from the designer-set controls (angle text "90", both scales 1), which
        /// Reset writes back.
        /// </summary>
        private string m_defaultAngle;
        private decimal m_defaultXScale;
        private decimal m_defaultYScale;

        /// <summary>
        /// Last value reported for each scale axis, so every change event can carry both the old
        /// and the new scale.
        /// </summary>
        private decimal m_previousXScale;
        private decimal m_previousYScale;

        /// <summary>
        /// The getter reports only the X box's increment; the setter keeps both axes in step.
        /// </summary>
        public decimal LayerScaleIncrement
        {
            get
            {
                return m_scaleNumericX.Increment;
            }
            set
            {
                m_scaleNumericX.Increment = value;
                m_scaleNumericY.Increment = value;
            }
        }

        public ImageLayerEditDialog(IFormLayoutSettings formSettings, decimal incrementSize) : base(formSettings)
        {
            // GetDefaultValues must run after InitializeComponent, or it would record the
            // controls' values before the designer sets them.
            InitializeComponent();
            GetDefaultValues();
            // Changing Increment does not change Value, so this raises no scale event.
            m_scaleNumericX.Increment = incrementSize;
            m_scaleNumericY.Increment = incrementSize;
        }

        private void GetDefaultValues()
        {
            m_defaultAngle = m_angleTextBox.Text;
            m_defaultXScale = m_scaleNumericX.Value;
            m_defaultYScale = m_scaleNumericY.Value;

            m_previousXScale = m_defaultXScale;
            m_previousYScale = m_defaultYScale;
        }

        /// <summary>
        /// Writing Value raises ValueChanged only when it differs. For example, X at 1.5 raises
        /// ScaleXValueChanged with new 1 and previous 1.5, while an axis already at 1 raises
        /// nothing.
        /// </summary>
        public void SetDefaultScaleValues()
        {
            m_scaleNumericX.Value = m_defaultXScale;
            m_scaleNumericY.Value = m_defaultYScale;
        }


        private void SetDefaultValues()
        {
            m_angleTextBox.Text = m_defaultAngle;
            SetDefaultScaleValues();
        }


        // Used for changing the layer scale
        public event EventHandler<ImageScaleEventArgs> ScaleXValueChanged;
        public event EventHandler<ImageScaleEventArgs> ScaleYValueChanged;

        private void m_scaleNumericX_ValueChanged(object sender, EventArgs e)
        {
            // The args are built before the stored value is updated, so they carry the previous
            // scale; swapping these two lines would make old and new equal.
            ImageScaleEventArgs args = new ImageScaleEventArgs(m_scaleNumericX.Value, m_previousXScale);

            m_previousXScale = m_scaleNumericX.Value;
            ScaleXValueChanged?.Invoke(sender, args);
        }

        private void m_scaleNumericY_ValueChanged(object sender, EventArgs e)
        {
            ImageScaleEventArgs args = new ImageScaleEventArgs(m_scaleNumericY.Value, m_previousYScale);

            m_previousYScale = m_scaleNumericY.Value;
            ScaleYValueChanged?.Invoke(sender, args);
        }

        // Used to move the layer around
        public event EventHandler LeftClick;
        public event EventHandler RightClick;
        public event EventHandler UpClick;
        public event EventHandler DownClick;

        private void m_leftButton_Click(object sender, EventArgs e)
        {
            LeftClick?.Invoke(sender, e);
        }

        private void m_rightButton_Click(object sender, EventArgs e)
        {
            RightClick?.Invoke(sender, e);
        }

        private void m_upButton_Click(object sender, EventArgs e)
        {
            UpClick?.Invoke(sender, e);
        }

        private void m_downButton_Click(object sender, EventArgs e)
        {
            DownClick?.Invoke(sender, e);
        }

        public float TranslateAmount
        {
            get
            {
                return GetFloatFromTextBox(m_translateAmountTextBox);
            }
        }

        public float RotationAngle
        {
            get
            {
                return GetFloatFromTextBox(m_angleTextBox);
            }
        }

        /// <summary>
        /// On a parse failure the box is emptied and 0 is returned. For example, "abc" yields 0 and
        /// an empty box, so the next read also returns 0 until the user types a number. Parsing
        /// follows the current culture.
        /// </summary>
        private static float GetFloatFromTextBox(TextBox textBox)
        {
            float result;

            if (float.TryParse(textBox.Text, out result))
            {
                return result;
            }

            textBox.Clear();
            return 0;
        }


        public event EventHandler FlipHorizontalClick;
        public event EventHandler FlipVerticalClick;

        private void m_flipHorizontalButton_Click(object sender, EventArgs e)
        {
            FlipHorizontalClick?.Invoke(sender, e);
        }

        private void m_flipVerticalButton_Click(object sender, EventArgs e)
        {
            FlipVerticalClick?.Invoke(sender, e);
        }

        public event EventHandler RotateClockwiseClick;
        public event EventHandler RotateAntiClockwiseClick;

        private void m_rotateClockwise_Click(object sender, EventArgs e)
        {
            RotateClockwiseClick?.Invoke(sender, e);
        }

        private void m_rotateAntiClockwiseButton_Click(object sender, EventArgs e)
        {
            RotateAntiClockwiseClick?.Invoke(sender, e);
        }


        public event EventHandler StartFitToBoundsClick;

        private void m_fitToBoundsButton_Click(object sender, EventArgs e)
        {
            StartFitToBoundsClick?.Invoke(sender, e);
        }

        /// <summary>
        /// An empty or null step hides the step label. The colour applies only to that label, and
        /// the text is always replaced.
        /// </summary>
        public void SetFitToBoundsText(string text, Color colour, string step)
        {
            //Add step number to the window and change to corresponding colour
            if (string.IsNullOrEmpty(step))
            {
                m_fitToBoundsStepNumber.Visible = false;
            }
            else
            {
                m_fitToBoundsStepNumber.Visible = true;
                m_fitToBoundsStepNumber.Text = step;
                m_fitToBoundsStepNumber.ForeColor = colour;
            }

            m_fitBoundsText.Text = text;
        }

        public event EventHandler ResetClick;

        private void m_resetButton_Click(object sender, EventArgs e)
        {
            // Angle and scale are restored before ResetClick fires, so any scale events come first
            // and ResetClick subscribers read the default angle. The move amount and opacity are
            // left as they are.
            SetDefaultValues();
            ResetClick?.Invoke(sender, e);
        }

        public event EventHandler SaveClick;

        private void m_saveButton_Click(object sender, EventArgs e)
        {
            // Subscribers run while the form is still open. Cancel closes without raising any
            // event.
            SaveClick?.Invoke(sender, e);
            Close();
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void CloseButtonFocus()
        {
            //Need to do this otherwise the reset button will be selected
            m_cancelButton.Focus();
        }

        public bool ResetButtonEnabled
        {
            get
            {
                return m_resetButton.Enabled;
            }
            set
            {
                m_resetButton.Enabled = value;
            }
        }

        public bool SaveButtonEnabled
        {
            get
            {
                return m_saveButton.Enabled;
            }
            set
            {
                m_saveButton.Enabled = value;
            }
        }

        public int OpacityTrackBarValue
        {
            get
            {
                return m_opacityTrackbar.Value;
            }
            // TrackBar throws on values outside its 0 to 255 range. Setting the value from code
            // does not raise Scroll, so no OpacityTrackBarScroll follows.
            set
            {
                m_opacityTrackbar.Value = value;
            }
        }

        public event EventHandler<ValueEventArgs<float>> OpacityTrackBarScroll;

        private void m_opacityTrackbar_Scroll(object sender, EventArgs e)
        {
            // The raw 0 to 255 integer is passed on as a float without scaling.
            ValueEventArgs<float> args = new ValueEventArgs<float>(m_opacityTrackbar.Value);

            OpacityTrackBarScroll?.Invoke(sender, args);
        }
    }
}
