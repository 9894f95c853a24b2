using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.MsgBox;
using MELMELIA.Controls.Settings;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Abstract class for Suppressed Dialogs
    /// <para>
    /// Use in conjunction with a CheckBox object and IMessageBoxManager manager to suppress future shows<br/>
    /// Pass in manager on construct after call to base constructor
    /// Pass in a sticky settings key so the state can be persisted in the <see cref="XJSettings"/> file
    /// All sticky keys must be unique
    /// </para>
    /// <para>
    /// Check CheckBoxEnabled flag to ascertain whether suppression is possible
    /// If using a checkbox the layout must be manually adjusted in simple designer view as it varies on a case by case basis
    /// </para>
    /// <para>
    /// Within this class opt to use IShowable => ShowDialog() when you need to manually deal with the suppression state <br/>
    /// Opt to wrap in ShowHelper.Show() when you don't need to manually determine the result e.g. <br/>
    /// - "var result = showableDialog.ShowDialog()" = Always shows and doesn't save suppression state
    /// - "var result = ShowHelper.Show(showableDialog, false)" = Never shows if currently suppressed
    /// - "var result = ShowHelper.Show(showableDialog, true)" = Always shows and doesn't save suppression state
    /// - "var result = ShowHelper.Show(showableDialog)" = Shows when not suppressed
    /// </para>
    /// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteSuppressibleDialog))]
    public abstract class SuppressibleDialog : XJDialog
    {
        private readonly string m_settingsKey;
        private readonly IMessageBoxManager m_manager;
        private bool m_checked;
        private bool m_checkBoxEnabled;
        private CheckBox m_checkBox;

        public CheckBox CheckBox
        {
            get => m_checkBox;
            set
            {
                m_checkBox = value;

                // Assigning a checkbox turns suppression on and shows the box ticked as persisted.
                // Assigning null leaves CheckBoxEnabled as it was.
                if (m_checkBox != null)
                {
                    CheckBoxEnabled = true;
                    m_checkBox.Checked = m_checked;
                }
            }
        }

        public bool CheckBoxEnabled
        {
            get => m_checkBoxEnabled;
            set
            {
                // Without a checkbox the value is ignored, so CheckBoxEnabled stays false.
                if (CheckBox != null)
                {
                    m_checkBoxEnabled = value;
                    CheckBox.Visible = value;
                }
            }
        }

        protected DialogResult DefaultResult { get; set; } = DialogResult.OK;

        protected SuppressibleDialog(string settingsKey, IFormLayoutSettings formSettings, IMessageBoxManager manager)
            : base(formSettings)
        {
            m_settingsKey = settingsKey;
            m_manager = manager;

            // With a null manager no stored state is read and m_checked stays false. The state is
            // read only here, so saving later does not suppress a second show of the same
            // instance.
            if (m_manager != null)
            {
                InitialiseCheckBoxState();
            }
        }

        /// <summary>
        /// Always shows and never saves the suppression state. IShowable overload
        /// </summary>
        /// <see cref="SuppressibleDialog">See summary</see>
        public new DialogResult ShowDialog() => ShowDialog(null);

        /// <summary>
        /// Shows the dialog and also saves the suppression state and result.
        /// </summary>
        /// <see cref="SuppressibleDialog">See summary</see>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            // ShowDialog is hidden with new, so calls made through a Form or XJDialog reference skip
            // this logic.
            DialogResult result;

            // The dialog is shown unless the stored state is ticked and a checkbox is enabled.
            if (!m_checked || !CheckBoxEnabled)
            {
                result = base.ShowDialog(owner);

                // Cancel and None are never stored, so cancelling or closing cannot make the
                // dialog suppress itself.
                if (result != DialogResult.Cancel && result != DialogResult.None)
                {
                    SaveCheckedStateAndResult(result);
                }
            }
            else
            {
                // When suppressed, this is returned as is: the stored button, or DefaultResult if
                // none was stored.
                result = GetSuppressedResult();
            }

            return result;
        }

        private DialogResult GetSuppressedResult()
        {
            IMessageBoxCheckStateProvider settings = GetSettings();

            return settings.SelectedButton ?? DefaultResult;
        }

        private void SaveCheckedStateAndResult(DialogResult result)
        {
            // Only a ticked box writes settings. An unticked box leaves any stored state and
            // button as they were.
            bool checkBoxChecked = CheckBox?.Checked ?? false;

            if (checkBoxChecked && m_manager != null)
            {
                IMessageBoxCheckStateProvider settings = GetSettings();
                settings.Checked = CheckBox.Checked;
                settings.SelectedButton = result;
            }
        }

        /// <summary>
        /// Gets the state from the key and sets m_checked
        /// </summary>
        private void InitialiseCheckBoxState()
        {
            IMessageBoxCheckStateProvider settings = GetSettings();
            m_checked = settings.Checked;
        }

        private IMessageBoxCheckStateProvider GetSettings()
        {
            return m_manager.GetStickyStateProvider(m_settingsKey, PopupWindowType.MelmeLiaAlertBox);
        }
    }

    /// <summary>
    /// This is the concrete type named by the ConcreteClass attribute. Its null manager means no
    /// sticky state is read at construction.
    /// </summary>
    internal class ConcreteSuppressibleDialog : SuppressibleDialog
    {
        public ConcreteSuppressibleDialog() : base("ConcreteSuppressibleDialog", new NullFormLayoutSettings(), null)
        {
        }
    }
}
