/*
 * Extends the grid's edit-form manager so that each edit-form cell gets an editor template picked
 * by a template selector. The selector comes from the grid column with the same field name, or
 * else from EditorTemplateSelector. The cell's EditorTemplate setter is not public, so it is
 * fetched once by reflection in the constructor and invoked for each cell. The manager also raises
 * InlineFormClosed before the base close handling runs.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.EditForm;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    public class EditFormManagerEx : EditFormManager, IEditFormManager
    {
        private readonly MethodInfo editFormCellDataEditorTemplateSetter;

        public EditFormManagerEx(ITableView view) : base(view)
        {
            this.editFormCellDataEditorTemplateSetter = typeof(DevExpress.Xpf.Grid.EditForm.EditFormCellData).GetProperty("EditorTemplate").GetSetMethod(true);
        }

        internal DataTemplateSelector EditorTemplateSelector { get; set; }
        public event EventHandler<InlineFormClosedEventArgs> InlineFormClosed;

        protected override EditFormRowData CreateEditFormData()
        {
            var editFormData = base.CreateEditFormData();
            foreach(var editFormCellData in editFormData.EditFormCellData.OfType<EditFormCellData>())
            {
                // A column's CellTemplateSelector takes precedence over the manager-wide selector.
                // Cells with neither keep the template the base implementation gave them.
                var editorTemplateSelector = GetColumn(editFormCellData)?.CellTemplateSelector ?? EditorTemplateSelector;
                if (editorTemplateSelector != null)
                {
                    var editorTemplate = editorTemplateSelector.SelectTemplate(editFormCellData, View);
                    editFormCellDataEditorTemplateSetter.Invoke(editFormCellData, new object[] { editorTemplate });
                }
            }
            return editFormData;
        }

        private ColumnBase GetColumn(EditFormCellData editFormCellData)
        {
            var gctrl = View.DataControl as GridControl;
            // Columns are read only from a GridControl. For any other data control this returns
            // null, so the manager-wide selector applies.
            if (gctrl == null)
                return null;
            return gctrl.Columns.Where(x => x.FieldName == editFormCellData.FieldName).FirstOrDefault();
        }

        public new void OnInlineFormClosed(bool success)
        {
            // Subscribers are notified before the base handling runs.
            InlineFormClosed?.Invoke(this, new InlineFormClosedEventArgs(success));
            base.OnInlineFormClosed(success);
        }
    }
}
