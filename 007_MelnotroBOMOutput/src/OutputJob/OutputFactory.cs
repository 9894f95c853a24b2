/*
 * COM-visible entry point through which the host creates output job objects. Initialize stores the
 * client in a static property shared by the whole process, and a later call replaces it. The
 * Create methods construct settings, hosts, dialogs and metafile helpers around the supplied
 * generator or settings.
 */
using RT_ClientServerInterface;
using RT_Outputs;
using System.Runtime.InteropServices;

namespace Melnotro.BOM.Output.OutputJob
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class OutputFactory
    {
        public static IClient Client { get; private set; }

        public void Initialize(IClient client)
        {
            Client = client;
        }

        public OutputSettings CreateSettings(IOutputGenerator outputGenerator)
        {
            return new OutputSettings(outputGenerator);
        }

        public OutputHost CreateHost(OutputSettings settings, string targetFolder)
        {
            return new OutputHost(settings, targetFolder);
        }

        public OutputSettingsDialog CreateSettingsDialog()
        {
            return new OutputSettingsDialog();
        }

        public OutputMetafileHelper CreateMetafileHelper(OutputSettings settings)
        {
            return new OutputMetafileHelper(settings);
        }

    }
}
