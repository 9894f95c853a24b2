/*
 * One-way converter that returns true only for a tree node of type MatingPair whose name ends with
 * MatingPair.TemporaryMateCaption. It returns false for anything else, including null or non-node
 * values, and ConvertBack leaves the source unchanged.
 */
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.Parts.Matings;
using System;
using System.Windows.Data;

namespace CSharpPlugin.DocumentPanel
{
    class TemporaryMateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            DocumentTreeItemBase dataContext = value as DocumentTreeItemBase;

            if (dataContext != null &&
                dataContext.TreeDataModelItem.NodeType == TreeViewPanelItem.Type.MatingPair && 
                dataContext.TreeDataModelItem.Name.EndsWith(MatingPair.TemporaryMateCaption))
            {
                return true;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
