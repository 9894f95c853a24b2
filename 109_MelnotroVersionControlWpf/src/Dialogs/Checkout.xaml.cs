/*
 * A checkout dialog that wraps an injected view and view model and fixes its title and help topic.
 * On request, it forwards the chosen design vault, the checkout path and the path within the vault
 * from the view model.
 */
using System.Windows;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Interfaces.Views;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Wpf.Dialogs
{
    public class Checkout : WpfServerDialog, ICheckoutDialog
    {
        private readonly ICheckoutViewModel viewModel;

        public Repository SelectedDesignVault
        {
            // Read-only here: the selection lives in the view model.
            get { return viewModel.SelectedDesignVault; }
        }

        public Checkout(ICheckoutView view, ICheckoutViewModel viewModel)
            : base(view as System.Windows.Controls.UserControl, viewModel)
        {
            this.viewModel = viewModel;

            Title = Properties.Resources.CheckoutTitle;
            HelpName = "CheckOutForm";
        }

        public string GetCheckoutPath()
        {
            return viewModel.GetCheckoutPath();
        }

        public string GetPathWithinVault()
        {
            return viewModel.GetPathWithinVault();
        }

        protected override void SetSize()
        {
            // Opens at 500×500 and cannot be shrunk below 392×400.
            Size = new Size(500, 500);
            MinimumSize = new Size(392, 400);
        }
    }
}
