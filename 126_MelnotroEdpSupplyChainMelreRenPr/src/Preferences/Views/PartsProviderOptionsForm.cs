using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Melnotro.Edp.PartSource.Melnotro.Settings;
using Melnotro.Edp.SupplyChain.MelreRen.Preferences.ViewModels;

namespace Melnotro.Edp.SupplyChain.MelreRen.Preferences.Views
{
    /// <summary>
    /// The cloud provider's page in the host's preferences dialog: the suppliers, locations and
    /// currencies of PartsProviderViewModel, saved on OK and reset to the defaults on request.
    /// </summary>
    public class PartsProviderOptionsForm : DXP.OptionsForm
    {
        private readonly PartsProviderViewModel viewModel;

        public PartsProviderOptionsForm(AlnevioSupplierPreferences preferences)
        {
            viewModel = new PartsProviderViewModel(preferences) { AllowEditing = true };
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = new PartsProviderView { DataContext = viewModel } });
            viewModel.Init();
        }

        public override bool GetModified()
        {
            return viewModel.IsModified;
        }

        public override void PostEditControls()
        {
            viewModel.SaveState();
            base.PostEditControls();
        }

        public override void SetDefaultState()
        {
            viewModel.SetDefaultPreference();
            base.SetDefaultState();
        }
    }
}
