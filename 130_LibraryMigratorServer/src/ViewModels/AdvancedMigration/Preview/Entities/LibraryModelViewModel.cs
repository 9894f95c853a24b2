/*
 * Presents one library model as an editable preview row, passing name, description and skip state
 * through to the wrapped LibraryModel. Exclusion is allowed only when the migration settings
 * report a model-only migration.
 */
using System;

namespace LibraryMigrator.Server.ViewModels.AdvancedMigration.Preview.Entities
{
	using LibraryMigrator.Server.Services.Interfaces;

	using Engine.ModelManager.Types;

  public class LibraryModelViewModel : EntityBaseViewModel
	{
		private readonly IMigrationSettings migrationSettings;

    public LibraryModelViewModel(LibraryModel model, IMigrationSettings migrationSettings)
		{
			Model = model;
			this.migrationSettings = migrationSettings;
			// The entity type is fixed at construction; an unsupported model type makes the
			// constructor throw.
			this.EntityType = EntityTypeFromModelTypeConvertor.Convert(model.Type);
		}

		protected LibraryModel Model { get; }

		public override EntityType EntityType { get;}

		public override string Name
		{
			get { return Model.Name; }
			set
			{
				// The value is trimmed before it is checked and stored, so "  R1 " becomes "R1",
				// while null or all-whitespace input throws.
				var name = value?.Trim();
				if (string.IsNullOrEmpty(name))
					throw new ArgumentException("Name cannot be empty");

				// The comparison uses the trimmed value, so adding spaces to an unchanged name
				// raises no notification.
				if (Model.Name == name)
					return;

				Model.Name = name;
				RaisePropertyChanged(nameof(Name));
			}
		}

		public override bool AllowEditName => true;

		public override string Description
		{
			get { return Model.Description; }
			set
			{
			  if (Description == value)
			    return;

				Model.Description = value;

				RaisePropertyChanged(nameof(Description));
			}
		}

		public override bool AllowEditDescription => true;

		public override bool AllowEditComponentType => false;

		public override bool IsEntityExcluded
		{
			get
			{
				return Model.IsSkipped;
			}
			set
			{
				if (value == IsEntityExcluded)
					return;

				Model.IsSkipped = value;

				RaisePropertyChanged(nameof(IsEntityExcluded));
			}
		}

		public override bool IsExcludable
		{
			get
			{
				// Read from settings on each access, so it follows the current migration mode.
				return migrationSettings.IsModelOnlyMigration;
			}
		}
	}
}
