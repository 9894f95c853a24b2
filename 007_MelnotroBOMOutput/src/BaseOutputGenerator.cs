/*
 * Shared base for BOM output generators: it wraps an output configuration and exposes its data
 * source, project, document and PCB document, while subclasses supply file naming, generation and
 * the configuration dialog. Subclasses create their manager through CreateBomManager, which picks
 * a project- or document-based manager from the data source and snapshots that manager's options.
 * Disposal writes the snapshot back through the BomManager property, so the created manager must
 * be stored there for the restore to reach it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Melnotro.ActiveBOM;
using Melnotro.BOM.Options;
using Melnotro.BOM.Output.OutputJob;
using RT_Workspace;

namespace Melnotro.BOM.Output
{
    internal abstract class BaseOutputGenerator : Disposable, IBaseOutputGenerator
    {
        protected BaseOutputGenerator(OutputConfiguration outputConfiguration)
        {
            OutputConfiguration = outputConfiguration;
        }

        public BomDataSource DataSource => OutputConfiguration.DataSource;
        public string DocumentPath => OutputConfiguration.DocumentPath;
        public IProject Project => OutputConfiguration.Project;
        /// <summary>
        /// Read again on each access, so it returns whatever variant is current at that moment.
        /// </summary>
        public IProjectVariant ProjectVariant => Project.DM_CurrentProjectVariant();
        public IDocument Document => OutputConfiguration.Document;
        /// <summary>
        /// Reads the file name from BomManager, so it needs a manager set first.
        /// </summary>
        public IDocument PcbDocument => GetPcbDocumentFirstOrDefault(BomManager.PcbDocumentFileName);

        public abstract IEnumerable<string> GetOutputFileNames();
        public abstract string GetOutputFileExtension();
        public abstract string[] GenerateOutput(string targetFolder, string targetFileName, bool notifyGenerationFinished,
            bool notifyIssues, bool overwriteTemplatePrintSettings);
        public abstract bool ShowConfigurationDialog();

        public virtual IBomManager GetBomManager()
        {
            return BomManager;
        }

        protected OutputConfiguration OutputConfiguration { get; }
        protected IBomManager BomManager { get; set; }
        /// <summary>
        /// Null when the manager does not implement IActiveBomManager.
        /// </summary>
        protected IActiveBomManager ActiveBomManager => BomManager as IActiveBomManager;
        /// <summary>
        /// Opaque options snapshot taken at creation; null when there is nothing to restore.
        /// </summary>
        protected object BomManagerOptionsState { get; set; }

        protected override void Dispose(bool disposing)
        {
            // Restoring only on explicit disposal keeps finalizer runs from touching the manager.
            if (disposing)
            {
                RestoreBomOptionsState(BomManager);
            }
        }

        protected virtual IBomManager CreateBomManager()
        {
            // Uses the project's first PCB, or null when the project has none.
            return CreateBomManager(OutputConfiguration.Project.LogicalDocuments("PCB").FirstOrDefault());
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Pcb",
            Justification = "Pcb capitalization confirmed with Dx team.")]
        protected IBomManager CreateBomManager(IDocument pcbDocument)
        {
            IBomManager manager;
            switch (OutputConfiguration.DataSource)
            {
                case BomDataSource.Project:
                    manager = BomManagerFactory.Instance.GetManagerForProjectPcb(OutputConfiguration.Project, pcbDocument);
                    break;
                case BomDataSource.Document:
                    manager = BomManagerFactory.Instance.GetManagerForDocumentPcb(OutputConfiguration.Document, pcbDocument);
                    break;
                default:
                    throw new BomException($"Unknown data source: {OutputConfiguration.DataSource}.");
            }

            // Taking the snapshot right after creation records the options as the factory supplied
            // them.
            SaveBomOptionsState(manager);
            return manager;
        }

        protected void SaveBomOptionsState(IBomManager manager)
        {
            // Non-active managers store null, which turns the later restore into a no-op; each
            // call replaces the previous snapshot.
            BomManagerOptionsState = manager.IsActiveBom() ? manager.Options.AsPersistState().GetState() : null;
        }

        protected void RestoreBomOptionsState(IBomManager manager)
        {
            if (BomManagerOptionsState != null)
            {
                manager.Options.AsPersistState().RestoreState(BomManagerOptionsState);
            }
        }

        protected IDocument GetPcbDocumentFirstOrDefault(string fileName)
        {
            var documents = Project.LogicalDocuments("PCB").ToList();
            // Case-insensitive match, so "board.pcbdoc" finds "Board.PcbDoc"; with no match it
            // falls back to the first PCB, and with no PCBs it returns null.
            return documents.FirstOrDefault(doc => string.Equals(doc.DM_FileName(), fileName, StringComparison.OrdinalIgnoreCase))
                   ?? documents.FirstOrDefault();
        }
    }
}
