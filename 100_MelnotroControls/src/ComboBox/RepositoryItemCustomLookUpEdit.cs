/*
 * Repository item for CustomLookUpEdit that registers the editor name with the DevExpress editor
 * registry and limits the drop-down rows.
 */
using System.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;

namespace Melnotro.Controls.ComboBox
{
    [UserRepositoryItem("RegisterCustomLookUpEdit")]
    public class RepositoryItemCustomLookUpEdit : DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit
    {
        public const string CustomEditName = "CustomLookUpEdit";

        static RepositoryItemCustomLookUpEdit()
        {
            RegisterMyLookUpEdit();
        }

        public RepositoryItemCustomLookUpEdit()
        {
            // DropDownRows becomes an upper bound, so a list with fewer items shows a shorter
            // popup.
            UseDropDownRowsAsMaxCount = true;
        }
        
        public override string EditorTypeName => CustomEditName;

        /// <summary>
        /// Maps the editor name to the editor, repository item, view info and painter types; both
        /// this class's static constructor and CustomLookUpEdit's call it.
        /// </summary>
        public static void RegisterMyLookUpEdit()
        {
            Image Image = null; 
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName, 
                typeof(CustomLookUpEdit), typeof(RepositoryItemCustomLookUpEdit), 
                typeof(DevExpress.XtraEditors.ViewInfo.LookUpEditViewInfo), 
                new ButtonEditPainter(), true, Image));
        }
    }
}
