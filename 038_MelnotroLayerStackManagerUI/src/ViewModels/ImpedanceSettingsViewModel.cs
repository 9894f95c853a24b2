/*
 * Settings page for the impedance grid inside the document settings dialog. It exposes the
 * document's layer schema and a fixed grid settings key, and it stores grid settings under the
 * dialog's base path plus its own display name.
 */
using System.Xml.Serialization;
using Melnotro.Data;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.UI.Controls.Implementation;
using Melnotro.LayerStackManager.UI.Services;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ImpedanceSettingsViewModel : DocumentViewChildViewModelBase, IMainSettingsChildViewModel
    {
        public const string CViewId = "ImpedanceSettings";
        public const string CViewDisplayName = "Impedance";

        public ImpedanceSettingsViewModel(DocumentViewModelBase documentViewModel)
            : base(documentViewModel)
        {
        }

        public override string ViewId => CViewId;

        public string AssociatedMainViewName => CViewDisplayName;
        public override string ViewDisplayName => CViewDisplayName;

        /// <summary>
        /// A fixed key for the impedance grid, used as the property's value as it stands.
        /// </summary>
        public string GrigSettingsKey => "ImpedanceGrid";

        public ITypeMetadataProvider LayerSchema => Document.LayerSchema;

        protected override IEntityGridSettingsIdProvider CreateGridSettingsProvider()
        {
            // Requires ParentViewModel to be a DocumentSettingsDialogViewModel, or the cast
            // throws. Settings go under the dialog's SettingsBasePath combined with "Impedance".
            return new LayerGridSettingsIdProvider(ViewModelPath.Combine(((DocumentSettingsDialogViewModel)ParentViewModel).SettingsBasePath, CViewDisplayName));
        }
    }
}
