/*
 * An import dialog that places a project into a version-control repository. The project name, the
 * repository choice and whether that choice may be changed all live in the injected view model.
 * The dialog only forwards to it, sets its title, help topic and size, and passes through the
 * calls that read the selected path, preselect a repository and create the project folder.
 */
using System.Windows;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Interfaces.Views;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.DomainServices;

namespace Melnotro.VersionControl.Wpf.Dialogs
{
    public class ImportToVcs : WpfServerDialog, IImportToVcsDialog
    {
        private readonly IImportToVcsViewModel viewModel;

        public string ProjectName 
        {
            get { return viewModel.ProjectName; }
            set { viewModel.ProjectName = value; }
        }

        public Repository SelectedDesignVault
        {
            // There is no setter, so callers change the repository only through
            // SetSelectedRepository.
            get { return viewModel.SelectedDesignVault; }
        }

        public bool AllowChangeVault
        {
            get { return viewModel.AllowChangeVault; }
            set { viewModel.AllowChangeVault = value; }
        }

        public ImportToVcs(IImportToVcsView view, IImportToVcsViewModel viewModel)
            : base(view as System.Windows.Controls.UserControl, viewModel)
        {
            this.viewModel = viewModel;

            Title = Properties.Resources.ImportToVcsFormTitle;
            HelpName = "ImportForm";
        }

        public string GetSelectedPath()
        {
            return viewModel.GetSelectedPath();
        }

        public void SetSelectedRepository(Repository repository)
        {
            viewModel.SetSelectedRepository(repository);
        }

        public void CreateProjectFolder()
        {
            // Creation is left entirely to the view model; the dialog adds no checks of its own.
            viewModel.CreateProjectFolder();
        }

        protected override void SetSize()
        {
            // Opens at 500×500 with a 392×400 minimum.
            Size = new Size(500, 500);
            MinimumSize = new Size(392, 400);
        }
    }
}
