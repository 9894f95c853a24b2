/*
 * Presents one server component as a read-only preview row whose values come from a
 * ServerComponent. The constructor fills the inherited FieldMap from the component's parameters
 * and ModelMap from its symbol and footprint models, then builds the violation summary. GetData
 * resolves a column name by checking the component type and folder path first, then ModelMap, then
 * the base FieldMap. Setting ComponentType writes the new type to the component and recomputes its
 * folder path through the server data provider, falling back to CommonHelper when no template
 * folder is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Controls.Wpf;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using LibraryMigrator.Engine;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using LibraryMigrator.Engine.ModelManager.Types;
using LibraryMigrator.Engine.Violations;
using LibraryMigrator.Server.ViewModels.AdvancedMigration.Violations;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
	public class ComponentViewModel : EntityBaseViewModel
	{
		/// <summary>
		/// Keys for ModelMap, numbered from 1 separately for each model type, so the second symbol
		/// becomes "Symbol Name 2".
		/// </summary>
		internal const string SymbolNameFormat = "Symbol Name {0}";
		internal const string FootprintNameFormat = "Footprint Name {0}";

		private readonly IServerDataProvider serverDataProvider;

		/// <summary>
		/// Maps generated column names to model names; unlike FieldMap it uses the default
		/// case-sensitive comparer.
		/// </summary>
		public Dictionary<string, string> ModelMap { get; } = new Dictionary<string, string>();

		public ComponentViewModel(ServerComponent model, IServerDataProvider serverDataProvider)
		{
			Component = model;
      this.serverDataProvider = serverDataProvider;

			// Both maps are filled once here, so later changes to the component's parameters or
			// models do not show up in them.
			FillFieldMap();
			FillModelMap();

			EntityStatus = GetStatus();
			ViolationClickCommand = new RelayCommand<GridViewBase>(ViolationClick, null, false);
		}

		protected ServerComponent Component { get; }
		public override EntityType EntityType => EntityType.Component;

		public override string Name
		{
			get { return Component.Name; }
			// The value is ignored; the name is shown but not editable, matching AllowEditName.
			set { }
		}

		public override bool AllowEditName => false;

		public override string Description
		{
			get { return Component.Description; }
			set { }
		}

		public override bool AllowEditDescription => false;

		public string ComponentType
		{
			get { return Component.ComponentTypeName; }
			set
			{
				// Returning on an equal value avoids the server lookups in GetComponentFolderPath
				// and needless change notifications.
				if (value == Component.ComponentTypeName)
					return;

				Component.ComponentTypeName = value;
        Component.FolderPath = GetComponentFolderPath(Component.Library, value);

        RaisePropertyChanged(nameof(ComponentType));
        // FolderPath has no setter, so its change is announced here, after the folder path has
        // been recomputed from the new type.
        RaisePropertyChanged(nameof(FolderPath));
      }
		}

		public override bool AllowEditComponentType => true;

		public string FolderPath => Component.FolderPath;

		public override bool IsEntityExcluded
		{
			get
			{
				return Component.IsSkipped;
			}
			set
			{
				if (value == IsEntityExcluded)
					return;

			  Component.IsSkipped = value;

				RaisePropertyChanged(nameof(IsEntityExcluded));
			}
		}

		public override bool IsExcludable
		{
			get
			{
				return true;
			}
		}

		internal List<ServerParameter> Parameters => Component.Parameters;
		/// <summary>
		/// ToList builds a new list on each access, so adding to it does not change the component's
		/// models.
		/// </summary>
		internal List<LibraryModel> Models => Component.Models.ToList();
		internal PartChoiceLists PartChoices => Component.PartChoiceLists;
		internal List<LibraryDatasheet> Datasheets => Component.Datasheets;
		internal List<ViolationComponentBase> Violations => Component.ViolationList;

		public override string GetData(string fieldName)
		{
			// The fixed names are checked before the maps, so a parameter or model column named
			// "FolderPath" is hidden by the property.
			switch (fieldName)
			{
				case nameof(ComponentType):
					return ComponentType;
				case nameof(FolderPath):
					return FolderPath;
			}

			string value;
			if (ModelMap.TryGetValue(fieldName, out value))
				return value;

			return base.GetData(fieldName);
		}

		public override bool Equals(object obj)
		{
		  // Equality is identity of the wrapped component, so two view models over the same
		  // component are equal; GetHashCode agrees by hashing that component.
		  var o = obj as ComponentViewModel;
		  return o != null ? ReferenceEquals(o.Component, Component) : false;
		}

		public override int GetHashCode()
		{
			return Component.GetHashCode();
		}

		private void FillFieldMap()
		{
			foreach (var parameter in Parameters)
			{
				var viewModel = new ParameterViewModel(parameter);

				// FieldMap is case-insensitive, so of parameter names that differ only in case the
				// first one is kept.
				if (!FieldMap.ContainsKey(viewModel.Name))
					FieldMap.Add(viewModel.Name, viewModel);
			}
		}

		private void FillModelMap()
		{
			int index = 1;
			// For models [Symbol A, Footprint F, Symbol B] this gives "Symbol Name 1"=A, "Symbol
			// Name 2"=B and then "Footprint Name 1"=F.
			foreach (var model in Component.Models.Where(m => m.Type == ModelType.Symbol))
			{
				string name = string.Format(SymbolNameFormat, index++);

				ModelMap.Add(name, model.Name);
			}

			int footprintIndex = 1;
			foreach (var model in Component.Models.Where(m => m.Type == ModelType.Footprint))
			{
				string modelName = string.Format(FootprintNameFormat, footprintIndex++);

				ModelMap.Add(modelName, model.Name);
			}
		}

		private ViolationSummaryViewModel GetStatus()
		{
			// One ViolationPair per violation, taking its level and tooltip text.
			return new ViolationSummaryViewModel(
				Component.ViolationList.Select(v => new ViolationPair()
				{
					Level = v.Level,
					Description = v.ToolTip
				}).ToArray());
		}

		private void ViolationClick(GridViewBase view)
		{
			GridControl grid = view.Grid;
			// The focused row's element supplies the RowData; the loop focuses the first cell, in
			// column order, that shows a validation error.
			RowData row = (RowData)view.GetRowElementByRowHandle(view.FocusedRowHandle).DataContext;
			foreach (GridColumnData gridColumnData in row.CellData)
			{
				if ((bool)gridColumnData.GetValue(BaseEdit.HasValidationErrorProperty))
				{
					view.FocusedRowHandle = row.RowHandle.Value;
					grid.CurrentColumn = gridColumnData.Column;
					break;
				}
			}
		}

    private string GetComponentFolderPath(ILibrary library, string fullComponentTypeName)
    {
      var result = string.Empty;
      // The path is found by a chain: type name, then template revision GUID, then template, then
      // default folder, then that folder's full path.
      var ctvGuid = serverDataProvider.GetAssociatedComponentTemplateRevisionGuid(fullComponentTypeName);
      if (!string.IsNullOrEmpty(ctvGuid))
      {
        var template = serverDataProvider.FindOrLoadComponentTemplate(ctvGuid);
        var defaultFolder = template?.GetDefaultFolder();
        if (defaultFolder != null)
        {
          result = serverDataProvider.GetFolderFullPath(defaultFolder.GetDefaultFolderGUID());
        }
      }

      // Result stays empty when there is no GUID, no template or default folder, or the server
      // returns an empty path.
      if (!string.IsNullOrEmpty(result))
      {
        return result;
      }

      // The cache is cleared first so the fallback path is prepared without previously cached
      // server folder paths.
      CommonHelper.ResetServerFolderPathCache();
      return CommonHelper.PrepareComponentPath(library, fullComponentTypeName, serverDataProvider);
    }
  }
}
