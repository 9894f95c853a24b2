/*
 * Tracks the editor documents open in a dock panel and runs the flows that show, save, revert and
 * close them. Before unsaved work is lost, it asks the user through the injected modified-files
 * controller. ShowDocument adds a document to OpenDocuments and hooks its PropertiesChanged and
 * FormClosing events, and CloseFile undoes that hook-up and raises DocumentClosed. When a user
 * closes a document's form, DocumentFormClosing sends it into CloseFiles, so closing a tab and
 * closing from code share one prompt-save-close loop. Docking layout is loaded from settings, or
 * rebuilt from scratch if the load fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MELMELIA.Docking;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using static System.Windows.Forms.DialogResult;
using Collections = MELMELIA.Collections;

namespace MELMELIA.Controls.FileEditors
{
    public class FileEditorController : IFileEditorController
    {
        private readonly string m_modifiedFilesDialogDescription;
        private readonly IModifiedFilesController m_modifiedFilesController;

        public FileEditorController(IModifiedFilesController modifiedFilesController)
            : this("The following files have been modified:", modifiedFilesController)
        {
        }

        public FileEditorController(string modifiedFilesDialogDescription, IModifiedFilesController modifiedFilesController)
        {
            m_modifiedFilesController = modifiedFilesController;
            m_modifiedFilesDialogDescription = modifiedFilesDialogDescription;
            // ShowDocument looks documents up here by their Key, and ShowDocument, CloseFile and
            // DocumentFormClosing all change this collection.
            OpenDocuments = new Collections.CaselessStringKeyCollection<DocumentBase>();
        }

        public void CloseAllFilesWithoutSaving(bool doClose)
        {
            // Passing OpenDocuments itself works because CloseFilesWithoutSaving iterates a copy
            // and clears the collection at the end.
            CloseFilesWithoutSaving(OpenDocuments, doClose);
        }

        public void CloseFiles(ICollection<DocumentBase> docs, bool allowCancel, bool doClose, bool withoutSaving)
        {
            // Each pass prompts once, saves, and then closes the documents that ended up
            // unmodified. A document whose save failed stays in docs, so the next pass asks about
            // it again. For example, with A modified and B clean, choosing Yes saves A; if A fails
            // to save, B is closed and the second pass lists only A. The loop ends when docs is
            // empty, on No, or on Cancel. Cancel returns with docs untouched, which lets
            // DocumentFormClosing detect it by docs.Count > 0.
            while (docs.Count > 0)
            {
                bool saveFiles = false;
                // When nothing in docs is modified, the prompt shows no dialog and returns true
                // with saveFiles false, so the else branch below closes everything unsaved.
                if (!withoutSaving && !PromptUserToSaveChanges(docs, allowCancel, out saveFiles))
                {
                    // If the user has hit cancel, then break from the loop and exit the function
                    return;
                }

                if (saveFiles)
                {
                    //try saving all the files
                    Save(docs, out string error);

                    if (!string.IsNullOrEmpty(error))
                    {
                        DialogBoxHelper.Show(() =>
                        {
                            MessageBox.Show(error, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        });
                    }

                    // Collects the editable documents that are now clean, whether they were just
                    // saved or never modified; documents that are not IEditableDocument are not
                    // picked up here.
                    var filesRemaining = docs
                        .OfType<IEditableDocument>()
                        .Where(x => !x.Modified)
                        .ToList();

                    foreach (DocumentBase doc in filesRemaining)
                    {
                        CloseFile(docs, doClose, doc);
                    }
                }
                else
                {
                    CloseFilesWithoutSaving(docs, doClose);
                    return;
                }
            }
        }

        public bool SaveAllFiles(bool allowCancel, out bool fileSaved)
        {
            // With allowCancel false the user is not asked, and every modified document is saved
            // directly.
            if (allowCancel)
            {
                fileSaved = false;

                // Cancel returns false with fileSaved false, and nothing is saved or reverted.
                if (!PromptUserToSaveChanges(OpenDocuments, allowCancel, out bool saveFiles))
                {
                    return false;
                }

                // Choosing No leads here. So does the case where no document is modified, because
                // the prompt then shows no dialog and leaves saveFiles false. Either way, every
                // open document gets Revert(false) and the method reports success.
                if (!saveFiles)
                {
                    // Revert all the files instead of saving
                    foreach (DocumentBase doc in OpenDocuments)
                    {
                        doc.Revert(false);
                    }

                    return true;
                }
            }

            //Save any files that are modified
            fileSaved = Save(OpenDocuments, out string error);
            if (!string.IsNullOrEmpty(error))
            {
                DialogBoxHelper.Show(() =>
                {
                    MessageBox.Show(error, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                });
            }

            // Success means every editable document is clean after saving. A failed save leaves
            // its document modified and makes this false, even when fileSaved is true.
            return OpenDocuments.OfType<IEditableDocument>().All(x => !x.Modified);
        }

        public bool PromptToSaveAllFiles(string msg, string title)
        {
            // This only asks the question and saves nothing. It returns true at once when no
            // editable document is modified; otherwise it returns true only if the user picks Yes.
            bool isModified = OpenDocuments
                .OfType<IEditableDocument>()
                .Where(doc => doc.Modified)
                .Any();

            if (!isModified)
            {
                return true;
            }

            var dialogResult = DialogBoxHelper.Show(() =>
            {
                return MessageBox.Show(msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }, DialogResult.Yes, PopupWindowType.Dialog);

            return dialogResult == DialogResult.Yes;
        }

        public void CloseAllModifiedFiles()
        {
            IEnumerable<DocumentBase> files;

            // Documents listed in OpenDocumentsToLoad are left open even if they are modified.
            if (OpenDocumentsToLoad != null)
            {
                files = OpenDocuments.Where(d => !OpenDocumentsToLoad.Contains(d));
            }
            else
            {
                files = OpenDocuments;
            }

            var editableDocs = files
                .OfType<IEditableDocument>()
                .Where(d => d.Modified)
                .Select(d => d as DocumentBase);

            // Turning the lazy query into its own collection means the final Clear in
            // CloseFilesWithoutSaving empties this copy, not OpenDocuments. It also stops the
            // query being re-run while CloseFile removes entries from OpenDocuments.
            var docCollection = new Collections.CaselessStringKeyCollection<DocumentBase>(editableDocs);

            CloseFilesWithoutSaving(docCollection, true);
        }

        public DocumentBase ShowDocument(DockPanel panel, DocumentBase doc, bool showOnScreen)
        {
            // An open document with the same Key wins. A different instance passed in is disposed,
            // so callers must use the returned document rather than doc.
            var existingDocument = OpenDocuments[doc.Key];
            if (existingDocument != null)
            {
                if (!ReferenceEquals(existingDocument, doc))
                {
                    doc.Dispose();
                }
            }
            else
            {
                existingDocument = doc;

                if (!existingDocument.Instantiated)
                {
                    existingDocument.Instantiate();
                }

                OpenDocuments.Add(existingDocument);
                existingDocument.DockAreas = DockAreas.Document;
                existingDocument.HideOnClose = false;
                // RegisteredEvents stops the handlers being attached twice; CloseFile detaches
                // them and clears the flag. DocumentPropertiesChanged must be non-null here and
                // must still be the same delegate when CloseFile runs, because removal matches a
                // delegate built from its Invoke.
                if (!doc.RegisteredEvents)
                {
                    existingDocument.PropertiesChanged += this.DocumentPropertiesChanged.Invoke;
                    existingDocument.FormClosing += this.DocumentFormClosing;
                    doc.RegisteredEvents = true;
                }
            }

            // DocumentShown is raised below even when showOnScreen is false.
            if (showOnScreen)
            {
                if (existingDocument.DockHandler.IsHidden)
                {
                    existingDocument.Show(panel, DockState.Document);
                }
                else
                {
                    // Enable and disable Form to work around Preview display issue.
                    existingDocument.Enabled = false;
                    existingDocument.Enabled = true;
                    existingDocument.Activate();
                }

                MergeToolStrips?.Invoke();
            }

            DocumentShown?.Invoke(this, existingDocument);

            return existingDocument;
        }

        public void LoadDocking(DockPanelSettings dps, DockPanel dockPanel, ExplorerBase explorer)
        {
            // When the load succeeds, every open document is un-hidden. The explorer is then shown
            // on the left if it has no panel, or if it is neither visible nor auto-hidden. When
            // the load fails, the whole layout is rebuilt.
            if (dps.LoadDocking(dockPanel))
            {
                // Ensure the Explorer is not set to hidden and that all docked files are shown (e.g. file closed without auto-hide on,
                // switched off auto-hide, opened project, then switched on auto-hide)
                foreach (var doc in OpenDocuments)
                {
                    doc.IsHidden = false;
                }

                // Ensure explorer is visible (and not hidden by auto-hide)
                if (explorer.DockPanel == null || (!explorer.Visible && !(explorer.IsAutoHidden)))
                {
                    explorer.Show(dockPanel, DockState.DockLeft);
                }
            }
            else
            {
                ResetDockingSettings(dockPanel, explorer);
            }
        }

        /// <summary>
        /// Rebuilds a fixed layout: the explorer in a pane on the left, every open document in one
        /// shared document pane, and then fixed window sizes. With no open documents, docPane stays
        /// null and no document pane is docked.
        /// </summary>
        private void ResetDockingSettings(DockPanel dockPanel, ExplorerBase explorer)
        {
            // Docking has become confused! Just put everything back

            // Use SuspendLayout and ResumeLayout to prevent evil events from being fired.
            dockPanel.SuspendLayout();

            foreach (var doc in OpenDocuments)
            {
                doc.UnDock();
            }

            explorer.UnDock();

            // Explorer is always docked to the left
            explorer.DockPanel = dockPanel;
            explorer.DockAreas = DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            explorer.PanelPane = dockPanel.DockPaneFactory.CreateDockPane(explorer, DockState.DockLeft, true);
            explorer.CloseButton = false;
            explorer.CloseButtonVisible = false;

            // Investigate all open documents - dock the first into a pane; all subsequent to that pane
            var firstDoc = true;
            DockPane docPane = null;

            // Every document after the first reuses the pane created for the first one, so they
            // all end up as tabs of a single pane.
            foreach (var doc in OpenDocuments)
            {
                doc.DockPanel = dockPanel;
                doc.DockAreas = DockAreas.Document;

                // If it is the first doc, create pane; otherwise, assign to the existing pane
                if (firstDoc)
                {
                    docPane = dockPanel.DockPaneFactory.CreateDockPane(doc, DockState.Document, true);
                    firstDoc = false;
                }

                doc.PanelPane = docPane;
            }

            if (OpenDocuments.FirstOrDefault()?.PanelPane is DockPane pane)
            {
                pane.DockTo(dockPanel.DockWindows[DockState.Document], null, DockAlignment.Right, 0.5);
            }

            // Show Explorer panel and ensure it is active
            explorer.PanelPane.DockTo(dockPanel.DockWindows[DockState.DockLeft], null, DockAlignment.Bottom, 0.3);
            explorer.IsHidden = false;

            // Ensure all open documents are not hidden and are shown
            foreach (var doc in OpenDocuments)
            {
                doc.IsHidden = false;
            }

            explorer.PanelPane.ActiveContent = explorer;
            explorer.PanelPane.Activate();

            // Set nice explorer width
            var width = 300;

            // For example, a parent 1200 wide gives a left window 300 wide and a document window
            // 900 wide that starts at x = 300.
            dockPanel.DockWindows[DockState.DockLeft].Height = dockPanel.Parent.Height;
            dockPanel.DockWindows[DockState.DockLeft].Width = width;
            dockPanel.DockWindows[DockState.Document].Height = dockPanel.Parent.Height;
            dockPanel.DockWindows[DockState.Document].Width = dockPanel.Parent.Width - width;
            dockPanel.DockWindows[DockState.Document].Location = new System.Drawing.Point(width, 0);

            dockPanel.ResumeLayout(true, true);
        }

        public event EventHandler<DocumentBase> DocumentShown;

        public event EventHandler<DocumentBase> DocumentClosed;

        public Action UpdateToolBarsAndMenus { get; set; }

        public Action MergeToolStrips { get; set; }

        public Action RevertMerges { get; set; }

        public Action<IDocument> DocumentPropertiesChanged { get; set; }

        public Collections.CaselessStringKeyCollection<DocumentBase> OpenDocuments { get; }

        public IEnumerable<DocumentBase> OpenDocumentsToLoad { get; set; }

        private void CloseFilesWithoutSaving(ICollection<DocumentBase> docs, bool doClose)
        {
            // Iterates a snapshot because CloseFile removes each document from docs, and also from
            // OpenDocuments when docs is that same collection; changing a collection while
            // enumerating it would break the loop.
            var docsCopy = new List<DocumentBase>(docs);
            int productCount = docsCopy.Count;

            for (int i = 0; i < productCount; i++)
            {
                DocumentBase doc = docsCopy.ElementAt(i);
                CloseFile(docs, doClose, doc);
            }

            docs.Clear();
        }

        private void CloseFile(ICollection<DocumentBase> docs, bool doClose, DocumentBase doc)
        {
            // Detaching FormClosing before Close stops doc.Close() from re-entering
            // DocumentFormClosing, which would either prompt again or cancel the close.
            doc.PropertiesChanged -= this.DocumentPropertiesChanged.Invoke;

            doc.FormClosing -= this.DocumentFormClosing;
            doc.RegisteredEvents = false;

            docs.Remove(doc);

            if (doClose)
            {
                doc.Close();
            }

            OpenDocuments.Remove(doc);

            DocumentClosed?.Invoke(this, doc);
        }

        private void DocumentFormClosing(object sender, FormClosingEventArgs e)
        {
            // Convert the sender back to a Document
            var doc = sender as DocumentBase;

            // A user close goes through only if the save prompt ends without Cancel; a close for
            // any other reason is cancelled at the end.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // If the document is active, then revert any merges
                if (doc.IsActivated)
                {
                    this.RevertMerges?.Invoke();
                }

                // Tell the controller to close the Document
                var docs = new List<DocumentBase>() { doc };

                // doClose is false because the form is already closing, and allowCancel is true so
                // the user can keep the document open.
                CloseFiles(docs, true, false, false);
                if (docs.Count > 0)
                {
                    // There are still documents left to close, so we must have cancelled
                    // the operation
                    e.Cancel = true;
                    return;
                }

                OpenDocuments.Remove(doc);
                return;
            }

            e.Cancel = true;
        }

        private bool Save(IEnumerable<DocumentBase> docs, out string error)
        {
            // The error text is returned only when at least one save failed with a non-empty
            // message; failures that give no message add nothing.
            var builder = new StringBuilder("The following errors occurred whilst saving:\n");

            bool errors = false;

            var modifiedDocs = docs
                .OfType<IEditableDocument>()
                .Where(d => d.Modified)
                .ToList();

            bool oneOrMoreWasSaved = false;
            // Example: with three modified documents where one saves, one fails with a message and
            // one fails with none, the result is true and error holds the header plus that one
            // message.
            foreach (var doc in modifiedDocs)
            {
                if (doc.Save(out string message))
                {
                    oneOrMoreWasSaved = true;
                }
                else if (!string.IsNullOrEmpty(message))
                {
                    builder.AppendLine(message);
                    errors = true;
                }
            }

            if (errors)
            {
                error = builder.ToString();
            }
            else
            {
                error = string.Empty;
            }

            return oneOrMoreWasSaved;
        }

        /// <summary>
        /// Returns false only when the user cancels, meaning any dialog result other than Yes or
        /// No. With no modified documents, no dialog appears and saveFiles stays false.
        /// </summary>
        private bool PromptUserToSaveChanges(ICollection<DocumentBase> docs, bool allowCancel, out bool saveFiles)
        {
            var filesWhichHaveBeenModified = new List<string>();
            
            foreach (var doc in docs)
            {
                if (doc is IEditableDocument editable && editable.Modified)
                {
                    // The dialog lists each document's DisplayName, not its Key.
                    filesWhichHaveBeenModified.Add(doc.DisplayName);
                }
            }

            // Prompt the user as to whether they wish to save
            saveFiles = false;

            if (filesWhichHaveBeenModified.Count > 0)
            {
                DialogResult result = m_modifiedFilesController.PromptUserToSaveChanges(m_modifiedFilesDialogDescription, allowCancel, filesWhichHaveBeenModified);

                // Need to save all?
                if (result == Yes)
                {
                    // Save the files
                    saveFiles = true;
                }
                else if (result == No)
                {
                    // Do not save
                    saveFiles = false;
                }
                else
                {
                    // cancel was hit, its appropriate that we return false here
                    return false;
                }
            }

            return true;
        }
    }
}
