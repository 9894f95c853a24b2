/*
 * Repository item behind SearchBoxControl that registers the SearchBox editor name with its
 * editor, item, view info and painter types, and supplies CustomViewInfo as the view info.
 */
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;

namespace Melnotro.Controls.Custom
{
    [UserRepositoryItem("RegisterCustomEdit")]
    public class RepositoryItemCustomEdit : DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit
    {
        public const string CustomEditName = "SearchBox";

        static RepositoryItemCustomEdit()
        {
            // Registration runs when the type is first used; SearchBoxControl's static constructor
            // also calls it.
            RegisterCustomEdit();
        }

        public RepositoryItemCustomEdit()
        {

        }

        public override string EditorTypeName => CustomEditName;

        public static void RegisterCustomEdit()
        {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName,
                typeof(SearchBoxControl),
                typeof(RepositoryItemCustomEdit),
                typeof(DevExpress.XtraEditors.ViewInfo.ButtonEditViewInfo),
                new ButtonEditPainter(),
                true, null));
        }

        public override DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo CreateViewInfo()
        {
            return new CustomViewInfo(this);
        }
    }
}
