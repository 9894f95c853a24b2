/*
 * Chooses which editor template WPF shows for a filter value by reading the item's edit type: Text
 * and Combobox map straight to their templates, and Custom maps to the category template only for
 * a CategoryFilterViewModel. The three template properties must be assigned before selection runs,
 * since an unassigned one is returned as null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents;

namespace Melnotro.Edp.ComponentSearch.View.Views.FindSimilarComponents
{
    public class FilterValueEditorDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TextValueEditorTemplate { get; set; }

        public DataTemplate ComboboxValueEditorTemplate { get; set; }

        public DataTemplate CategoryValueEditorTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item yields no template rather than an exception.
            if (item == null)
            {
                return null;
            }
            if (item is IValueEditor valueEditor)
            {
                switch (valueEditor.ValueEditType)
                {
                    case ValueEditType.Text:
                        return TextValueEditorTemplate;
                    case ValueEditType.Combobox:
                        return ComboboxValueEditorTemplate;
                    case ValueEditType.Custom:
                        if (item is CategoryFilterViewModel)
                        {
                            return CategoryValueEditorTemplate;
                        }
                        // A Custom item that is not a category filter leaves the switch and
                        // reaches the NotSupportedException below, as does any item that is not an
                        // IValueEditor.
                        break;
                    default:
                        // Any edit type without a case here is rejected.
                        throw new ArgumentOutOfRangeException();
                }
            }
            throw new NotSupportedException();
        } 
    }
}
