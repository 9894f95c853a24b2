using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using CSharpPlugin;
using Melnotro.Designer.MultiBoardAssembly.Server;
using MultiBoardAssembly.DocumentPanel.Services;
using MultiBoardAssembly.DocumentPanel.Services.MultiboardAssemblyConfiguration;
using MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration;
using RT_MBA.GeneralConfiguration;
using Xunit;

namespace Mba.Tests
{
    /// <summary>
    /// The General options page of the multi-board assembly (119's view models over the editor's
    /// own configuration, as 131's module builds it).
    /// </summary>
    public class OptionsPageTests
    {
        [Fact]
        public void OptionsPageShowsTheImportOptionsAndWritesEditsOnlyWhenPosted()
        {
            var configuration = new GeneralConfiguration(null);
            ((IMBA_GeneralConfiguration)configuration).ResetToDefaults();
            var importOptions = ((IMBA_GeneralConfiguration)configuration).GetState_PCBImportOptions();
            // The page's PCB import section, built as GlobalGeneralConfigurationViewModel builds it.
            var import = new PCBImportOptionsViewModel(null, new MultiboardAssemblyGeneralConfigRepository(configuration).PCBImportOptionsRepository, false);
            // The module satisfies the page's imports from its container (composed as in
            // PluginServerModule.Compose) before Reload.
            var container = new CompositionContainer(new TypeCatalog(typeof(PropertyAccessorService), typeof(ComponentCompositionService)), true);
            container.ComposeExportedValue<ExportProvider>(container);
            container.ComposeExportedValue(container);
            container.SatisfyImportsOnce(import);
            import.Reload();

            Assert.Equal(importOptions.GetState_ImportComponentHeightLimit(), import.ImportComponentHeightLimit);
            import.ImportComponentHeightLimit = importOptions.GetState_ImportComponentHeightLimit() + 7;
            Assert.True(import.IsModified);
            Assert.NotEqual(import.ImportComponentHeightLimit, importOptions.GetState_ImportComponentHeightLimit());

            import.Apply();

            Assert.Equal(import.ImportComponentHeightLimit, importOptions.GetState_ImportComponentHeightLimit());
        }
    }
}
