/*
 * Collects what a material library grid-settings editor needs: the settings key and type id passed
 * in by the caller, the user source name from configuration, and four providers resolved from the
 * container. CanEditSettings starts true and is a plain settable property, so a creator can change
 * it after construction.
 */
using System;
using Melnotro.Common.Presentation.Settings;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.MaterialLibrary.ViewModels
{
  public class MaterialLibrarySettingsViewModel : ViewModelBase
  {
    /// <summary>
    /// The parameter names gridSettingsKey and typeId are matched by name from
    /// MaterialSelectorViewModel through CtorParameterOverride, so renaming them breaks that
    /// dialog.
    /// </summary>
    public MaterialLibrarySettingsViewModel(IDIContainer container, string gridSettingsKey, Guid typeId) : base(container)
    {
      GrigSettingsKey = gridSettingsKey;
      TypeId = typeId;
      DefaultSourceName = MaterialLibrary.Component.Configuration.Config.UserSourceName;

      GridSettingsIdProvider = container.Resolve<IEntityGridSettingsIdProvider>();
      ColumnsProvider = container.Resolve<IColumnsProvider>();
      AttachedPropertiesProvider = container.Resolve<IAttachedPropertiesProvider>();
      PropertyVisualMetadataProvider = container.Resolve<IPropertyVisualMetadataProvider>();

      CanEditSettings = true;
    }

    public bool CanEditSettings { get; set; }
    public string GrigSettingsKey { get; }
    public Guid TypeId { get; }
    public string DefaultSourceName { get; }
    public IEntityGridSettingsIdProvider GridSettingsIdProvider { get; }
    public IColumnsProvider ColumnsProvider { get; }
    public IAttachedPropertiesProvider AttachedPropertiesProvider { get; }
    public IPropertyVisualMetadataProvider PropertyVisualMetadataProvider { get; }
  }
}
