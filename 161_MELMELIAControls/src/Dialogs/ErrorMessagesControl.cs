/*
 * Shows an optional headline message above a list of error objects. Setting Message hides the
 * headline panel when the text is empty. Populate records the gap between the panel and its
 * rich-text label before filling the list. The label's resize handler uses that gap to fit the
 * panel height to the text.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using MELMELIA.Errors;

namespace MELMELIA.Controls.Dialogs
{
    public partial class ErrorMessagesControl : UserControl
    {
        private List<ErrorBase> m_messages;
        private int m_panelMessageHeightDifference;

        public string Message
        {
            get { return m_labelMessage.Text; }
            set
            {
                // A null value is stored as an empty string, so the getter never returns null.
                m_labelMessage.Text = value ?? "";
                m_panelMessage.Visible = !string.IsNullOrEmpty( value );
            }
        }

        public IList<ErrorBase> Errors
        {
            // Exposes the list captured by the last Populate call as a read-only view.
            get { return m_messages.AsReadOnly(); }
        }

        public ErrorMessagesControl()
        {
            InitializeComponent();
            Message = "";
        }

        public void Populate( string mainMessage, IEnumerable<ErrorBase> messages )
        {
            // An empty or null mainMessage keeps the current headline instead of clearing it.
            if( !string.IsNullOrEmpty( mainMessage ) )
            {
                Message = mainMessage;
            }
            // With the designer sizes this is 28 - 14 = 14, which matches the panel's top and
            // bottom padding of 7 each.
            m_panelMessageHeightDifference = m_panelMessage.Height - m_labelMessage.Height;
            m_messages = new List<ErrorBase>( messages );
            m_extendedListBox.ClearItems();
            foreach( ErrorBase message in messages )
            {
                m_extendedListBox.AddItem( message );
            }
        }

        private void m_labelMessage_ContentsResized( object sender, ContentsResizedEventArgs e )
        {
            // Grows or shrinks the panel so the label's new text height plus the stored gap fits
            // exactly.
            m_panelMessage.Height = e.NewRectangle.Height + m_panelMessageHeightDifference;
        }
    }
}
