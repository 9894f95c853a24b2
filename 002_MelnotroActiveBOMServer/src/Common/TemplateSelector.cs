/*
 * Picks a grid cell template from the runtime type of an edit cell's value. The first
 * CellValueDependedTemplate whose ValueType accepts that type wins, so list order matters when
 * entries overlap; an object entry placed before a string entry hides it. Cells that are not edit
 * cells, or whose value is null, get null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Melnotro.ActiveBOM.Server.Common
{
    public class CellValueDependedTemplate
    {
        public Type ValueType { get; set; }
        public DataTemplate Template { get; set; }
    }

    public class GridCellTypeBasedTemplateSelector : DataTemplateSelector
    {
        public class TemplateCollection : System.Collections.ObjectModel.ObservableCollection<DataTemplate> { }

        public List<CellValueDependedTemplate> Templates { get; } = new List<CellValueDependedTemplate>();

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var cellValueType = (item as EditGridCellData)?.Value?.GetType();
            if (cellValueType == null)
                return null;

            var result = Templates.FirstOrDefault(t => t.ValueType.IsAssignableFrom(cellValueType));
            return result?.Template;
        }
    }
}
