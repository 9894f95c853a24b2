/*
 * Column contract: headers, field name, content type, edit mask, per-row editability, a settable
 * width, a Binding factory and a DataSourceChanged event.
 */
using System;
using System.Windows.Data;

namespace Melnotro.ActiveBOM.Server.Columns.Core
{
    public interface IColumn
    {
        string ParentHeader { get; }
        bool PreventSplittingParent { get; }
        string Header { get; }
        string FiledName { get; }
        Binding CreateDataSource();
        ColumnContentType ContentType { get; }
        String EditMaskRegexp { get; }
        bool IsEditableFor(object row);

        double? Width { get; set; }

        event EventHandler DataSourceChanged;
    }
}
