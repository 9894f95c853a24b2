/*
 * Produces a BOM violations report as an HTML file. GenerateOutput fills in any missing target
 * folder or file name from the OutputConfiguration, brings the BOM manager up to date through
 * UpdateBom, and then hands the manager to BomViolationsReportGenerator. After the report is
 * written it can notify the output job, add the file to the project and open it, each step gated
 * by a configuration flag. The BOM manager is created once in the constructor and reused by every
 * call, and ShowConfigurationDialog only opens the project's BOM document without changing any
 * settings.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.ActiveBOM;
using Melnotro.Dxp.Interfaces;
using Melnotro.BOM.Factory;
using Melnotro.BOM.Output.OutputJob;
using Melnotro.BOM.ViolationsReport;

namespace Melnotro.BOM.Output
{
    internal sealed class BomViolationsOutputGenerator : BaseOutputGenerator, IBomViolationsOutputGenerator
    {
        #region Constructor
        public BomViolationsOutputGenerator(OutputConfiguration outputConfiguration)
            : base(outputConfiguration)
        {
            BomManager = CreateBomManager();
        }
        #endregion

        #region Overriden methods
        public override string[] GenerateOutput(string targetFolder, string targetFileName, bool notifyGenerationFinished, bool notifyIssues, bool overwriteTemplatePrintSettings)
        {
            if (string.IsNullOrEmpty(targetFolder))
                targetFolder = OutputConfiguration.TargetFolder;

            if (string.IsNullOrEmpty(targetFileName))
            {
                // A name built here is made absolute by joining it with the resolved folder, while
                // a caller-supplied name is used exactly as given. Example: folder C:\Out and base
                // name Report give C:\Out\Report.html.
                targetFileName = OutputConfiguration.TargetFileNameWithoutExtension + GetOutputFileExtension();
                if (!System.IO.Path.IsPathRooted(targetFileName))
                    targetFileName = System.IO.Path.Combine(targetFolder, targetFileName);
            }

            // The report generator reads from the manager, so the BOM is updated before the
            // generator is constructed.
            UpdateBom(BomManager);

            var reportGenerator = new BomViolationsReportGenerator(BomManager);
            reportGenerator.GenerateReport(targetFileName);

            if (notifyGenerationFinished)
            {
                OutputConfiguration.NotifyFileGenerated(targetFileName);
                if (OutputConfiguration.AddToProject)
                    Project.DM_AddGeneratedDocument(targetFileName);
                if (OutputConfiguration.OpenOutputs)
                    OpenAndShowDocument("HTML", targetFileName);
            }
            return new string[] { targetFileName };
        }

        public override bool ShowConfigurationDialog()
        {
            // Takes the first logical document whose kind matches BOM, ignoring case. If there is
            // none, there is nothing to open and the method returns false.
            var bomFileName = OutputConfiguration.Project.LogicalDocuments("BOM").FirstOrDefault()?.DM_FullPath();
            if (string.IsNullOrEmpty(bomFileName))
                return false;

            OpenAndShowDocument("BOM", bomFileName);
            // Returns false even after opening the document, so callers treat the settings as
            // unchanged.
            return false;
        }

        public override string GetOutputFileExtension()
        {
            return ".html";
        }

        public override IEnumerable<string> GetOutputFileNames()
        {
            // Returns only a file name with no folder; OutputHost joins it with its own target
            // folder.
            return new string[] { GetTargetFileName() };
        }
        #endregion

        #region Implementation
        private static void OpenAndShowDocument(string docKind, string fileName)
        {
            var parameters = string.Empty;
            // Passes the file path as the Filename parameter of the workspace OpenObject command.
            DXP.Utils.SetParamterValue(ref parameters, "Filename", fileName);
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:OpenObject", ref parameters, null);
        }

        private string GetTargetFileName()
        {
            return OutputConfiguration.TargetFileNameWithoutExtension + GetOutputFileExtension();
        }

        private void UpdateBom(IBomManager manager)
        {
            // Vault parameters are requested when the options ask for them or when the manager is
            // an ActiveBOM manager. In either case the update runs even if no update is flagged as
            // required.
            bool includeVault = manager.Options.IncludeVaultParameters || manager.IsActiveBom();
            if (manager.UpdateRequired || includeVault)
            {
                DXP.Utils.StatusBarSetState(-10, "Preparing Bill of Materials...");
                // The finally block restores the status bar even if the update throws.
                try
                {
                    manager.Update(false, includeVault);
                }
                finally
                {
                    DXP.Utils.StatusBarSetState(-11, "");
                }
            }
        }
        #endregion
    }
}
