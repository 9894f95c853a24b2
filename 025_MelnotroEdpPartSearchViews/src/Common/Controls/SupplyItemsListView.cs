/*
 * List view whose item containers are SupplyItemsListViewItem, which gives each item
 * deferred-selection mouse handling.
 */
using System.Windows;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.PartSearch.Views.Common.Controls
{
    public class SupplyItemsListView : ListView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new SupplyItemsListViewItem();
        }
    }
}
