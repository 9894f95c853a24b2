using System.Collections.Generic;
using System.Linq;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities.Columns
{
    /// <summary>
    /// Creates the entity grid's columns. Within one view the columns are shown in the order they
    /// are created; the order a user gave a view's columns is kept for the next build of that view.
    /// </summary>
    public class ColumnViewModelFactory
    {
        private readonly Dictionary<string, List<ColumnViewModel>> viewColumns = new Dictionary<string, List<ColumnViewModel>>();

        public ColumnViewModel Create(string fieldName, string viewId)
        {
            if (!viewColumns.TryGetValue(viewId ?? string.Empty, out var columns))
            {
                columns = new List<ColumnViewModel>();
                viewColumns.Add(viewId ?? string.Empty, columns);
            }

            var previous = columns.FirstOrDefault(i => i.FieldName == fieldName);
            var visibleIndex = previous?.VisibleIndex ?? (columns.Count == 0 ? 0 : columns.Max(i => i.VisibleIndex) + 1);
            var column = new ColumnViewModel(fieldName, viewId, visibleIndex);
            columns.Remove(previous);
            columns.Add(column);
            return column;
        }

        /// <summary>
        /// The component type column offers the types already used by the libraries' components.
        /// </summary>
        public ColumnViewModel CreateComponentTypeColumn(ILibraryMigratorService migrator, string viewId)
        {
            var componentTypes = migrator.GetLibraryListToProcess()
                .SelectMany(library => library.ComponentList)
                .Select(component => component.ComponentTypeName)
                .Where(name => !string.IsNullOrEmpty(name))
                .Distinct()
                .OrderBy(name => name)
                .ToList();
            return Create("ComponentType", viewId).WithHeader("Component Type").AsEditable().WithValues(componentTypes);
        }

        public ColumnViewModel CreateStatusColumn(string viewId)
        {
            return Create("EntityStatus", viewId).WithHeader("Status");
        }
    }
}
