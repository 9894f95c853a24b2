// Stand-in for the CAD host: its workspace explorer panel, which composes the explorer's plug-ins with MEF and lists a folder's items or a search's results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// "Host &lt;plug-in.dll&gt; VaultExplorer Browse "FolderGUID=..|Columns=Item ID,Name"" lists the
    /// items of a vault folder; "... Search "Text=..|Param=Value|Columns=.."" the items a search
    /// template finds. The rows come from the flexible-browse plug-in's export service, which the
    /// explorer's own container (VaultExplorer.Common) composes from the plug-ins beside the host.
    /// </summary>
    public static class VaultExplorerHost
    {
        public const string ServerName = "VaultExplorer";
        private const string DefaultColumns = "Item ID,Name,Description";

        public static bool IsExplorerServer(string server)
        {
            return string.Equals(server, ServerName, StringComparison.OrdinalIgnoreCase);
        }

        public static int Run(HostClient client, string file, string process, string parameters, TextWriter output)
        {
            DXP.GlobalVars.Client = client;
            var vault = client.ServerConnection.Vault;
            if (vault == null)
            {
                client.Report("error", "The explorer needs a workspace server: [WorkspaceServer] Url and UserName in the options.");
                return 1;
            }
            var values = OutputJobs.Split(parameters);
            try
            {
                Assembly.LoadFrom(file);
                var folder = AppDomain.CurrentDomain.BaseDirectory;
                var common = Assembly.LoadFrom(Path.Combine(folder, "VaultExplorer.Common.dll"));
                var datalayer = Assembly.LoadFrom(Path.Combine(folder, "VaultExplorer.Datalayer.dll"));
                var composition = Activator.CreateInstance(common.GetType("VaultExplorer.Common.Interfaces.Services.ComponentCompositionService"), folder);
                var exportType = datalayer.GetType("VaultExplorer.Datalayer.Services.ItemsSearch.IFlexibleBrowserExportDataService");
                var export = composition.GetType().GetMethod("GetExportedValue").MakeGenericMethod(exportType).Invoke(composition, null);

                object vaultFolder = null;
                object filter = null;
                switch (process.ToUpperInvariant())
                {
                    case "BROWSE":
                        vaultFolder = vault.FolderByGUID(values.TryGetValue("FolderGUID", out var guid) ? guid : string.Empty);
                        break;
                    case "SEARCH":
                        filter = SearchTemplate(folder, values);
                        break;
                    default:
                        client.Report("error", "The explorer has no process '" + process + "'.");
                        return 1;
                }
                // The host's objects are proxies, so the constructor is called as it is rather than looked up by the arguments' types.
                var request = datalayer.GetType("VaultExplorer.Datalayer.Services.ItemsSearch.VaultSearchRequest").GetConstructors().Single().Invoke(new[] { vault, vaultFolder, null, filter });
                var rows = new List<string>();
                var handlerType = exportType.GetMethod("Initialize").GetParameters()[1].ParameterType;
                Action<object, EventArgs> onRow = (s, e) => rows.Add(string.Join(" | ", (IEnumerable<string>)e.GetType().GetProperty("Values").GetValue(e)));
                exportType.GetMethod("Initialize").Invoke(export, new[] { request, Delegate.CreateDelegate(handlerType, onRow.Target, onRow.Method) });
                var columns = (values.TryGetValue("Columns", out var names) ? names : DefaultColumns).Split(',').Select(c => c.Trim()).ToList();
                ((System.Threading.Tasks.Task)exportType.GetMethod("LoadData").Invoke(export, new object[] { columns })).Wait();
                output.WriteLine("[columns] " + string.Join(" | ", columns));
                rows.ForEach(r => output.WriteLine("[item] " + r));
                output.WriteLine("[result] " + rows.Count + " items");
            }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                client.Report("error", "The explorer failed: " + cause.GetType().Name + ": " + cause.Message);
            }
            return client.ErrorCount > 0 ? 1 : 0;
        }

        /// <summary>
        /// A search template of the advanced search plug-in: "Text" is its free text, every other
        /// parameter (but Columns) a parameter value to match.
        /// </summary>
        private static object SearchTemplate(string folder, Dictionary<string, string> values)
        {
            var template = Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(folder, "Plugins.AdvancedSearch.Wpf.dll")).GetType("Plugins.AdvancedSearch.Wpf.SearchTemplateModel"));
            template.GetType().GetProperty("GUID").SetValue(template, Guid.NewGuid().ToString());
            foreach (var value in values.Where(v => !string.Equals(v.Key, "Columns", StringComparison.OrdinalIgnoreCase)))
            {
                if (string.Equals(value.Key, "Text", StringComparison.OrdinalIgnoreCase))
                {
                    template.GetType().GetProperty("SearchFilter").SetValue(template, value.Value);
                }
                else
                {
                    template.GetType().GetMethod("SetParameter").Invoke(template, new object[] { value.Key, value.Value });
                }
            }
            return template;
        }
    }

    /// <summary>A folder of the server's vault (IULB_Folder).</summary>
    public class VaultFolderRecord : IHostObject
    {
        private readonly ALU_Folder folder;

        public VaultFolderRecord(ALU_Folder folder)
        {
            this.folder = folder;
        }

        public Type[] HostInterfaces => new[] { typeof(Rt_EDMS.IULB_Folder) };

        public string GetGUID() => folder.GUID;
        public string GetHRID() => folder.HRID;
        public string GetDescription() => folder.Description ?? string.Empty;
    }
}
