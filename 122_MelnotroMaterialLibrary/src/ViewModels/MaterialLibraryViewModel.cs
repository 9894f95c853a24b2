using System;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.MaterialLibrary.ViewModels
{
    /// <summary>
    /// View model of the material library view: the library, the type shown in its grid and the
    /// providers of the grid's columns and settings.
    /// </summary>
    public class MaterialLibraryViewModel : ViewModelBase
    {
        public const string CViewId = "MaterialLibrary";
        public const string CGridSettingsId = "MainGrid";

        private Guid selectedTypeId;

        public MaterialLibraryViewModel(IDIContainer container) : base(container)
        {
            DefaultSourceName = MaterialLibrary.Component.Configuration.Config.UserSourceName;
            LibraryDataSource = container.Resolve<IExtensibleLibraryDataSource>();
            GridSettingsIdProvider = container.Resolve<IEntityGridSettingsIdProvider>();
            ColumnsProvider = container.Resolve<IColumnsProvider>();
            AttachedPropertiesProvider = container.Resolve<IAttachedPropertiesProvider>();
            PropertyVisualMetadataProvider = container.Resolve<IPropertyVisualMetadataProvider>();
        }

        public override string ViewId => CViewId;

        public string DefaultSourceName { get; }
        public IExtensibleLibraryDataSource LibraryDataSource { get; }
        public IEntityGridSettingsIdProvider GridSettingsIdProvider { get; }
        public IColumnsProvider ColumnsProvider { get; }
        public IAttachedPropertiesProvider AttachedPropertiesProvider { get; }
        public IPropertyVisualMetadataProvider PropertyVisualMetadataProvider { get; }
        public string GrigSettingsKey => SettingsPath.Combine(FullSettingsPath, CGridSettingsId);

        public Guid SelectedTypeId
        {
            get => selectedTypeId;
            set => SetAndNotify(ref selectedTypeId, value);
        }
    }
}
