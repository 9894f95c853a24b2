using System;
using System.Windows;
using System.Windows.Input;

namespace Melnotro.Controls.Wpf.Documentation
{
    /// <summary>Names a help topic: the server, the view and an optional context inside the view.</summary>
    public class HelpKey
    {
        public HelpKey(string serverName, string viewName, string contextName = null)
        {
            ServerName = serverName;
            ViewName = viewName;
            ContextName = contextName;
        }

        public string ServerName { get; }

        public string ViewName { get; }

        public string ContextName { get; }

        public override string ToString() => string.Join(".", new[] { ServerName, ViewName, ContextName }).Trim('.');
    }
}

namespace Melnotro.Controls.Wpf
{
    using Melnotro.Controls.Wpf.Documentation;

    /// <summary>
    /// Help topics attached to windows: F1 in a window with a help topic asks the help provider to show it.
    /// </summary>
    public static class Help
    {
        public static readonly DependencyProperty ServerNameProperty = DependencyProperty.RegisterAttached(
            "ServerName", typeof(string), typeof(Help), new PropertyMetadata(null, OnHelpChanged));

        public static readonly DependencyProperty NameProperty = DependencyProperty.RegisterAttached(
            "Name", typeof(string), typeof(Help), new PropertyMetadata(null, OnHelpChanged));

        public static readonly DependencyProperty ContextProperty = DependencyProperty.RegisterAttached(
            "Context", typeof(string), typeof(Help), new PropertyMetadata(null, OnHelpChanged));

        /// <summary>Shows a help topic; the host sets it. Without it F1 does nothing.</summary>
        public static Action<HelpKey> Provider { get; set; }

        public static string GetServerName(DependencyObject element) => (string)element.GetValue(ServerNameProperty);

        public static void SetServerName(DependencyObject element, string value) => element.SetValue(ServerNameProperty, value);

        public static string GetName(DependencyObject element) => (string)element.GetValue(NameProperty);

        public static void SetName(DependencyObject element, string value) => element.SetValue(NameProperty, value);

        public static string GetContext(DependencyObject element) => (string)element.GetValue(ContextProperty);

        public static void SetContext(DependencyObject element, string value) => element.SetValue(ContextProperty, value);

        public static HelpKey GetHelpKey(DependencyObject element)
        {
            for (var current = element; current != null; current = System.Windows.Media.VisualTreeHelper.GetParent(current) ?? LogicalTreeHelper.GetParent(current))
            {
                var server = GetServerName(current);
                if (server != null)
                    return new HelpKey(server, GetName(current), GetContext(current));
                if (current is System.Windows.Window)
                    break;
            }
            return null;
        }

        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, HelpKey> Preferences = new System.Runtime.CompilerServices.ConditionalWeakTable<object, HelpKey>();

        /// <summary>The help topic of a preferences page (server and page name).</summary>
        public static void RegisterHelpPreference(object page, string serverName, string name)
        {
            Preferences.Remove(page);
            Preferences.Add(page, new HelpKey(serverName, name));
        }

        public static void ShowHelp(DependencyObject element)
        {
            var key = GetHelpKey(element);
            if (key != null)
                Provider?.Invoke(key);
        }

        private static void OnHelpChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element && !(element.GetValue(HookedProperty) is bool hooked && hooked))
            {
                element.SetValue(HookedProperty, true);
                element.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, (s, a) =>
                {
                    ShowHelp((DependencyObject)a.OriginalSource ?? element);
                    a.Handled = true;
                }));
            }
        }

        private static readonly DependencyProperty HookedProperty = DependencyProperty.RegisterAttached(
            "Hooked", typeof(bool), typeof(Help), new PropertyMetadata(false));
    }
}
