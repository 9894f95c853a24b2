using System.Windows;
using Melnotro.Controls.Wpf.Documentation;

namespace Melnotro.Controls.Wpf.Extensions
{
    /// <summary>Gives a window its help topic, so that F1 in it shows that topic.</summary>
    public class HelpWindowDecorator
    {
        public HelpWindowDecorator(string serverName, string viewName = null, string contextName = null)
            : this(new HelpKey(serverName, viewName, contextName))
        {
        }

        public HelpWindowDecorator(HelpKey helpKey)
        {
            HelpKey = helpKey;
        }

        public HelpKey HelpKey { get; }

        public void ApplyTo(System.Windows.Window window)
        {
            if (window == null || HelpKey == null)
                return;
            Help.SetServerName(window, HelpKey.ServerName);
            Help.SetName(window, HelpKey.ViewName);
            Help.SetContext(window, HelpKey.ContextName);
        }
    }
}
