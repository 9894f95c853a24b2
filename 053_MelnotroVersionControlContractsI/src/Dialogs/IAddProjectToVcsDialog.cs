/*
 * Declares the WPF server dialog for adding, committing or updating project files in version
 * control. It exposes the chosen files, a comment, a keep-checked-out choice, flags that show or
 * hide its sections, and the project list. DialogType selects the mode, and the dialog is
 * disposable.
 */
using System;
using System.Collections.Generic;
using Melnotro.Dxp.Interfaces;
using Melnotro.VersionControl.Contracts.Interfaces.Models;
using Melnotro.VersionControl.Contracts.Models.Dialogs;
using RT_VCSFileNames;

namespace Melnotro.VersionControl.Contracts.Interfaces.Dialogs
{
    public interface IAddProjectToVcsDialog : IWpfServerDialog, IDisposable
    {
        IVcsFileNames GetSelectedFiles();

        bool IsKeepCheckedOut { get; set; }

        string Comment { get; set; }

        bool IsShowCommentSection { get; set; }

        bool IsShowCheckOutSection { get; set; }

        bool HideProjectFilesNotInProject { get; set; }

        IReadOnlyCollection<IVcsProjectInfo> ProjectFolders { get; set; }
        string ProjectFullPath { get; set; }

        DialogType DialogType { get; set; }

        /// <summary>
        /// Read-only here, while IsPushAvailable below can also be set by callers.
        /// </summary>
        bool IsCommitAvailable { get; }

        bool IsPushAvailable { get; set; }
    }
}
