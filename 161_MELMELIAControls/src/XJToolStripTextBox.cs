using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MELMELIA.Controls
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class XJToolStripTextBox : ToolStripTextBox
    {
        private IContainer components;

        /// <summary>
        /// The toolstrip is pretty fast off the mark when displaying the new saved text, it'll display the new text
        /// when the user switches to another sub-tab
        /// There's not really a need to display the feature manager update saving of feature manager to screen,
        /// we've already updated it when we've modified the text
        /// The test that we want (TestSubTab06 end) will wait for a real on-screen label or textbox, rather than
        /// one that's merely in memory 
        /// Setting this value to 1 second should give enough time for UI repaints elsewhere, and no-one should notice
        /// the change in behaviour as there's no way for the user to access the textbox quicker than that anyway
        /// </summary>

        private readonly Timer m_timer = new Timer();
        /// <summary>
        /// The last text that was reported. FinishedUpdatingText fires only when Text differs from
        /// this value.
        /// </summary>
        private string m_currentlyDisplayedText = string.Empty;

        public XJToolStripTextBox()
        {
            InitializeComponent();
            // The default pause is one second. TimerInterval can change it.
            m_timer.Interval = 1000;
            m_timer.Tick += SubmitCurrentText;
            this.LostFocus += SubmitCurrentText;
        }

        public event EventHandler FinishedUpdatingText;

        [Category("Behavior"), Browsable(true)]
        public int TimerInterval
        {
            set
            {
                m_timer.Interval = value;
            }

            get
            {
                return m_timer.Interval;
            }
        }

        /// <summary> Sets the Text value of the textbox without triggering the FinishedUpdatingText event. </summary>
        public void SetText(string text)
        {
            // The stored text is updated first, so the TextChanged this assignment causes does not
            // report a change when the timer fires.
            m_currentlyDisplayedText = text;
            this.Text = text;
        }

        private void XJToolStripTextBox_TextChanged(object sender, EventArgs e)
        {
            // While ControlUpdater.Updating is set, a text change does not start the timer. A
            // change made then is still reported on the next tick or focus loss if it differs.
            if (!ControlUpdater.Updating)
            {
                // Restarting the timer on every change makes the report wait until typing has
                // paused for one full interval.
                m_timer.Stop();
                m_timer.Start();
            }
        }

        /// <summary>
        /// Runs on a timer tick, on Leave and on LostFocus. The equality check means repeated calls
        /// report a change only once.
        /// </summary>
        private void SubmitCurrentText(object sender, EventArgs e)
        {
            if (!string.Equals(m_currentlyDisplayedText, this.Text))
            {
                m_currentlyDisplayedText = this.Text;
                FinishedUpdatingText?.Invoke(this, EventArgs.Empty);
            }

            m_timer.Stop();
        }

        /// <summary> The component designer's method to initialize component settings.
        /// Declared only as an apparent work-around to because VS's Form Editor
        /// is having issues with parsing this file, and saying it has extra .Resources for this class. </summary>
        private void InitializeComponent()
        {
            this.Leave += SubmitCurrentText;
            this.TextChanged += XJToolStripTextBox_TextChanged;
        }

        /// <summary> The cleanup code for the class. </summary>
        /// <param name="disposing"> Indicates if disposing fully or from software shutdown.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                m_timer.Dispose();
            }

            base.Dispose(disposing);
        }

    } //CLASS
}
