using System.Collections.Generic;
using System.Linq;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Common
{
    /// <summary>
    /// A vault component type offered for choice, with its full path ("Passive\Resistors") and
    /// its sub-types.
    /// </summary>
    public class AvailableComponentTypeViewModel
    {
        public AvailableComponentTypeViewModel(string name, string fullName, List<AvailableComponentTypeViewModel> children)
        {
            Name = name;
            FullName = fullName;
            Children = children;
        }

        public string Name { get; }

        public string FullName { get; }

        public List<AvailableComponentTypeViewModel> Children { get; }

        public override string ToString()
        {
            return FullName;
        }
    }

    /// <summary>
    /// The vault's component type tree as choice items.
    /// </summary>
    public class AvailableComponentTypesProvider
    {
        private readonly IServerDataProvider serverDataProvider;

        public AvailableComponentTypesProvider(IServerDataProvider serverDataProvider)
        {
            this.serverDataProvider = serverDataProvider;
        }

        public List<AvailableComponentTypeViewModel> GetHierarchy()
        {
            return Convert(serverDataProvider.GetComponentTypes(), null);
        }

        private static List<AvailableComponentTypeViewModel> Convert(IEnumerable<ComponentTypeTreeItem> items, string parentPath)
        {
            return items.Select(item =>
            {
                var fullName = parentPath == null ? item.Name : ComponentTypePathHelper.Concat(new[] { parentPath, item.Name });
                return new AvailableComponentTypeViewModel(item.Name, fullName, Convert(item.Children, fullName));
            }).ToList();
        }
    }

    /// <summary>
    /// A row selected in a grid, as the grid's selection command hands it over.
    /// </summary>
    public class SelectedGridItem
    {
        public SelectedGridItem(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }
}
