using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Managers;

namespace VaultExplorer.Common.Utils
{
    public static partial class Helpers
    {
        /// <summary>Logs the navigation parameters of a request's context.</summary>
        public static void PrintContext(IEDM_AsyncContext context, string prefix)
        {
            if (context == null)
            {
                return;
            }
            Logger.Debug(prefix + string.Join(", ", ContextExtensions.NavigationParameters.Select(name => name + "=" + context.GetParameter(name, string.Empty))));
        }

        /// <summary>The vault flags a request's context asks for ("VaultFlags": flag names, comma-separated).</summary>
        public static Rt_EDMS.TEDMS_VaultFlags GetVaultFlagsFromContext(IEDM_AsyncContext context)
        {
            var names = (context?.GetParameter("VaultFlags", string.Empty) ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return new Rt_EDMS.TEDMS_VaultFlags(names.Select(n => (Rt_EDMS.TEDMS_VaultFlag)Enum.Parse(typeof(Rt_EDMS.TEDMS_VaultFlag), n.Trim(), true)).ToArray());
        }
    }

    public static class ContextExtensions
    {
        internal static readonly string[] NavigationParameters = { "Nav_ParentFolderGUID", "Nav_FocusItemGUID", "Nav_FocusRevisionGUID", "Nav_FocusRevisionNode", "Nav_ForceRefresh", "Nav_ShowAllPages", "Nav_ShowHiddenItems", "Nav_ShowLatestRevisions" };

        /// <summary>How the host asks a folder to be shown (all pages, hidden items, latest revisions only).</summary>
        public static FolderItemsShowInfo GetShowFolderOptions(this IEDM_AsyncContext context)
        {
            return new FolderItemsShowInfo
            {
                AllPages = Flag(context, "Nav_ShowAllPages"),
                HiddenItems = Flag(context, "Nav_ShowHiddenItems"),
                LatestRevisions = Flag(context, "Nav_ShowLatestRevisions"),
            };
        }

        /// <summary>The host asks to read the items again rather than from the cache ("Nav_ForceRefresh").</summary>
        public static bool IsForceRefreshNeeded(this IEDM_AsyncContext context) => Flag(context, "Nav_ForceRefresh");

        /// <summary>The host asks to read the folder itself again ("Nav_ForceFolderRefresh").</summary>
        public static bool IsForceFolderRefreshNeeded(this IEDM_AsyncContext context) => Flag(context, "Nav_ForceFolderRefresh");

        /// <summary>Logs the context's navigation parameters (only when detailed is set or debugging).</summary>
        public static void PrintContext(this IEDM_AsyncContext context, string prefix, bool detailed)
        {
            if (detailed || System.Diagnostics.Debugger.IsAttached)
            {
                Helpers.PrintContext(context, prefix);
            }
        }

        /// <summary>Clears a parameter (the context keeps no empty parameters apart from missing ones).</summary>
        public static void RemoveParameter(this IEDM_AsyncContext context, string name)
        {
            context?.SetParameter(name, string.Empty);
        }

        /// <summary>A known vault parameter type GUID (not plain text-less data).</summary>
        public static bool IsParameterType(this string typeGuid)
        {
            return !string.IsNullOrWhiteSpace(typeGuid) && Guid.TryParse(typeGuid, out _);
        }

        private static bool Flag(IEDM_AsyncContext context, string name)
        {
            return bool.TryParse(context?.GetParameter(name, bool.FalseString), out var value) && value;
        }
    }

    public static class ParseParametersHelper
    {
        /// <summary>The first value of the name in "Name=Value|Name=Value" parameters; null when absent.</summary>
        public static string GetFirstValue(string parameters, string name, StringComparison comparison)
        {
            return GetFirstValue(parameters, name, comparison, "|", "=");
        }

        /// <summary>The first value of the name in parameters with the given pair separator and assignment sign; null when absent.</summary>
        public static string GetFirstValue(string parameters, string name, StringComparison comparison, string separator, string assignment)
        {
            foreach (var pair in (parameters ?? string.Empty).Split(new[] { separator }, StringSplitOptions.None))
            {
                var index = pair.IndexOf(assignment, StringComparison.Ordinal);
                if (index > 0 && string.Equals(pair.Substring(0, index).Trim(), name, comparison))
                {
                    return pair.Substring(index + assignment.Length);
                }
            }
            return null;
        }
    }

    public static class ItemStateHelper
    {
        public static bool IsPlannedStateName(string stateName)
        {
            return string.Equals(stateName?.Trim(), "Planned", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>The vault's optional features the explorer asks about.</summary>
    public static class EDMS
    {
        public static bool MelnotroAfsLifecycleIsAllowed(IEDMS_Vault vault)
        {
            return vault != null && vault.IsFeatureSupported("AfsLifecycle");
        }

        /// <summary>The vault's server has the part request service.</summary>
        public static bool PartRequestsIsAvailable(IEDMS_Vault vault)
        {
            return vault != null && vault.IsFeatureSupported("PartRequestsSupport");
        }

        /// <summary>The signed-in user may use part requests.</summary>
        public static bool PartRequestsIsAllowed(IEDMS_Vault vault)
        {
            return DXP.Utils.IsFeatureAllowed(vault, "PartRequests");
        }

        public static void ShowError(string message)
        {
            Logger.Debug("Error: " + message);
            System.Windows.Forms.MessageBox.Show(message, "Explorer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>Shows the error with its details (the vault's message) below it.</summary>
        public static void ShowError(string message, string details)
        {
            ShowError(string.IsNullOrEmpty(details) ? message : message + "\r\n" + details);
        }

        public static bool ShowConfirmYesNo(string message, string caption)
        {
            return System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes;
        }

        /// <summary>
        /// Waits for the vault's edit and tells whether it succeeded; a failure is shown to the user as
        /// the error text with the vault's message.
        /// </summary>
        public static bool HandleFirstEditResult(Rt_EDMS.IEDM_AsyncBasicResult result, string errorText)
        {
            if (result != null && !result.IsDone())
            {
                result.WaitUntilDone(-1);
            }
            var output = result?.GetOutput();
            if (output != null && output.GetSuccess())
            {
                return true;
            }
            ShowError(errorText, output?.GetMessage());
            return false;
        }
    }

}

namespace VaultExplorer.Common.Licensing
{
    /// <summary>What the vault's licences allow the explorer to show.</summary>
    public static class LicenseAccessibility
    {
        /// <summary>
        /// A parameter (column) is shown unless the vault marks it as licensed ("License_&lt;Name&gt;");
        /// then the signed-in user's licence must allow it.
        /// </summary>
        public static bool IsParameterAllowed(IEDMS_Vault vault, string parameterName)
        {
            if (vault == null || string.IsNullOrEmpty(parameterName) || !vault.IsFeatureSupported("License_" + parameterName))
            {
                return true;
            }
            var user = DXP.Edms.GetDxpServerManager()?.GetUserInfo();
            return user != null && user.FeatureAllowed(parameterName);
        }

        /// <summary>
        /// An item is shown when its content type is not held back by the vault: a content type the
        /// vault marks as licensed ("License_&lt;ContentTypeGUID&gt;") needs the signed-in user's licence.
        /// </summary>
        public static bool IsItemAllowed(IULB_Item item, IEDMS_Vault vault)
        {
            if (item == null || vault == null)
            {
                return false;
            }
            var contentType = item.GetContentTypeGUID();
            if (string.IsNullOrEmpty(contentType) || !vault.IsFeatureSupported("License_" + contentType))
            {
                return true;
            }
            var user = DXP.Edms.GetDxpServerManager()?.GetUserInfo();
            return user != null && user.FeatureAllowed(contentType);
        }

        /// <summary>
        /// A revision aspect is shown for a content type unless the vault marks the aspect or the content
        /// type as licensed ("License_&lt;GUID&gt;"); then the signed-in user's licence must allow each marked one.
        /// </summary>
        public static bool IsAspectAllowed(VaultExplorer.Common.Framework.AspectViewInfo aspect, IEDMS_Vault vault, string contentTypeGuid)
        {
            if (aspect == null || vault == null)
            {
                return false;
            }
            foreach (var feature in new[] { aspect.PluginDescriptor?.AspectGUID, contentTypeGuid })
            {
                if (string.IsNullOrEmpty(feature) || !vault.IsFeatureSupported("License_" + feature))
                {
                    continue;
                }
                var user = DXP.Edms.GetDxpServerManager()?.GetUserInfo();
                if (user == null || !user.FeatureAllowed(feature))
                {
                    return false;
                }
            }
            return true;
        }
    }
}

namespace VaultExplorer.Common.Services
{
    using VaultExplorer.Common.Managers;

    public static class AnalyticsMonitorService
    {
        public static void TrackFeatureValueAnalytic(string feature, long value)
        {
            Logger.Trace($"Analytics: {feature}={value}");
        }
    }

    /// <summary>The user's column choices per vault and grid, kept for the session.</summary>
    public static class UserPreferencesService
    {
        private static readonly Dictionary<string, List<string>> visibleColumns = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public static List<string> GetVisibleColumns(string vaultGuid, string key, IEDMS_Vault vault, IList<string> defaultColumns)
        {
            lock (visibleColumns)
            {
                return visibleColumns.TryGetValue(vaultGuid + "|" + key, out var columns) ? columns.ToList() : defaultColumns.ToList();
            }
        }

        public static void SetVisibleColumns(string vaultGuid, string key, IEnumerable<string> columns)
        {
            lock (visibleColumns)
            {
                visibleColumns[vaultGuid + "|" + key] = columns.ToList();
            }
        }
    }
}

namespace VaultExplorer.Common.Utils
{
    using System.Text;
    using RT_ClientServerInterface;

    public static class ClientCommandExtensions
    {
        /// <summary>The client's command launcher: commands go to the host's process launcher.</summary>
        public static ICommandLauncher GetCommandLauncher(this IClient client)
        {
            return client as ICommandLauncher ?? new ProcessCommandLauncher(client as IProcessLauncher);
        }

        /// <summary>Runs the command with "Name=Value|..." parameters; the command may write them back.</summary>
        public static void LaunchCommand(this ICommandLauncher launcher, string command, ref string parameters)
        {
            var text = new StringBuilder(parameters ?? string.Empty, 4096);
            launcher.LaunchCommand(new StringBuilder(command), text, text.Capacity, null);
            parameters = text.ToString();
        }

        private sealed class ProcessCommandLauncher : ICommandLauncher
        {
            private readonly IProcessLauncher launcher;

            public ProcessCommandLauncher(IProcessLauncher launcher)
            {
                this.launcher = launcher;
            }

            public void LaunchCommand(StringBuilder argCommand, StringBuilder argParameters, int argLength, IServerDocumentView argView)
            {
                if (launcher == null)
                {
                    throw new InvalidOperationException("The host runs no processes.");
                }
                launcher.SendMessage(argCommand, argParameters, argLength, argView);
            }

            public void GetCommandState(StringBuilder argCommand, StringBuilder argParameters, IServerDocumentView argView, ref bool argEnabled, ref bool argChecked, ref bool argVisible, StringBuilder argCaption, StringBuilder argImageFile)
            {
                launcher?.GetCommandState(argCommand, argParameters, argView, ref argEnabled, ref argChecked, ref argVisible, argCaption, argImageFile);
            }
        }
    }
}
