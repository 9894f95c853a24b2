using System.Collections.Generic;
using DXP;
using Melnotro.WebAppHost.Forms;
using RT_ClientServerInterface;
using RT_WebAppHost;

namespace Melnotro.WebAppHost.Module
{
    /// <summary>
    /// The "WebAppHost" server: creates the browser forms other servers embed and opens browser
    /// scenes; host notifications are passed on to the open scene forms.
    /// </summary>
    public class WebAppHostModule : ServerModule, IWebAppHostModule
    {
        public const string ServerName = "WebAppHost";

        private readonly List<BrowserSceneExternalForm> sceneForms = new List<BrowserSceneExternalForm>();

        public WebAppHostModule(IClient argClient) : base(argClient, ServerName)
        {
        }

        public object CreateSimpleBrowserForm(object argParent, TBrowserOptionsSet argOptions)
        {
            return new HTMLViewExternalForm(false);
        }

        protected override void InitializeCommands()
        {
            CommandLauncher.RegisterCommand("OpenScene", OpenSceneCommand);
        }

        /// <summary>
        /// Parameters: Scene (the scene address reported to the host), BaseAddress (what relative
        /// destinations resolve against) and Url (the destination); the shown address and caption
        /// are returned as Address and Caption.
        /// </summary>
        private void OpenSceneCommand(IServerDocumentView argContext, ref string argParameters)
        {
            var parameters = new ParameterList(argParameters);
            var form = new BrowserSceneExternalForm(parameters["Scene"], parameters["BaseAddress"], false);
            sceneForms.Add(form);
            form.FormClosed += (s, e) => sceneForms.Remove(form);
            form.NavigateTo(parameters["Url"]);
            form.Show();

            parameters.AddOrReplaceParameter("Address", form.GetAddress());
            parameters.AddOrReplaceParameter("Caption", form.GetCaption());
            argParameters = parameters.ToString();
        }

        protected override void ReceiveNotificationImpl(INotification argNotification)
        {
            foreach (var form in sceneForms.ToArray())
            {
                form.HandleNotification(argNotification);
            }
        }
    }
}
