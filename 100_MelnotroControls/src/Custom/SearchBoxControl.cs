/*
 * ButtonEdit subclass bound to the SearchBox registration, with a view info that paints the
 * empty-value prompt in the same fore color as typed text.
 */
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Drawing;

namespace Melnotro.Controls.Custom
{
    public class SearchBoxControl : ButtonEdit
    {
        static SearchBoxControl()
        {
            RepositoryItemCustomEdit.RegisterCustomEdit();
        }

        public override string EditorTypeName { get { return RepositoryItemCustomEdit.CustomEditName; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemCustomEdit Properties { get { return base.Properties as RepositoryItemCustomEdit; } }
    }

    public class CustomViewInfo : ButtonEditViewInfo
    {
        public CustomViewInfo(RepositoryItem item) : base(item)
        {
        }

        protected override System.Drawing.Color NullValuePromptForeColor
        {
            // Uses the owner editor's Appearance.ForeColor, which SearchEdit's TextColor sets, so
            // the prompt follows that color.
            get { return OwnerEdit.Properties.Appearance.ForeColor; }
        }
    }
}
