/*
 * Derives what a BOM output needs to know about its source and target from an OutputSettings
 * instance. That covers the project, whether the data comes from the whole project or a single
 * document, the resolved document path, and the target folder and file name. Most properties read
 * through to the settings' output generator or outputer on each access. Only TargetFolder and
 * TargetFileNameWithoutExtension are computed once, in the constructor. Default names combine the
 * target prefix, the sanitized output name, the source file name and the current variant
 * description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM.Factory;
using Melnotro.Dxp.Interfaces;
using RT_Outputs;
using System.IO;
using RT_Workspace;

namespace Melnotro.BOM.Output.OutputJob
{
    internal sealed class OutputConfiguration
    {
        private readonly OutputSettings settings;

        public OutputConfiguration(OutputSettings settings, string targetFolder = null)
        {
            this.settings = settings;
            TargetFolder = string.IsNullOrWhiteSpace(targetFolder) ? GetDefaultTargetFolder() : targetFolder;
            // The generator's explicit file name wins when present; otherwise a default is built.
            // Both defaults depend on DataSource, which reads DocumentPath and Project through
            // settings, so settings must be assigned first.
            TargetFileNameWithoutExtension = string.IsNullOrWhiteSpace(ExplicitTargetFileName) ? GetDefaultTargetFileName() : ExplicitTargetFileName;
        }

        // Data source
        public BomDataSource DataSource
        {
            get
            {
                // An empty path, the literal [Project], or the project file's own path all mean
                // the whole project is the source; any other path is a single document.
                if (string.IsNullOrEmpty(DocumentPath) ||
                    string.Equals(DocumentPath, "[Project]", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(DocumentPath, Project.DM_ProjectFullPath(), StringComparison.OrdinalIgnoreCase))
                    return BomDataSource.Project;
                return BomDataSource.Document;
            }
        }

        // Documents
        public IProject Project
        {
            get { return OutputGenerator.GetProject(); }
        }

        public IDocument Document
        {
            get
            {
                // Returns null for project sources, so callers must check before using the result.
                if (DataSource != BomDataSource.Document)
                    return null;

                return Project.DM_GetDocumentFromPath(DocumentPath);
            }
        }

        // Output parameters
        public IEnumerable<IParameter> Parameters => Outputer?.Parameters() ?? Enumerable.Empty<IParameter>();

        /// <summary>
        /// Reads the flag from the outputer parameters. It gives false when the parameter or the
        /// outputer is missing.
        /// </summary>
        public bool ForceUpdateSettings => Parameters.Get<bool>("ForceUpdateSettings");

        // Output target
        public string DocumentPath
        {
            get
            {
                var documentPath = OutputGenerator.GetDocumentPath();
                // Resolve the "[ActiveBOM Document]" placeholder to the project's BOM document.
                if (string.Equals(documentPath, "[ActiveBOM Document]", StringComparison.OrdinalIgnoreCase))
                    documentPath = Project.LogicalDocuments("BOM").FirstOrDefault()?.DM_FullPath() ?? "[ActiveBOM Document]";
                // If the project has no BOM document, the placeholder is returned unchanged, and
                // DataSource then classifies it as a Document source.
                return documentPath;
            }
        }

        public string TargetFolder { get; }

        public string TargetFileNameWithoutExtension { get; }

        public string OutputName => Outputer?.DM_ViewName();

        public string OutputType => settings.OutputType;

        public string GeneratorName => Outputer?.DM_GeneratorName();

        public string GeneratorDescription => Outputer?.DM_GetDescription();

        public TPageOptionsRecord? PageOptions => settings.PageOptions;

        public bool AddToProject => OutputGenerator.GetAddToProject();

        public bool OpenOutputs => OutputGenerator.GetOpenOutputs();

        // Misc
        public void NotifyFileGenerated(string fileName)
        {
            OutputGenerator.Notify_FinishGeneratingOutputFile(fileName);
        }

        #region Implementation
        private IOutputGenerator OutputGenerator => settings.OutputGenerator;

        private IOutputer Outputer => settings.Outputer;

        private string TargetPrefix => OutputGenerator.GetTargetPrefix();

        private string ExplicitTargetFileName => OutputGenerator.GetExplicitTargetFileName();

        private string GetDefaultTargetFolder()
        {
            //for BOM FullPath is "[Project]". Get Projects Full Path
            switch (DataSource)
            {
                case BomDataSource.Project:
                    // Project sources use the folder that contains the project file.
                    return Path.GetDirectoryName(Project.DM_ProjectFileName());
                case BomDataSource.Document:
                    return Path.GetDirectoryName(DocumentPath);
                default:
                    throw new BomException(string.Format("Unknown data source: {0}.", DataSource));
            }
        }

        private string GetDefaultTargetFileName()
        {
            // Get the filename with extension for what is being output
            string inputFileName;
            switch (DataSource)
            {
                case BomDataSource.Project:
                    inputFileName = Path.GetFileName(Project.DM_ProjectFileName());
                    break;
                case BomDataSource.Document:
                    inputFileName = Path.GetFileName(DocumentPath);
                    break;
                default:
                    throw new BomException(string.Format("Unknown data source: {0}.", DataSource));
            }

            // Drop the extension
            var outputFilenameBuilder = Path.GetFileNameWithoutExtension(TargetPrefix + GetSafeFilename(OutputName) + "-" + inputFileName);
            var projectVariant = Project.DM_CurrentProjectVariant();
            if (projectVariant != null)
                outputFilenameBuilder = $"{outputFilenameBuilder}({GetSafeFilename(projectVariant.DM_Description())})";
            return outputFilenameBuilder;
        }

        private string GetSafeFilename(string filename)
        {
            // Null or empty names become an empty string. Each invalid file name character is
            // replaced by an underscore, so a/b gives a_b.
            if (string.IsNullOrEmpty(filename))
                return "";
            return string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
        }
        #endregion
    }
}
