// Stand-in for the CAD host: its Output Job system, which runs one output of a plug-in's output generator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using RT_Outputs;

namespace Melnotro.HostStandIn
{
    /// <summary>
    /// "Host &lt;generator.dll&gt; OutputJob Generate|FileNames "Name=Value|..."" runs one output of the
    /// focused project. The generator assembly's output factory (a class with Initialize(client),
    /// CreateSettings(generator) and CreateHost(settings, folder)) is created as the host does it.
    /// Parameters the host reads: Name (the output's name), Type (its kind, by default
    /// "BOM_PartType"), Document ("[Project]" or a document of the project), Folder, FileName,
    /// Prefix; the whole parameter string is also handed to the output's settings.
    /// </summary>
    public static class OutputJobs
    {
        public const string ServerName = "OutputJob";

        public static bool IsOutputJobServer(string server)
        {
            return string.Equals(server, ServerName, StringComparison.OrdinalIgnoreCase);
        }

        public static int Run(HostClient client, string file, string process, string parameters, TextWriter output)
        {
            DXP.GlobalVars.Client = client;
            var job = new OutputJob(client, parameters);
            try
            {
                var factoryType = Assembly.LoadFrom(file).GetTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract
                    && t.GetMethod("Initialize") != null && t.GetMethod("CreateSettings") != null && t.GetMethod("CreateHost") != null);
                if (factoryType == null)
                {
                    client.Report("error", file + " has no output factory.");
                    return 2;
                }
                var factory = Activator.CreateInstance(factoryType);
                Call(factory, "Initialize", client);
                var settings = Call(factory, "CreateSettings", HostObject.Wrap(job));
                Call(settings, "ImportFromParameters", parameters, '|');
                var host = Call(factory, "CreateHost", settings, job.Folder);
                try
                {
                    switch (process.ToUpperInvariant())
                    {
                        case "GENERATE":
                            Call(host, "GenerateOutput");
                            job.Generated.ForEach(f => output.WriteLine("[output] " + f));
                            break;
                        case "FILENAMES":
                            var names = new Strings();
                            Call(host, "GetOutputFileNames", names);
                            names.Items.ForEach(f => output.WriteLine("[output] " + f));
                            break;
                        default:
                            client.Report("error", "The Output Job system has no process '" + process + "'.");
                            break;
                    }
                }
                finally
                {
                    Call(host, "Dispose");
                }
            }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                client.Report("error", "Output '" + job.DM_ViewName() + "' failed: " + cause.GetType().Name + ": " + cause.Message);
            }
            return client.ErrorCount > 0 ? 1 : 0;
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods().First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        /// <summary>
        /// Splits "A=1|B="x|y"" at the bars outside quotes.
        /// </summary>
        public static Dictionary<string, string> Split(string parameters)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var part = new StringBuilder();
            var quoted = false;
            foreach (var c in (parameters ?? string.Empty) + "|")
            {
                if (c == '"')
                    quoted = !quoted;
                if (c == '|' && !quoted)
                {
                    var text = part.ToString();
                    var separator = text.IndexOf('=');
                    if (separator > 0)
                        result[text.Substring(0, separator).Trim()] = text.Substring(separator + 1).Trim().Trim('"');
                    part.Clear();
                    continue;
                }
                part.Append(c);
            }
            return result;
        }
    }

    /// <summary>
    /// One output of an output job, as its generator sees it: the generator's host side
    /// (IOutputGenerator), its configuration (IOutputer) and the predefined output it is.
    /// </summary>
    public class OutputJob
    {
        private readonly HostClient client;
        private readonly Dictionary<string, string> parameters;

        public OutputJob(HostClient client, string parameters)
        {
            this.client = client;
            this.parameters = OutputJobs.Split(parameters);
        }

        public List<string> Generated { get; } = new List<string>();

        private string Get(string name, string defaultValue = "")
        {
            string value;
            return parameters.TryGetValue(name, out value) ? value : defaultValue;
        }

        public string Folder
        {
            get { return Get("Folder"); }
        }

        // IOutputGenerator
        public WorkspaceProject GetProject() { return (WorkspaceProject)client.Workspace.DM_FocusedProject(); }
        public string GetDocumentPath() { return Get("Document", "[Project]"); }
        public string GetExplicitTargetFileName() { return Get("FileName"); }
        public string GetTargetPrefix() { return Get("Prefix"); }
        public bool GetOpenOutputs() { return false; }
        public bool GetAddToProject() { return false; }
        public void Notify_FinishGeneratingOutputFile(string argGeneratedFileName) { Generated.Add(argGeneratedFileName); }

        // IOutputGeneratorWithExtraInfo, IOutputerExtraInfo_Outputer
        public object GetExtraInfo() { return this; }
        public OutputJob GetOutputConfiguration() { return this; }
        public TPageOptionsRecord GetPageOptions() { return new TPageOptionsRecord { PaperIndexUnknown = true, Scale = 100 }; }

        // IOutputer: the output's own parameters are none; its settings come from the parameter string.
        public string DM_ViewName() { return Get("Name", "Bill of Materials"); }
        public string DM_GeneratorName() { return Get("Type", "BOM_PartType"); }
        public string DM_GetDescription() { return DM_ViewName(); }
        public int DM_ParameterCount() { return 0; }
        public DesignParameter DM_Parameters(int argIndex) { throw new ArgumentOutOfRangeException(nameof(argIndex)); }
        public OutputJob DM_PredefinedOutput() { return this; }

        // IPredefinedOutput: the kind's own orders are none, so the generator's defaults apply.
        public string DM_SetName() { return DM_GeneratorName(); }
        public string DM_SortOrder() { return string.Empty; }
        public string DM_GroupOrder() { return string.Empty; }
        public string DM_VisibleOrder() { return string.Empty; }
    }

    /// <summary>A list of strings the host hands to plug-ins to fill.</summary>
    public class Strings : RT_CommonInterfaces.IStrings
    {
        public List<string> Items { get; } = new List<string>();

        public int GetCount() { return Items.Count; }
        public string GetItem(int argIndex) { return Items[argIndex]; }
        public void Add(string argValue) { Items.Add(argValue); }
    }
}
