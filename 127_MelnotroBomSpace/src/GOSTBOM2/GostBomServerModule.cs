using System;
using System.Linq;
using System.Text;
using GOSTBOM2.Config;
using RT_ClientServerInterface;

namespace GOSTBOM2
{
    /// <summary>
    /// The "GOSTBOM" server of the host: Run asks which documents to make (WPF choice) and makes
    /// them; Generate (Reports=0,1,2: parts list, purchased items, specification) makes them
    /// without asking. Both make them from the focused project and write back Files=path;path.
    /// </summary>
    public class GostBomServerModule : DXP.ServerModule
    {
        public const string ServerName = "GOSTBOM";

        public GostBomServerModule(IClient client) : base(client, ServerName)
        {
        }

        protected override void InitializeCommands()
        {
            CommandLauncher.RegisterCommand("Run", (context, parameters) => Answer(parameters, GostBom.Run(Configuration.Defaults)));
            CommandLauncher.RegisterCommand("Generate", Generate);
        }

        private void Generate(IServerDocumentView context, StringBuilder parameters)
        {
            string reports = parameters.ToString().Split('|').Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2 && string.Equals(p[0].Trim(), "Reports", StringComparison.OrdinalIgnoreCase))
                .Select(p => p[1].Trim()).FirstOrDefault() ?? Configuration.Defaults.TestParam;
            Answer(parameters, GostBom.Generate(new Configuration { TestParam = reports }));
        }

        private static void Answer(StringBuilder parameters, System.Collections.Generic.List<string> files)
        {
            parameters.Clear().Append("Files=" + string.Join(";", files));
        }
    }
}
