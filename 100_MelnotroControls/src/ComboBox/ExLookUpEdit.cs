/*
 * Wraps a CustomLookUpEdit in the rounded base control, forwarding its value, change event and
 * properties, and gives the base class the inner editor's back color and 2 pixels of padding on
 * each side.
 */
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace Melnotro.Controls.ComboBox
{
    public partial class ExLookUpEdit : Custom.BaseRoundedEdit
    {
        public ExLookUpEdit()
        {
            InitializeComponent();
        }

        public RepositoryItemLookUpEdit Properties => lookUpEdit.Properties;

        public object EditValue
        {
            get { return lookUpEdit.EditValue; }
            set { lookUpEdit.EditValue = value; }
        }

        /// <summary>
        /// Handlers attach directly to the inner editor, so the sender they receive is the inner
        /// lookUpEdit, not this wrapper.
        /// </summary>
        public event System.EventHandler EditValueChanged
        {
            add { lookUpEdit.EditValueChanged += value; }
            remove { lookUpEdit.EditValueChanged -= value; }
        }

        protected override Color GetControlColor()
        {
            return lookUpEdit.BackColor;
        }

        protected override int GetLeftRightPadding()
        {
            return 2;
        }

        protected override int GetTopBottomPadding()
        {
            return 2;
        }
    }
}
