/*
 * Hosts an HTML view whose addresses are tied to a base address and a scene address. Navigation
 * requests are parsed into a document path; absolute http or https targets are used unchanged, and
 * any other path is appended to the base address. The address reported to callers is rebuilt from
 * the scene and base addresses. The caption shows the current address relative to the base.
 */
using System.Runtime.InteropServices;
using Melnotro.WebAppHost.Constants;
using Melnotro.WebAppHost.Helpers;
using RT_ClientServerInterface;

namespace Melnotro.WebAppHost.Forms
{
    public class BrowserSceneExternalForm : HTMLViewExternalForm, INotificationHandler
    {
        private readonly string sceneAddress;
        private readonly string baseAddress;

        public BrowserSceneExternalForm(string sceneAddress, string baseAddress, bool useThemedBackground)
            : base(useThemedBackground)
        {
            this.sceneAddress = sceneAddress;
            this.baseAddress = baseAddress;
        }

        protected override void NavigateToImpl(string url)
        {
            string editorKind = null;
            string parameters = null;
            string documentPath = null;
            // The navigation system splits the destination string into editor kind, parameters and
            // document path; only the document path decides the target below.
            DXP.GlobalVars.Client.GetNavigationSystem().ParseDestinationString(url, ref editorKind, ref parameters,
                ref documentPath);

            string destinationPath;
            if (System.Uri.TryCreate(documentPath, System.UriKind.RelativeOrAbsolute, out var relativeUri) && relativeUri.IsAbsoluteUri &&
                (relativeUri.Scheme == System.Uri.UriSchemeHttp || relativeUri.Scheme == System.Uri.UriSchemeHttps))
            {
                destinationPath = documentPath;
            }
            else
            {
                destinationPath = this.baseAddress + documentPath;
            }

            base.NavigateToImpl(destinationPath);
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public override string GetAddress()
        {
            return UriHelper.GetSceneBasedAddress(this.sceneAddress, this.baseAddress, base.GetAddress());
        }

        public override string GetCaption()
        {
            // Reads the raw address from the base class rather than the overridden GetAddress, so
            // the caption is not scene-based.
            var address = base.GetAddress();
            // about:blank, in any letter case, becomes an empty caption.
            if (string.Equals(address, UriConsts.AboutBlank, System.StringComparison.OrdinalIgnoreCase))
            {
                address = string.Empty;
            }

            address = UriHelper.GetRelativeAddress(this.baseAddress, address);

            return address;
        }

        public void HandleNotification([In, MarshalAs(UnmanagedType.Interface)] INotification argNotification)
        {
            if (argNotification is IDocumentFormNotification formNotification)
            {
                int notificationCode = formNotification.GetCode();
                switch (notificationCode)
                {
                }
            }
        }
    }
}
