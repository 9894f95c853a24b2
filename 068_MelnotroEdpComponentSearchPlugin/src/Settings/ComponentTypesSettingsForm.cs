using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Melnotro.Edp.ComponentSearch.View;
using Melnotro.Edp.ComponentSearch.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.Views.Settings;
using RT_ClientServerInterface;

namespace Melnotro.Edp.ComponentSearch.Plugin.Settings
{
    /// <summary>
    /// The Component Types page of the host's Preferences: the component types of the server,
    /// saved when the dialog is confirmed.
    /// </summary>
    public class ComponentTypesSettingsForm : DXP.OptionsForm
    {
        private readonly ComponentTypesSettingsViewModel viewModel;

        public ComponentTypesSettingsForm(ViewContainer viewContainer)
        {
            viewModel = viewContainer.Resolve<ComponentTypesSettingsViewModel>();
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new ComponentTypesSettings { DataContext = viewModel } });
            viewModel.ReloadTreeDataAsync();
        }

        public override bool GetModified()
        {
            return viewModel.HasChanges;
        }

        public override void PostEditControls()
        {
            viewModel.SaveChanges();
            base.PostEditControls();
        }

        protected override IOptionsFormDataManager CreateDataManager()
        {
            return new ComponentTypesSettingsFormDataManager();
        }
    }
}
