using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MELMELIA.Controls.ToolStrips
{
    /// <summary>
    /// Text box for use in toolstrips. This will only update the current text
    /// when the edit box loses focus or a set amount of time has elapsed
    /// since the last text change.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class XJToolStripTextBox : ToolStripTextBox
    {
        /// <summary>
        /// Duration between key presses, before the updated text should be pushed out. Defaults to 1 second.
        /// </summary>
        [Category("Behavior"), Browsable(true)]
        public int TimerInterval
        {
            get => m_timer.Interval;
            set => m_timer.Interval = value;
        }

        private IContainer components;
        private readonly Timer m_timer = new Timer();
        private string m_currentlyDisplayedText = "";

        public XJToolStripTextBox()
        {
            InitializeComponent();

            m_timer.Interval = 1000; // Default to 1 second
            m_timer.Tick += SubmitCurrentText;
            // LostFocus and Leave (wired in InitializeComponent) both submit; the string
            // comparison keeps a double submit from raising the event twice.
            LostFocus += SubmitCurrentText;
        }

        /// <summary>
        /// Invoked after the text has been updated in response to an edit.
        /// </summary>
        public event EventHandler FinishedUpdatingText;

        public void SetText(string text)
        {
            // The new text becomes the committed value first, so the TextChanged that follows
            // cannot later be reported as a user edit.
            m_currentlyDisplayedText = text;
            Text = text;
        }

        private void XJToolStripTextBox_TextChanged(object sender, EventArgs e)
        {
            // Programmatic updates made while ControlUpdater.Updating is set do not restart the
            // timer, so they never raise FinishedUpdatingText on their own.
            if (ControlUpdater.Updating) return;
            // Stop then Start restarts the countdown, so the text is only submitted after
            // TimerInterval milliseconds with no further edits.
            m_timer.Stop();
            m_timer.Start();
        }

        private void SubmitCurrentText(object sender, EventArgs e)
        {
            // Both the timer tick and focus loss land here, so a submit that follows another with
            // no change in between raises nothing.
            if (!string.Equals(m_currentlyDisplayedText, Text /* New text */))
            {
                m_currentlyDisplayedText = Text;

                FinishedUpdatingText?.Invoke(this, EventArgs.Empty);
            }

            // Stopped on every path so that a focus-loss submit cancels any pending tick.
            m_timer.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                m_timer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.Leave += new System.EventHandler(SubmitCurrentText);
            this.TextChanged += new System.EventHandler(XJToolStripTextBox_TextChanged);
        }

        #endregion
    }
}
