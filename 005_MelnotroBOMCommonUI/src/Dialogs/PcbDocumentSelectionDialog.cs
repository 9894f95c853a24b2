/*
 * Lets the user choose one of a project's PCB documents. The view model lists the project's
 * logical "PCB" documents and preselects the one that is the same object as the initial document;
 * SelectPcbDocumentDialog.Show skips the dialog when there are zero or one candidates and
 * otherwise shows it through DialogWindow.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Common.UI.Dialogs.Core;
using Melnotro.BOM.Common.UI.Utils;
using Melnotro.Edp.Classes;
using RT_Workspace;

namespace Melnotro.BOM.Common.UI.Dialogs
{
    public class PcbDocumentItemViewModel
    {
        public IDocument Document { get; }

        public PcbDocumentItemViewModel(IDocument document)
        {
            Document = document;
            // The file name is read once here and not refreshed afterwards.
            FileName = document.DM_FileName();
        }

        public string FileName { get; }
    }

    public class PcbDocumentSelectionDialogViewModel : DialogViewModelBase
    {
        private readonly IProject project;

        public override string Title { get; }
        public PcbDocumentItemViewModel SelectedItem { get; set; }
        public SourcedCollection<PcbDocumentItemViewModel> Items { get; }

        public IDocument SelectedPcb => SelectedItem?.Document;

        public PcbDocumentSelectionDialogViewModel(string title, IProject project, IDocument selectedDocument)
        {
            this.project = project;
            this.Title = title;
            this.Items = new SourcedCollection<PcbDocumentItemViewModel>(GetItems);
            // Items must already be filled, which SourcedCollection's constructor does. Matching
            // is by reference, so a distinct but equal document object is not selected, and no
            // match leaves SelectedItem null.
            this.SelectedItem = Items.FirstOrDefault(i => (object)i.Document == (object)selectedDocument);
        }

        private IEnumerable<PcbDocumentItemViewModel> GetItems()
        {
            // Runs inside SourcedCollection's constructor, so project has to be assigned before
            // Items is created.
            return project.GetLogicalDocuments("PCB").Select(doc => new PcbDocumentItemViewModel(doc));
        }
    }

    public static class SelectPcbDocumentDialog
    {
        public static bool? Show(IProject project, IDocument initialDocument, out IDocument selectedDocument)
        {
            var vm = new PcbDocumentSelectionDialogViewModel("Choose PCB to Use", project, initialDocument);
            // With no PCB in the project nothing is shown and selectedDocument is null.
            if (vm.Items.Count == 0)
            {
                selectedDocument = null;
                return false;
            }

            // Example: a project with exactly one PCB returns true with that document even when
            // initialDocument is another document or null.
            if (vm.Items.Count == 1)
            {
                // Silently use the PCB if there is only one in Project
                selectedDocument = vm.Items.First()?.Document;
                return true;
            }

            var result = DialogWindow.ShowDialogFor(vm);
            // A false or null result gives a null document; a true result still gives null if no
            // item is selected.
            selectedDocument = result == true ? vm.SelectedPcb : null;
            return result;
        }
    }
}
