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
                if (string.Equals(process, "PartRequests", StringComparison.OrdinalIgnoreCase))
                {
                    ListPartRequests(client, composition, file, vault, output);
                    return client.ErrorCount > 0 ? 1 : 0;
                }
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
                    case "WHEREUSED":
                        return RevisionAspectsHost.WhereUsed(client, Assembly.LoadFrom(file), vault, values, output);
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
        /// "Host Plugins.PartRequests.dll VaultExplorer PartRequests": the plug-in's virtual folder
        /// (IPluginVirtualFolder), as the explorer composes it, shown for the server's vault; its rows
        /// are the part requests the server's task service lists.
        /// </summary>
        private static void ListPartRequests(HostClient client, object composition, string file, Rt_EDMS.IEDMS_Vault vault, TextWriter output)
        {
            var folderType = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VaultExplorer.Common.Wpf.dll")).GetType("VaultExplorer.Common.VirtualFolders.IPluginVirtualFolder");
            var container = composition.GetType().GetProperty("Container").GetValue(composition);
            var getAll = container.GetType().GetMethods().Single(m => m.Name == "GetExportedValues" && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);
            var plugin = ((System.Collections.IEnumerable)getAll.MakeGenericMethod(folderType).Invoke(container, null)).Cast<object>()
                .FirstOrDefault(p => string.Equals(Path.GetFileName(p.GetType().Assembly.Location), Path.GetFileName(file), StringComparison.OrdinalIgnoreCase));
            if (plugin == null)
            {
                client.Report("error", "The explorer has no virtual folder from " + Path.GetFileName(file) + " (its types do not load here).");
                return;
            }
            var folder = plugin.GetType().GetProperty("RequestManager").GetValue(plugin);
            using (var updated = new System.Threading.ManualResetEventSlim())
            {
                Action<bool, bool> onUpdated = (onlyNotification, select) => updated.Set();
                folder.GetType().GetEvent("Updated").AddEventHandler(folder, onUpdated);
                folderType.GetMethod("SetState").Invoke(plugin, new object[] { vault, null });
                if (!updated.Wait(TimeSpan.FromMinutes(1)))
                {
                    client.Report("error", "The part request folder did not finish listing.");
                    return;
                }
            }
            var rows = ((System.Collections.IEnumerable)folder.GetType().GetProperty("Items").GetValue(folder)).Cast<object>()
                .Select(i => string.Join(" | ", new[] { "RequestId", "State", "Description", "Assignee" }.Select(n => Convert.ToString(i.GetType().GetProperty(n).GetValue(i))))).ToList();
            output.WriteLine("[columns] Request ID | State | Description | Assignee");
            rows.ForEach(r => output.WriteLine("[item] " + r));
            output.WriteLine("[result] " + rows.Count + " part requests");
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
