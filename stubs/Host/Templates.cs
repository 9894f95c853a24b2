// Stand-in for the CAD host: the workspace's template preferences (sections [Templates] and
// [DefaultTemplates] of the options file) and the workspace the EDP helpers get from the host.
using System;
using System.Linq;
using System.Reflection;
using RT_Workspace;

namespace Melnotro.HostStandIn
{
    public partial class WorkspacePreferences
    {
        private const string TemplatesSection = "Templates";
        private const string DefaultsSection = "DefaultTemplates";

        /// <summary>The template folder: [Templates] Path, else the "Templates" folder of the data folder.</summary>
        public string GetTemplatePath_Sch()
        {
            return Environment.ExpandEnvironmentVariables(GetTemplatePath_NotExpanded());
        }

        public string GetTemplatePath_NotExpanded()
        {
            string path;
            return options.TryGet(TemplatesSection, "Path", out path) ? path : string.Empty;
        }

        public void SetTemplatePath_NotExpanded(string argValue)
        {
            options.Set(TemplatesSection, "Path", argValue ?? string.Empty);
        }

        public TTemplateSource GetTemplateSource()
        {
            string text;
            TTemplateSource source;
            return options.TryGet(TemplatesSection, "Source", out text) && Enum.TryParse(text, out source) ? source : TTemplateSource.tsLocal;
        }

        public void SetTemplateSource(TTemplateSource argValue)
        {
            options.Set(TemplatesSection, "Source", argValue.ToString());
        }

        /// <summary>Default template of a document kind ("Kind" or "ProjectKind:Kind"); empty when none.</summary>
        public string GetDefaultTemplateFile_NotExpanded(string argDocKind)
        {
            string path;
            return options.TryGet(DefaultsSection, argDocKind, out path) ? path : string.Empty;
        }

        public void SetDefaultTemplateFile_NotExpanded(string argDocKind, string argPath)
        {
            options.Set(DefaultsSection, argDocKind, argPath ?? string.Empty);
        }

        public void ClearDefaultTemplateFiles()
        {
            foreach (var kind in options.Values(DefaultsSection).Select(v => v.Key).ToList())
            {
                options.Set(DefaultsSection, kind, string.Empty);
            }
        }
    }

    public partial class HostClient
    {
        /// <summary>
        /// The EDP helpers (EDP.GlobalVars of PCB.dll) take the workspace from the host's
        /// WorkspaceManager.DLL export, which the stand-in does not have: it hands them its own.
        /// </summary>
        private void ProvideEdpWorkspace()
        {
            var edpGlobals = Type.GetType("EDP.GlobalVars, PCB");
            edpGlobals?.GetField("workspace", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, HostObject.Wrap<IWorkspace>(workspace));
        }
    }
}
