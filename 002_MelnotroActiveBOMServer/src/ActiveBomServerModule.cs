using System;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.ActiveBOM.Server.EdpCommon;
using Melnotro.ActiveBOM.Server.Notifications;
using Melnotro.BOM;
using Melnotro.BOM.Validation;
using Melnotro.Edp.Classes;
using RT_ClientServerInterface;

namespace Melnotro.ActiveBOM.Server
{
    /// <summary>
    /// The "ActiveBOM" server: opens Active BOM documents (.BomDoc, kind "BOM") in the editor,
    /// passes the host's notifications on to them, and runs the commands below. Parameters are
    /// "Name=Value|..."; Filename names the BOM document.
    /// <list type="bullet">
    /// <item>UpdateActiveBomView: the open document takes again the options of its BOM.</item>
    /// <item>CrossProbeWithDesignators (Designators=R1,R2): shows the parts on their sheet.</item>
    /// <item>RunChecks: runs the BOM checks, reports the issues in the Messages panel and writes back
    /// Errors=, Warnings=.</item>
    /// <item>Export (Exporter=CSV|Output=file): exports the BOM to the file.</item>
    /// </list>
    /// A document that is not open is read from its file for RunChecks and Export.
    /// </summary>
    public class ActiveBomServerModule : DXP.ServerModule
    {
        public const string ServerName = "ActiveBOM";
        public const string DocumentKind = "BOM";

        // The host this module was created by (GlobalVars.Client is process-wide and may name another).
        private readonly IClient client;

        public ActiveBomServerModule(IClient client) : base(client, ServerName)
        {
            this.client = client;
        }

        protected override void InitializeCommands()
        {
            CommandLauncher.RegisterCommand("UpdateActiveBomView", UpdateActiveBomView);
            CommandLauncher.RegisterCommand("CrossProbeWithDesignators", CrossProbeWithDesignators);
            CommandLauncher.RegisterCommand("RunChecks", RunChecks);
            CommandLauncher.RegisterCommand("Export", Export);
        }

        protected override IServerDocument NewDocumentInstance(string argKind, string argFileName)
        {
            return string.Equals(argKind, DocumentKind, StringComparison.OrdinalIgnoreCase)
                ? new ActiveBomServerDocument(this, argKind, argFileName)
                : null;
        }

        protected override void ReceiveNotificationImpl(INotification argNotification)
        {
            NotificationBus.SingleInstance.Propagate(argNotification);
        }

        private void UpdateActiveBomView(IServerDocumentView context, StringBuilder parameters)
        {
            var document = FindDocument(Parameter(parameters, "Filename")) ?? context?.GetOwnerDocument() as ActiveBomServerDocument;
            document?.Bom.OnOptionsChanged(true);
        }

        private void CrossProbeWithDesignators(IServerDocumentView context, StringBuilder parameters)
        {
            var document = FindDocument(Parameter(parameters, "Filename")) ?? context?.GetOwnerDocument() as ActiveBomServerDocument;
            var designators = Parameter(parameters, "Designators").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(d => d.Trim()).ToList();
            if (document == null || designators.Count == 0)
                return;

            foreach (var sheet in document.Project.GetLogicalDocuments("SCH"))
            {
                var handle = new SchematicCrossProbeHandle(document.Project, sheet.DM_FullPath(), c => designators.Contains(c.DM_PhysicalDesignator(), StringComparer.OrdinalIgnoreCase));
                if (handle.TryNavigate())
                    return;
            }
        }

        private void RunChecks(IServerDocumentView context, StringBuilder parameters)
        {
            var fileName = Parameter(parameters, "Filename");
            var manager = GetManager(fileName);
            if (manager.UpdateRequired)
                manager.Update(false, false);
            var issues = manager.GetIssues().All.Where(i => i.Level != IssueLevel.Info && i.Level != IssueLevel.Debug).ToList();

            var messages = client.GetDXPWorkspace()?.DM_MessagesManager();
            foreach (var issue in issues)
            {
                var designator = issue.Component?.Parameters.StrValue["Designator"];
                messages?.AddMessage2("[" + issue.Level + "]", issue.Description, ServerName, Path.GetFileName(fileName),
                    ServerName + ":CrossProbeWithDesignators", "Filename=" + fileName + "|Designators=" + designator, 0, false, string.Empty, string.Empty, null);
            }

            Write(parameters, "Errors", issues.Count(i => i.Level >= IssueLevel.Error && i.Level <= IssueLevel.FatalError).ToString());
            Write(parameters, "Warnings", issues.Count(i => i.Level == IssueLevel.Warning).ToString());
        }

        private void Export(IServerDocumentView context, StringBuilder parameters)
        {
            var fileName = Parameter(parameters, "Filename");
            var exporter = Parameter(parameters, "Exporter");
            var output = Parameter(parameters, "Output");
            if (string.IsNullOrEmpty(output))
                throw new BomException("No output file is given (Output=).");

            GetManager(fileName).Export(string.IsNullOrEmpty(exporter) ? "CSV" : exporter, output);
        }

        /// <summary>
        /// The BOM of the open document, else that of the file, over the project holding it (or
        /// the focused project).
        /// </summary>
        private IActiveBomManager GetManager(string fileName)
        {
            var document = FindDocument(fileName);
            if (document != null)
                return document.Bom.Manager;

            var workspace = client.GetDXPWorkspace();
            var project = (RT_Workspace.IProject)(workspace.DM_GetDocumentFromPath(fileName)?.DM_Project() ?? workspace.DM_FocusedProject());
            if (project == null)
                throw new BomException("The BOM document '" + fileName + "' belongs to no project.");

            var manager = ActiveBomManagerFactory.Instance.GetManagerForProject(project);
            if (File.Exists(fileName))
                manager.LoadDocument(fileName);
            return manager;
        }

        private ActiveBomServerDocument FindDocument(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            return Enumerable.Range(0, DocumentCount).Select(GetDocuments).OfType<ActiveBomServerDocument>()
                .FirstOrDefault(d => string.Equals(d.GetFileName(), fileName, StringComparison.OrdinalIgnoreCase));
        }

        private static string Parameter(StringBuilder parameters, string name)
        {
            var value = string.Empty;
            DXP.Utils.GetParamterValue(parameters?.ToString() ?? string.Empty, name, ref value);
            return value ?? string.Empty;
        }

        private static void Write(StringBuilder parameters, string name, string value)
        {
            if (parameters == null)
                return;
            var text = parameters.ToString();
            DXP.Utils.SetParamterValue(ref text, name, value);
            parameters.Clear().Append(text);
        }
    }
}
