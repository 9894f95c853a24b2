/*
 * Owns a single schematic viewer window. Show requests go through ShowAndEnsureVisible, which
 * builds the form when none is open: CreateSchematicViewer initialises the PDF library, turns each
 * board with schematic files into a SchematicViewerController and hands them to the form factory.
 * When the form closes, its handler disposes it, clears m_form and releases the library handle, so
 * the next request builds everything again. Refresh calls use m_form?. and are skipped while no
 * viewer is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using Autofac.Features.OwnedInstances;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.ProjectClasses;
using MELMELIA.SchematicViewer.BusinessLayer.UserFeedback;
using MELMELIA.SchematicViewer.PresentationLayer;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    [Lifetime(Lifetime.StaticInstancePerLifetimeScope, LifetimeScope.SchematicViewer)]
    class SchematicDisplayController : ISchematicDisplayController
    {
        private readonly IO.RootIoContext m_projectIo;
        private readonly IBoardQueryController m_boardQueryController;
        private readonly ISchematicViewerSettingsController m_settings;
        private readonly ISchematicConfigurationController m_configController;
        private readonly ISchematicViewerAvailability m_schematicAvailability;
        private readonly SchematicViewerForm.Factory m_schematicFormFactory;

        /// <summary>
        /// The one viewer window; it is null before the first show and after the window closes.
        /// </summary>
        private SchematicViewerForm m_form;
        private IDisposable m_disposeToCloseLib;

        public SchematicDisplayController(IO.RootIoContext projectIo, IBoardQueryController boardQueryController, ISchematicViewerSettingsController settingsController,
            ISchematicConfigurationController configController, ISchematicViewerAvailability schematicAvailability, SchematicViewerForm.Factory schematicFormFactory)
        {
            m_projectIo = projectIo;
            m_boardQueryController = boardQueryController;
            m_settings = settingsController;
            m_schematicFormFactory = schematicFormFactory;
            m_schematicAvailability = schematicAvailability;

            // A null configuration controller is replaced by a do-nothing one, so the subscription
            // below and later UpdateFileInformation calls need no null checks.
            m_configController = configController ?? new NullSchematicConfigurationController();

            // PDF information changes are forwarded to the configuration controller, and its
            // refresh requests reload that board in the open form.
            m_boardQueryController.PdfInformationUpdated += OnPdfInformationUpdated;
            m_configController.SchematicBoardRefreshRequested += SchematicBoardRefreshRequested;
        }

        #region IDisposable

        bool m_isDisposed;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Closing a shown form raises FormClosed, whose handler disposes it; m_isDisposed
            // stops a second call from closing it again.
            if (!m_isDisposed && disposing)
            {
                m_form?.Close();
            }
            m_isDisposed = true;
        }

        #endregion

        #region ISchematicDisplayController

        public bool SchematicViewerAvailable()
        {
            return m_schematicAvailability.IsAvailable();
        }

        public bool SchematicViewerAvailable(string boardName)
        {
            return m_schematicAvailability.IsAvailable(boardName);
        }

        public void ShowDefaultSchematic()
        {
            // The default schematic is opened only into an empty viewer, so any tabs the user
            // already has stay as they are.
            if (ShowAndEnsureVisible() && !m_form.HasOpenTabs)
            {
                m_form.OpenDefaultSchematic();
            }
        }

        // Pass a packed name
        public void DisplayInSchematicViewer(string boardName)
        {
            if (ShowAndEnsureVisible())
            {
                m_form.ShowBoard(boardName);
            }
        }

        public void DisplayNewFilesInSchematicViewer(string boardName, List<MelmeliaFile> schematicFiles, IEnumerable<string> devices)
        {
            try
            {
                //dispose of form if already active, otherwise PdfViewCtrl won't refresh
                m_form?.Close();

                // The new viewer is built from a query controller made from the given files rather
                // than from m_boardQueryController.
                var boardQueryControllerWithNewFiles = new NoBoardQueryController(schematicFiles, boardName, devices);

                CreateSchematicViewer(boardQueryControllerWithNewFiles);

                m_form.EnsureVisible();
                m_form.ShowBoard(boardName);
            }
            catch (SchematicViewerException sve)
            {
                // Library initialisation failures arrive here wrapped as SchematicViewerException
                // and are shown in an error dialog instead of propagating.
                DialogBoxHelper.Show(() => MessageBox.Show(sve.Message, "Schematic Viewer Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation), PopupWindowType.Error);
            }
        }

        public void DisplayInSchematicViewer(IDescriptor descriptor)
        {
            if (ShowAndEnsureVisible())
            {
                m_form.Show(descriptor);
            }
        }

        public bool HasSchematic(string boardName)
        {
            return m_boardQueryController.HasSchematic(boardName);
        }

        public void NetlistModified(string boardName)
        {
            // These refresh calls act only on an open viewer; while none is open they do nothing.
            m_form?.RefreshNetlistComboBox(boardName);
        }

        public void SchematicPdfsModified(string boardName, IEnumerable<MelmeliaFile> newPaths)
        {
            m_form?.RefreshSchematicFiles(boardName, newPaths);
        }

        public void ReloadSchematics(string boardName)
        {
            m_form?.ReLoadConfiguration(boardName);
        }

        public bool ShowAndEnsureVisible()
        {
            try
            {
                // ReSharper disable once ConditionIsAlwaysTrueOrFalse
                if (m_form?.IsDisposed ?? true)
                {
                    CreateSchematicViewer();
                }
                m_form.EnsureVisible();
                return true;
            }
            catch (SchematicViewerException sve)
            {
                DialogBoxHelper.Show(() => MessageBox.Show(sve.Message, "Schematic Viewer Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation), PopupWindowType.Error);
            }

            // False means the viewer could not be created and the error has already been shown, so
            // callers skip their follow-up call on m_form.
            return false;
        }

        public void RenameBoard(string oldName, string newName)
        {
            // Settings are renamed even when no viewer is open; the form is renamed only if one
            // exists.
            m_settings.RenameBoard(oldName, newName);
            m_form?.RenameBoard(oldName, newName);
        }

        #endregion ISchematicDisplayController

        private void SchematicBoardRefreshRequested(object sender, PdfInformationUpdatedEventArgs e)
        {
            ReloadSchematics(e.BoardName);
        }

        private void OnPdfInformationUpdated(object sender, PdfInformationUpdatedEventArgs e)
        {
            m_configController.UpdateFileInformation(e.BoardName, e.SchematicInfo, false);
        }

        private void CreateSchematicViewer(IBoardQueryController queryController = null)
        {
            // The PDF library is initialised before the form is built; a failure throws here,
            // before the factory runs.
            InitialiseLibrary();

            var boardController = queryController ?? m_boardQueryController;
            // Each board name and its files become a SchematicViewerController; the Select is
            // lazy, so these are created only when the factory enumerates the sequence.
            var boardsWithSchematicFiles = boardController.GetBoardsWithSchematicFiles()
                .Select(board => new SchematicViewerController(board.Item1, m_projectIo, board.Item2.Select(f => f.File)));

            var scope = m_schematicFormFactory(boardsWithSchematicFiles);
            m_form = scope.Value;
            m_form.FormClosed += SchematicFormClosed;
            m_form.Activated += SchematicFormActivated;
            // The object returned by the factory is disposed along with the form, so whatever it
            // owns ends at the same time.
            m_form.Disposed += (_, e) => scope.Dispose();
        }

        private void InitialiseLibrary()
        {
            try
            {
                m_disposeToCloseLib = PdfNet.Initialise();
            }
            catch (PdfNetInitialiseException e)
            {
                throw new SchematicViewerException("Failed to load schematic: " + e.Message, e);
            }
        }

        private void SchematicFormActivated(object sender, EventArgs e)
        {
            Activated?.Invoke(sender, e);
        }

        private void SchematicFormClosed(object sender, FormClosedEventArgs e)
        {
            // Unsubscribes before disposing so the closed form no longer calls into this
            // controller, then clears m_form so later calls either rebuild it or skip it.
            m_form.Activated -= SchematicFormActivated;
            m_form.FormClosed -= SchematicFormClosed;
            m_form.Dispose();
            m_form = null;
            m_disposeToCloseLib?.Dispose();
            m_disposeToCloseLib = null;
        }

        public event EventHandler Activated;
        public bool IsActivated => m_form?.IsActivated ?? false;
    }
}
