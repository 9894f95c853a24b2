using System.Collections.Generic;
using System.Drawing;
using System.Windows.Media.Imaging;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_ClientServerInterface;

namespace Melnotro.VersionControl.DomainServices
{
    public partial class IconFileImageExtractorService
    {
        public IconFileImageExtractorService(IClient client, IFileSystemService fileSystemService)
        {
            this.client = client;
            this.fileSystemService = fileSystemService;
            this.clientApi = client.GetClientAPI();
            this.syncRoot = new object();
            this.globalImportedDocumentImages = new Dictionary<string, BitmapImage>();
            this.mainImageList = new List<BitmapImage>();
            // Shell icons come on the window background colour, the product's bitmaps on magenta.
            this.windowsIconBackground = SystemColors.Window;
            this.applicationIconBackground = Color.Fuchsia;
            this.knownIconFolderPaths = GetKnownFolderPaths(this.clientApi);
            this.pluginIconFolderPaths = GetPluginFolderPaths();
            this.bmpFolders = GetPartitionedFolders(this.clientApi);
            this.isInstallationPartitioned = GetIsInstallationPartitioned();
            this.dpiScalingSuffixes = new Dictionary<DpiScaling, string>
            {
                { DpiScaling.DpiNormal, string.Empty },
                { DpiScaling.DpiScale2, "@2x" },
            };
            this.defaultLocations = new[] { ImageLocations.DocumentImages, ImageLocations.TheButtons, ImageLocations.MelnotroSystem, ImageLocations.PlugIn };
        }
    }
}
