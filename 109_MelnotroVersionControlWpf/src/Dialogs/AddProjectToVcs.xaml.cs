/*
 * A host dialog for adding a project to version control, committing it or updating it. Every
 * public property reads or writes straight through to the injected view model, so callers and the
 * view share one state. The dialog itself only sets its size and picks its title and help topic
 * from the view model's DialogType. That choice is made in the constructor and again whenever
 * DialogType is set through this class, so changing DialogType on the view model directly leaves
 * the title as it was. Disposing the dialog disposes the view model.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.Dialogs;
using Melnotro.VersionControl.Contracts.Interfaces.Models;
using Melnotro.VersionControl.Contracts.Interfaces.ViewModels;
using Melnotro.VersionControl.Contracts.Interfaces.Views;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.Wpf.Dialogs
{
    public class AddProjectToVcs : WpfServerDialog, IAddProjectToVcsDialog, IDisposable
    {
        private readonly IAddProjectToVcsViewModel viewModel;

        public bool IsKeepCheckedOut
        {
            get { return viewModel.IsKeepCheckedOut; }
            set { viewModel.IsKeepCheckedOut = value; }
        }

        public string Comment
        {
            get { return viewModel.Comment; }
            set { viewModel.Comment = value; }
        }

        public bool IsShowCommentSection
        {
            get { return viewModel.IsShowCommentSection; }
            set { viewModel.IsShowCommentSection = value; }
        }

        public bool IsShowCheckOutSection
        {
            get { return viewModel.IsShowCheckOutSection; }
            set { viewModel.IsShowCheckOutSection = value; }
        }

        public IReadOnlyCollection<IVcsProjectInfo> ProjectFolders
        {
            get { return viewModel.Projects; }
            set { viewModel.Projects = value; }
        }

        public bool HideProjectFilesNotInProject
        {
            get { return viewModel.HideProjectFilesNotInProject; }
            set { viewModel.HideProjectFilesNotInProject = value; }
        }

        public string ProjectFullPath
        {
            get { return viewModel.ProjectFullPath; }
            set { viewModel.ProjectFullPath = value; }
        }

        public DialogType DialogType
        {
            get { return viewModel.DialogType; }
            set
            {
                // The view model is updated first because UpdateFormTitle reads DialogType back
                // from it.
                viewModel.DialogType = value;
                UpdateFormTitle();
            }
        }

        public bool IsCommitAvailable
        {
            // Read-only here; availability is decided by the view model.
            get { return viewModel.IsCommitAvailable; }
        }

        public bool IsPushAvailable
        {
            get { return viewModel.IsPushAvailable; }
            set { viewModel.IsPushAvailable = value; }
        }

        /// <summary>
        /// The view is handed to the base as a UserControl through an as-cast, which gives null for
        /// a view of any other type.
        /// </summary>
        public AddProjectToVcs(IAddProjectToVcsView view, IAddProjectToVcsViewModel viewModel)
            : base(view as System.Windows.Controls.UserControl, viewModel)
        {
            this.viewModel = viewModel;
            // Sets the title for whatever DialogType the view model already holds, since the
            // setter may never be called.
            UpdateFormTitle();
        }

        /// <summary>
        /// Gets the VCS file names of currently selected files.
        /// </summary>
        public IVcsFileNames GetSelectedFiles()
        {
            // Delegates entirely to the view model, so the result reflects whatever is selected in
            // the view at the moment of the call.
            return viewModel.GetSelectedFiles();
        }

        protected override void SetSize()
        {
            // Starts at 500×500 and cannot be shrunk below 392×400.
            Size = new Size(500, 500);
            MinimumSize = new Size(392, 400);
        }

        public void Dispose()
        {
            // The null-conditional call skips disposal when no view model was supplied.
            viewModel?.Dispose();
        }

        private void UpdateFormTitle()
        {
            // Any DialogType other than the three listed keeps the current Title and HelpName.
            switch (viewModel.DialogType)
            {
                case DialogType.AddProject:
                    Title = Properties.Resources.AddProjectToVcsForm_Title;
                    HelpName = "ImportForm";
                    break;

                case DialogType.Commit:
                    Title = Properties.Resources.CommitProjectToVcsForm_Title;
                    HelpName = "CommitForm";
                    break;

                case DialogType.Update:
                    Title = Properties.Resources.UpdateProjectFromVcsForm_Title;
                    HelpName = "UpdateForm";
                    break;
            }
        }
    }
}
