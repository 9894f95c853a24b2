/*
 * Defines the common shape of a preview row: name, description and exclusion state, each with a
 * flag saying whether the grid may edit it, plus a violation summary and a click command. GetData
 * returns field values from the case-insensitive FieldMap by default.
 */
using System;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
  using System.Collections.Generic;
  using System.Windows.Input;

  using Melnotro.Controls.Wpf;

  public abstract class EntityBaseViewModel : NotifyPropertyChangedBase
	{
		public LibraryMigrator.Server.ViewModels.AdvancedMigration.Violations.ViolationSummaryViewModel EntityStatus { get; protected set; }
		public abstract EntityType EntityType { get; }

		public abstract string Name { get; set; }
		public abstract bool AllowEditName { get; }

		public abstract string Description { get; set; }
		public abstract bool AllowEditDescription { get; }

		public abstract bool AllowEditComponentType { get; }

		public abstract bool IsEntityExcluded { get; set; }
		public abstract bool IsExcludable { get; }

		public virtual string GetData(string fieldName)
		{
		  ParameterViewModel pvm;
		  // A missing field gives an empty string, not null, so cells show blank.
		  var result = this.FieldMap.TryGetValue(fieldName, out pvm) ? pvm.Value : string.Empty;
		  return result;
		}

		/// <summary>
		/// OrdinalIgnoreCase makes "Value" and "value" the same key, so only one of them can be
		/// stored.
		/// </summary>
		public Dictionary<string, ParameterViewModel> FieldMap { get; } = new Dictionary<string, ParameterViewModel>(StringComparer.OrdinalIgnoreCase);
		public ICommand ViolationClickCommand { get; protected set; }
	}
}
