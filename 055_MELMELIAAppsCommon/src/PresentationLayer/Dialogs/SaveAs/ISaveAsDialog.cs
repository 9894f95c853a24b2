/*
 * View contract for a Save As dialog. It raises one event for each button click, for the form
 * being shown and for a change in the additional-file selection. It exposes the project path, the
 * dialog text and result, and settable enabled flags for Save, Remove and Restore. A
 * SaveAsViewModel is held in Model and bound through BindModel, and validation errors are shown
 * through IDisplayValidationErrors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.AppsCommon.PresentationLayer.ViewModels;
using MELMELIA.Controls.Validation;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs.SaveAs
{
    public interface ISaveAsDialog : IDisposable, IDisplayValidationErrors
    {
        event EventHandler BrowseClicked;
        event EventHandler SaveClicked;
        event EventHandler FormShown;
        event EventHandler AddFileClicked;
        event EventHandler RemoveFileClicked;
        event EventHandler RestoreSuggestionsClicked;
        event EventHandler SelectedAdditionalFilesChanged;

        string Text { get; set; }
        DialogResult DialogResult { get; set; }
        string ProjectFilePath { get; set; }
        bool SaveEnabled { get; set; }
        bool RestoreAdditionalFilesEnabled { get; set; }
        bool RemoveAdditionalFilesEnabled { get; set; }
        IEnumerable<int> SelectedFileIndices { get; }
        SaveAsViewModel Model { get; set; }
        DialogResult ShowDialog();
        void Close();
        void BindModel();
        void HideAdditionalFiles();
    }
}
