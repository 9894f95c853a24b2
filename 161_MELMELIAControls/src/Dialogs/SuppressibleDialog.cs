/*
 * Base for dialogs the user can stop seeing by ticking a checkbox. The constructor reads the
 * stored ticked state from the manager. ShowDialog shows the form unless that state is set and a
 * checkbox is enabled. If it shows the form, it saves the result when the box is ticked. When the
 * dialog is skipped, ShowDialog returns the stored or default result without displaying anything.
 * Suppression only takes effect once a subclass assigns CheckBox.
 */
using CommonCS.Extensions;
using CommonCS.Extensions.Meta;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Common.Utility;
using MELMELIA.Controls.Settings;
using MELMELIA.Reflection;

namespace MELMELIA.Controls.Dialogs
{
    [TypeDescriptionProvider( typeof( ConcreteClassProvider ) )]
    [ConcreteClass( typeof( ConcreteSuppressibleDialog ) )]
    public abstract class SuppressibleDialog : XJDialog
    {
        private CheckBox m_checkBox;
        private readonly ISuppressibleDialogManager m_manager;

        private bool m_checked;
        private bool m_checkBoxEnabled;

        public CheckBox CheckBox
        {
            get { return m_checkBox; }

            set
            {
                m_checkBox = value;

                if( m_checkBox != null )
                {
                    // Assigning a checkbox makes it visible and restores the tick read from
                    // storage.
                    CheckBoxEnabled = true;
                    m_checkBox.Checked = m_checked;
                }
            }
        }

        public bool CheckBoxEnabled
        {
            get { return m_checkBoxEnabled; }

            set
            {
                // While no checkbox is assigned, this setter is ignored, so CheckBoxEnabled stays
                // false and the dialog always shows.
                if( CheckBox != null )
                {
                    m_checkBoxEnabled = value;
                    CheckBox.Visible = value;
                }
            }
        }

        public SuppressibleDialog( IXJFormSettings formSettings, ISuppressibleDialogManager manager )
            : base( formSettings )
        {
            m_manager = manager;

            // A null manager, as in the designer-only subclass, leaves m_checked false, so the
            // dialog is never skipped.
            if( m_manager != null )
            {
                InitialiseCheckBoxState();
            }
        }

        public new DialogResult ShowDialog()
        {
            return ShowDialog( null );
        }

        public new DialogResult ShowDialog( IWin32Window owner )
        {
            DialogResult result;

            // Skipping needs both conditions, for example a stored tick but no checkbox assigned
            // still shows the form.
            if( !m_checked || !CheckBoxEnabled )
            {
                result = base.ShowDialog( owner );

                // Cancel and None are not stored, so closing that way never records a result or a
                // suppression.
                if( result != DialogResult.Cancel && result != DialogResult.None )
                {
                    SaveCheckedStateAndResult( result );
                }
            }
            else
            {
                // Returned as-is when the dialog is skipped: the remembered result, else the
                // DialogDescription attribute's DefaultResult.
                result = GetSuppressedResult();
            }
            return result;
        }

        private DialogResult GetSuppressedResult()
        {
            DialogDescriptionAttribute attribute = this.GetType().GetAttribute<DialogDescriptionAttribute>();
            DialogResult defaultResult = attribute.DefaultResult;

            SuppressibleDialogSetting suppressibleSetting = m_manager.Get( GetType() );
            // A setting that is ticked but has no stored result falls back to the attribute's
            // DefaultResult.
            DialogResult suppressResult = suppressibleSetting.PreviousResult ?? defaultResult;

            return suppressResult;
        }

        private void SaveCheckedStateAndResult( DialogResult result )
        {
            // An unticked box writes nothing, so an existing stored setting is left as it is.
            if( m_manager != null && CheckBox != null && CheckBox.Checked )
            {
                SuppressibleDialogSetting setting = m_manager.Get( GetType() );
                setting.Checked = CheckBox.Checked;
                setting.PreviousResult = result;
                m_manager.Save();
            }
        }

        /// <summary>
        /// The state is read once here, so later changes to the store do not affect this instance.
        /// </summary>
        private void InitialiseCheckBoxState()
        {
            SuppressibleDialogSetting setting = m_manager.Get( GetType() );
            m_checked = setting.Checked;
        }
    }

    /// <summary>
    /// Gives the abstract dialog a constructible type, with null-object form settings and no
    /// manager, so suppression is never active.
    /// </summary>
    internal class ConcreteSuppressibleDialog : SuppressibleDialog
    {
        public ConcreteSuppressibleDialog()
            : base( new NullXJFormSettings(), null )
        { }
    }
}
