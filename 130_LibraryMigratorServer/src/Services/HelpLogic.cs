using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Documentation;

namespace LibraryMigrator.Server.Services
{
    /// <summary>
    /// Opens the help topic of a server's view (and context within it) through the help
    /// provider the host installed.
    /// </summary>
    public static class HelpLogic
    {
        public static void ShowHelp(string serverName, string viewName, string contextName)
        {
            Help.Provider?.Invoke(new HelpKey(serverName, viewName, contextName));
        }
    }
}
