/*
 * COM-visible entry point that merges the shared WPF resource dictionaries into the theme before
 * creating the server module for the given client.
 */
namespace CSharpPlugin
{
    using System.Runtime.InteropServices;
    using Melnotro.ActiveBOM.Server;
    using Melnotro.Controls.Wpf.Themes;
    using RT_ClientServerInterface;

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PluginFactory
    {
        public object InvokePluginFactory(IClient client)
        {
            // Merging comes before the module is built, so the resources are in place before any
            // module code runs.
            ThemeManager.MergedDictionary(BuildDictionaryByAssembly());
            return new ActiveBomServerModule(client);
        }

        private static System.Windows.ResourceDictionary BuildDictionaryByAssembly()
        {
            var dictionary = new System.Windows.ResourceDictionary
            {
                MergedDictionaries = 
                {
                    ThemeManager.GetAssemblyDictionary("/Melnotro.Controls.Wpf;component/Resources/Common.xaml"),
                    ThemeManager.GetAssemblyDictionary("/Melnotro.Designer.SystemDesign;component/Resources/Resources.xaml")
                }
            };
            return dictionary;
        }
    }
}
