/*
 * Summarises what a simple migration will move. LoadData stores the migrator service, reads the
 * number of components that lack footprint models, and passes the library list to
 * BuildSimpleModeTree, which produces the rows for Items. The tree seeds one row for each
 * MigrationItemType, titled from the enum's description. Component rows get child rows for each
 * category. Required, unreleased new models are counted once each, and unreleased file datasheets
 * are counted. Only rows with a count above zero are kept. BuildSimpleModeTree reads
 * migratorService.ModelManager for a non-empty list, so the service must be set first, as LoadData
 * does.
 */
using System;
using System.Collections.Generic;
using LibraryMigrator.Server.Services;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Converters;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.ModelManager.Types;
using LibraryMigrator.Server.Models;

namespace LibraryMigrator.Server.ViewModels.SimpleMigration
{
	public class SimpleMigrationDescriptionViewModel : NotifyPropertyChangedBase
	{
		private ILibraryMigratorService migratorService;
		private int noFootPrintComponentCount;

		public int NoFootPrintComponentCount
		{
			get { return noFootPrintComponentCount; }
			set
			{
				Set(ref noFootPrintComponentCount, value);
				// HasComponentsWithNoFootPrints is computed from this count, so its change
				// notification is raised here as well.
				OnPropertyChanged(nameof(HasComponentsWithNoFootPrints));
			}
		}

		public bool HasComponentsWithNoFootPrints => NoFootPrintComponentCount > 0;

		public ObservableCollectionEx<MigrationItemModel> Items { get; } = new ObservableCollectionEx<MigrationItemModel>();

		public void LoadData(ILibraryMigratorService migratorService)
		{
			this.migratorService = migratorService;
			NavigateToSettingsHelpCommand = new SimpleCommand(NavigateToSettingsHelp);
			NoFootPrintComponentCount = migratorService.GetComponentCountWithMissedFootprintModels();
			Items.ReplaceAllSuppressChangeEvents(BuildSimpleModeTree(migratorService.GetLibraryListToProcess()));
		}

		public ICommand NavigateToSettingsHelpCommand { get; private set; }

		public List<MigrationItemModel> BuildSimpleModeTree(List<ILibrary> flatLibraryList)
		{
			if (flatLibraryList == null)
			{
				throw new ArgumentNullException(nameof(flatLibraryList));
			}

			var tree = new List<MigrationItemModel>();
			// An empty list returns no rows before the model manager is touched.
			if (flatLibraryList.Count == 0)
			{
				return tree;
			}

			MigrationItemModel componentsRoot = null;
			var migrationItems = new Dictionary<MigrationItemType, MigrationItemModel>();
			IValueConverter converter = new EnumDescriptionConverter();
			// Seeds a row for every enum value so that model counts find an existing row; rows
			// still at zero are dropped later.
			foreach (MigrationItemType migrationItemType in Enum.GetValues(typeof(MigrationItemType)))
			{
				var migrationItem = new MigrationItemModel { Type = migrationItemType };
				migrationItem.Title = converter.Convert(migrationItem.Type, null, null, null) as string;
				migrationItems.Add(migrationItemType, migrationItem);

				if (migrationItemType == MigrationItemType.Component)
				{
					componentsRoot = migrationItem;
				}
			}

			var migrationItemTitleToDictItemMap = new Dictionary<string, MigrationItemModel>();
			var componentList = new List<ServerComponent>();

			flatLibraryList.ForEach(lib => componentList.AddRange(lib.ComponentList));

			foreach (ServerComponent component in componentList)
			{
				var category = ComponentCategoryMapper.CategoryFromType(component.ComponentTypeName);

				// Groups components by category name. Example: two components mapped to category A
				// and one to category B give child rows with counts 2 and 1, and the Component row
				// reaches 3.
				if (migrationItemTitleToDictItemMap.TryGetValue(category, out MigrationItemModel migrationItem))
				{
					migrationItem.Count++;
				}
				else
				{
					var newMigrationItem = new MigrationItemModel
					{
						Count = 1,
						Title = category,
						Type = MigrationItemType.Component
					};
					migrationItemTitleToDictItemMap.Add(category, newMigrationItem);
					componentsRoot.Items.Add(newMigrationItem);
				}

				componentsRoot.Count++;
			}

			ILibraryModelManager modelManager = migratorService.ModelManager;
			var uniqueModels = new HashSet<LibraryModel>();
			// Only new unique models that are required and not yet released are counted.
			LibraryModel[] migratedModels = modelManager.GetModelList(ModelLibraryType.NewUnique)
				.Where(model => model.IsRequired && !model.IsReleased)
				.ToArray();
			foreach (LibraryModel model in migratedModels)
			{
				// A model already seen, by LibraryModel's own equality, is skipped, so duplicates
				// in the array count once.
				if (uniqueModels.Contains(model))
				{
					continue;
				}

				uniqueModels.Add(model);
				var entity = MapModelTypeToMigrationItemType(model.Type);
				if (migrationItems.TryGetValue(entity, out var item))
				{
					item.Count++;
				}
				else
				{
					migrationItems.Add(entity, new MigrationItemModel { Count = 1, Type = entity });
				}
			}

			// The seeded Datasheet row never gains a count above, so it is dropped here;
			// datasheets appear only through the row added below.
			tree.AddRange(migrationItems.Values.Where(item => item.Count > 0));

			int dataSheetsCount = 0;
			// Counts, across all libraries, the datasheets that are files and are not released.
			flatLibraryList.ForEach(i => dataSheetsCount += i.DatasheetList.Count(dt => dt.IsFile && !dt.IsReleased));

			if (dataSheetsCount > 0)
			{
				tree.Add(new MigrationItemModel
				{
					Type = MigrationItemType.Datasheet,
					Count = dataSheetsCount,
					Title = converter.Convert(MigrationItemType.Datasheet, null, null, null) as string
				});
			}

			return tree;
		}

		private MigrationItemType MapModelTypeToMigrationItemType(ModelType modelType)
		{
			switch (modelType)
			{
				case ModelType.Symbol:
					return MigrationItemType.Symbol;
				case ModelType.PCB3DLib:
					return MigrationItemType.Footprint;
				case ModelType.Simulation:
					return MigrationItemType.Simulation;
				default:
					// Any other model type throws, which aborts the whole tree build.
					throw new ArgumentOutOfRangeException(nameof(modelType));
			}
		}

		private void NavigateToSettingsHelp()
		{
			HelpLogic.ShowHelp("LibraryMigrator", "DefaultSettings", null);
		}
	}
}
