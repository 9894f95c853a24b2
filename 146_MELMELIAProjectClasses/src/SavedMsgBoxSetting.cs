/*
 * XML-serializable record of a remembered message box choice, identified by Id. It stores whether
 * its check box was ticked and which dialog button was selected, if any.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses
{
    [XmlType(TypeName = "MessageBoxSetting")]
    public class SavedMsgBoxSetting
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_checked;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DialogResult? m_selectedButton;

        public string Id
        {
            [DebuggerStepThrough]
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// With DefaultValue(false), the serializer omits Checked when it is false, and an absent
        /// element reads back as false.
        /// </summary>
        [DefaultValue(false)]
        public bool Checked
        {
            [DebuggerStepThrough]
            get { return m_checked; }
            set { m_checked = value; }
        }

        /// <summary>
        /// Nullable, so a setting can exist with no button recorded; null means no stored
        /// selection.
        /// </summary>
        public DialogResult? SelectedButton
        {
            [DebuggerStepThrough]
            get { return m_selectedButton; }
            set { m_selectedButton = value; }
        }

        public SavedMsgBoxSetting() { }
        public SavedMsgBoxSetting(string id)
        {
            Id = id;
        }
    }
}
