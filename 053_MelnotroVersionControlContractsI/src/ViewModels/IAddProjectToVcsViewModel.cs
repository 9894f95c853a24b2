/*
 * Declares the view model behind the add-to-version-control dialog, mirroring
 * IAddProjectToVcsDialog member for member. It holds the selected files, the comment, the
 * keep-checked-out choice, section visibility flags, the project list, the dialog mode, and
 * whether commit or push is available.
 */
using System;
using System.Collections.Generic;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Interfaces.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.Contracts.Interfaces.ViewModels
{
    public interface IAddProjectToVcsViewModel : IDialogViewModel, IDisposable
    {
        IVcsFileNames GetSelectedFiles();

        bool IsKeepCheckedOut { get; set; }

        string Comment { get; set; }

        bool IsShowCommentSection { get; set; }

        bool IsShowCheckOutSection { get; set; }

        bool HideProjectFilesNotInProject { get; set; }

        /// <summary>
        /// Called ProjectFolders on the dialog interface; both hold IVcsProjectInfo entries.
        /// </summary>
        IReadOnlyCollection<IVcsProjectInfo> Projects { get; set; }
        string ProjectFullPath { get; set; }
        DialogType DialogType { get; set; }
        bool IsCommitAvailable { get; }
        bool IsPushAvailable { get; set; }
    }
}
