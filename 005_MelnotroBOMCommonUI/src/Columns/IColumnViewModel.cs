/*
 * Contract for one column's view model: name, alias, visibility, width, read-only source, and
 * per-property edit permission.
 */
using DevExpress.Mvvm;

namespace Melnotro.BOM.Common.UI.Columns
{
    public interface IColumnViewModel
    {
        string Name { get; set; }
        string Alias { get; set; }
        bool Visible { get; set; }
        double Width { get; set; }
        BomColumnSource Source { get; }

        bool AllowEditingProperty(string propertyName);
    }
}
