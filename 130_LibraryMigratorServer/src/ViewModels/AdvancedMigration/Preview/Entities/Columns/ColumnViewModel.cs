using System.Collections.Generic;
using Melnotro.Controls.Wpf;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities.Columns
{
    /// <summary>
    /// A column of the entity grid: the entity field it shows, its header, its place among the
    /// visible columns (-1 when hidden) and whether its cells can be edited. The builder
    /// methods return the column itself.
    /// </summary>
    public class ColumnViewModel : NotifyPropertyChangedBase
    {
        private int visibleIndex;

        public ColumnViewModel(string fieldName, string viewId, int visibleIndex)
        {
            FieldName = fieldName;
            Header = fieldName;
            ViewId = viewId;
            this.visibleIndex = visibleIndex;
        }

        public string FieldName { get; }

        public string Header { get; private set; }

        /// <summary>
        /// The grid view the column belongs to; column layouts are kept per view.
        /// </summary>
        public string ViewId { get; }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { Set(ref visibleIndex, value); }
        }

        public bool IsEditable { get; private set; }

        /// <summary>
        /// Values offered by the cell editor; empty for free text.
        /// </summary>
        public IList<string> ValueList { get; private set; } = new List<string>();

        public ColumnViewModel AsEditable()
        {
            IsEditable = true;
            return this;
        }

        public ColumnViewModel WithHeader(string header)
        {
            Header = header;
            return this;
        }

        public ColumnViewModel WithValues(IList<string> values)
        {
            ValueList = values;
            return this;
        }

        public ColumnViewModel Build()
        {
            return this;
        }
    }
}
