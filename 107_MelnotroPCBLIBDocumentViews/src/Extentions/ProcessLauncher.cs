/*
 * Wraps the client as an IProcessLauncher so a command and its parameter text can be sent to a
 * server document view. The length passed is the parameter text length plus one, or zero when the
 * parameters are null.
 */
namespace Melnotro.PCBLIB.DocumentViews.Extentions
{
    using System.Text;

    using RT_ClientServerInterface;

    public class ProcessLauncher
    {
        private IProcessLauncher launcher;

        public ProcessLauncher(IClient client)
        {
            this.launcher = (IProcessLauncher)client;
        }

        public void SendMessage(string command, string paramSet, IServerDocumentView serverDocumentView)
        {
            this.launcher.SendMessage(new StringBuilder(command), new StringBuilder(paramSet), paramSet != null ? paramSet.Length + 1 : 0, serverDocumentView);
        }
    }
}
