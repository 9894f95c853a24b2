/*
 * Builds the column view models of the found-parts grid and stores each column's visibility, order
 * and width in the settings manager, under keys made from the category ID and the column name.
 * BuildGridColumns yields five fixed columns, then one parameter column per name in the grouping
 * built from the found parts. It reads each column's stored values and then lets the previous
 * column set's visibility override them by column ID. UpdateColumns and SaveColumnSettings write
 * the values back and save the settings.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Settings;
using Melnotro.Edp.PartSearch.Views.Common;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid.Columns
{
	/// <summary>
	/// Builds columns collection from received <see cref="FoundPartViewModel"/> collection and <see cref="ParameterGrouping"/>.
	/// </summary>
	internal class ColumnSetManager
	{
		public ColumnSetManager(ISettingsManager settingsManager)
		{
			this.settingsManager = settingsManager;
		}

		public ObservableCollectionEx<ColumnViewModel> BuildGridColumns(string categoryId, IReadOnlyCollection<ColumnViewModel> previousColumnsSet, IEnumerable<FoundPartViewModel> foundParts, ParameterGrouping parameterGrouping)
		{
			// EnumerateColumns is an iterator, so its settings reads run only when it is
			// enumerated.
			var columnsSet = new ObservableCollectionEx<ColumnViewModel>(EnumerateColumns(categoryId, foundParts, parameterGrouping));

			if (previousColumnsSet == null)
			{
				return columnsSet;
			}

			// Visibility from the previous set wins over the stored setting for any column with
			// the same ID, so a rebuild keeps the visibility shown before it.
			var groupIndex = previousColumnsSet.ToDictionarySkipDuplicates(col => col.Id, col => col.IsVisible);

			foreach (var column in columnsSet)
			{
				bool visibility;
				if (groupIndex.TryGetValue(column.Id, out visibility))
				{
					column.IsVisible = visibility;
				}
			}

			return columnsSet;
		}

		private IEnumerable<ColumnViewModel> EnumerateColumns(string categoryId, IEnumerable<FoundPartViewModel> foundParts, ParameterGrouping parameterGrouping)
		{
			yield return CreateColumnViewModel(categoryId, ColumnNamePartNumber, ColumnType.PartNumber, true);
			yield return CreateColumnViewModel(categoryId, ColumnNameModels, ColumnType.Model, true);
			yield return CreateColumnViewModel(categoryId, ColumnNameDescription, ColumnType.Description, true);
			yield return CreateColumnViewModel(categoryId, ColumnNameCategory, ColumnType.Category, true);
			yield return CreateColumnViewModel(categoryId, ColumnNameSupplySummary, ColumnType.SupplySummary, true);

			// Parameter columns follow the fixed ones, group by group; empty groups add nothing.
			var actualGrouping = GroupingManager.CreateFromManyParts(foundParts, parameterGrouping);
			foreach (var group in actualGrouping.Groups)
			{
				var groupName = group.Key;
				var groupNames = group.Value;
				if (groupNames.Count == 0)
				{
					continue;
				}
				foreach (var columnVM in MakeGroupBand(categoryId, groupName, groupNames))
				{
					yield return columnVM;
				}
			}
		}

		private IEnumerable<ColumnViewModel> MakeGroupBand(string categoryId, string groupName, IEnumerable<string> fieldNames)
		{
			// Parameter columns default to visible only in the Most Relevant group; a stored
			// setting overrides that default.
			return fieldNames.Select(fieldName => CreateColumnViewModel(categoryId, fieldName, ColumnType.Parameter, groupName == MostRelevantGroup));
		}

		public ColumnViewModel CreateColumnViewModel(string categoryId, string columnName, ColumnType columnType, bool defaultVisibility)
		{
			var displayName = columnName;
			// Each value comes from its own setting, created with the given default when missing;
			// e.g. category "c1" and column "Models" use "c1/Models", "c1/ModelsSortIndex" and
			// "c1/ModelsWidth". Columns never ordered get int.MaxValue and unsized ones NaN.
			var visibility = (bool) this.settingsManager.GetOrCreateSetting(GetColumnVisibilitySettingName(categoryId, columnName), defaultVisibility).SettingValue;
            var sortIndex = (int) this.settingsManager.GetOrCreateSetting(GetColumnSortIndexSettingName(categoryId, columnName), int.MaxValue).SettingValue;
	        var width = (double)this.settingsManager.GetOrCreateSetting(GetColumnWidthSettingName(categoryId, columnName), double.NaN).SettingValue;
            // The column name is both ID and display name, so the save methods can key settings by
            // DisplayName.
            return new ColumnViewModel(displayName, displayName, columnType, visibility, sortIndex, width, categoryId);
		}

		public void UpdateColumns(string categoryId, IList<ColumnDisplayViewModel> columnsSource)
		{
			foreach (var columnDisplayViewModel in columnsSource)
			{
				// The position in the list becomes the new sort index, in settings and on the
				// column.
				var sortIndex = columnsSource.IndexOf(columnDisplayViewModel);
				
				UpdateBaseDisplaySettings(categoryId, sortIndex, columnDisplayViewModel);

				// Origin must be a ColumnViewModel or the cast throws.
				var columnSetViewModel = (ColumnViewModel) columnDisplayViewModel.Origin;

				columnSetViewModel.IsVisible = columnDisplayViewModel.IsVisible;
				columnSetViewModel.SortIndex = sortIndex;
			}

			// One save after every column is updated.
			this.settingsManager.SaveSettings();
		}

		public void SaveColumnSettings(string categoryId, IList<ColumnViewModel> columnsSource)
		{
			foreach (var column in columnsSource)
			{
				// Unlike UpdateColumns, this keeps each column's own SortIndex and also stores its
				// width.
				UpdateBaseDisplaySettings(categoryId, column.SortIndex, column);

				var width = column.Width;
				var widthSetting = this.settingsManager.GetOrCreateSetting(GetColumnWidthSettingName(categoryId, column.DisplayName), double.NaN);
				widthSetting.SettingValue = width;
			}
			this.settingsManager.SaveSettings();
		}

		private void UpdateBaseDisplaySettings(string categoryId, int sortIndex, ColumnDisplayViewModel columnDisplayViewModel)
		{
			var visibility = columnDisplayViewModel.IsVisible;
			// The current visibility is the creation default and is then assigned anyway, so the
			// stored value always matches the column.
			var visibilitySetting = this.settingsManager.GetOrCreateSetting(GetColumnVisibilitySettingName(categoryId, columnDisplayViewModel.DisplayName), visibility);
			var sortIndexSetting = this.settingsManager.GetOrCreateSetting(GetColumnSortIndexSettingName(categoryId, columnDisplayViewModel.DisplayName), int.MaxValue);

            visibilitySetting.SettingValue = visibility;
			sortIndexSetting.SettingValue = sortIndex;
		}

		private string GetColumnVisibilitySettingName(string categoryId, string columnName)
		{
			return categoryId + "/" + columnName;
		}

		private string GetColumnSortIndexSettingName(string categoryId, string columnName)
		{
			return categoryId + "/" + columnName + "SortIndex";
		}
		private string GetColumnWidthSettingName(string categoryId, string columnName) {
			return categoryId + "/" + columnName + "Width";
		}

		private const string MostRelevantGroup = "Most Relevant";
		private const string ColumnNamePartNumber = "Manufacturer Part";
		private const string ColumnNameModels = "Models";
		private const string ColumnNameDescription = "Description";
		private const string ColumnNameCategory = "Category";
		private const string ColumnNameSupplySummary = "Supply Info";
		private readonly ISettingsManager settingsManager;
	}
}
