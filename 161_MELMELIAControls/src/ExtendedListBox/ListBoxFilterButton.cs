/*
 * A checkable tool strip button whose text shows a base label followed by item counts.
 * UpdateCounter stores the showing and total counts, and setting Enabled also rebuilds the text
 * from them. When the button is unchecked, or both counts match, only the total appears; otherwise
 * the text reads as shown-of-total.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.Controls.ExtendedListBox
{
    public class ListBoxFilterButton : ToolStripButton
    {
        /// <summary>
        /// For example, BaseText "Errors" with 3 shown of 10 gives "Errors (3 of 10)".
        /// </summary>
        private const string FilteredDisplayFormat = "{0} ({1} of {2})";
        private const string AllDisplayFormat = "{0} ({1})";
        private IContainer components = null;

        private int m_showingCount;
        private int m_totalCount;

        public override bool Enabled
        {
            get => base.Enabled;
            set { base.Enabled = value; UpdateCountIndicator(); }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public string BaseText { get; set; }


        public ListBoxFilterButton()
        {
            InitializeComponent();

            // Each click toggles Checked, which chooses between the two text formats.
            CheckOnClick = true;
            UpdateCountIndicator();
        }

        /// <summary>
        /// Update the button text to reflect the number of items being displayed.
        /// </summary>
        public void UpdateCounter((int showingCount, int totalCount) scores)
        {
            m_showingCount = scores.showingCount;
            m_totalCount = scores.totalCount;
            UpdateCountIndicator();
        }

        // Update the running counter in the display text, if Enabled also display the number of unfiltered matching items
        private void UpdateCountIndicator()
        {
            // While disabled, the shown count is reported as zero, so a checked button with
            // differing counts reads "0 of total".
            var showingCount = Enabled ? m_showingCount : 0;
            Text = ShouldDisplayJustTotal
                ? string.Format(AllDisplayFormat, BaseText, m_totalCount)
                : string.Format(FilteredDisplayFormat, BaseText, showingCount, m_totalCount);
        }

        /// <summary>
        /// When unchecked, the total alone is shown, whatever the showing count.
        /// </summary>
        private bool ShouldDisplayJustTotal => m_showingCount == m_totalCount || !Checked;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
