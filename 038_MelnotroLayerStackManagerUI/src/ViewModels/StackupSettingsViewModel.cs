/*
 * Settings page for the stackup view inside the document settings dialog. It exposes the
 * document's layer schema and a grid settings key, and builds the settings-id provider for the
 * layer grid.
 */
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class StackupSettingsViewModel : DocumentViewChildViewModelBase, IMainSettingsChildViewModel
    {
        public const string CViewId = "StackupSettings";
        public const string CViewDisplayName = "Stackup";

        public override string ViewId => CViewId;
        public string AssociatedMainViewName => CViewDisplayName;
        public override string ViewDisplayName => CViewDisplayName;
        public string GrigSettingsKey => "StackupGrid";
        public ITypeMetadataProvider LayerSchema => this.Document.LayerSchema;

        public StackupSettingsViewModel(DocumentViewModelBase documentViewModel) : base(documentViewModel)
        {
        }

        protected override IEntityGridSettingsIdProvider CreateGridSettingsProvider()
        {
            // The parent is cast through object to DocumentSettingsDialogViewModel, so any other
            // parent type throws InvalidCastException; the path is the dialog's SettingsBasePath
            // combined with "Stackup".
            return new LayerGridSettingsIdProvider(ViewModelPath.Combine(((DocumentSettingsDialogViewModel)(object)this.ParentViewModel).SettingsBasePath, CViewDisplayName));
        }
    }
}
