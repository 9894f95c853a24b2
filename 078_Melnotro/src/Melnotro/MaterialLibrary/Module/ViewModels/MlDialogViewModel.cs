/*
 * View model for the library dialog: it creates the inner MaterialLibraryViewModel through the UI
 * service's factory and disposes it before the base in DisposeCore. Its settings are typed as
 * MlDialogSettings, with a new empty instance as the default.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Services;
using Melnotro.MaterialLibrary.Module.Settings;
using Melnotro.MaterialLibrary.ViewModels;
using System;
using System.Reflection;

namespace Melnotro.MaterialLibrary.Module.ViewModels
{
    public class MlDialogViewModel : ViewModelBase
    {
        public MlDialogViewModel(IDIContainer container) : base(container)
        {
            MlViewModel = UIService.ViewModelFactory.Create<MaterialLibraryViewModel>();
        }

        protected override void DisposeCore()
        {
            MlViewModel.Dispose();
            base.DisposeCore();
        }

        protected override Type RequiredSettingsType => typeof(MlDialogSettings);

        protected override object CreateDefaultSettings()
        {
            return new MlDialogSettings();
        }

        public IViewModel MlViewModel { get; }
    }
}
