/*
 * Resolves small images for document kinds and file names. A document-kind lookup first checks a
 * shared cache guarded by syncRoot. On a miss, kinds starting with "UNKNOWN" get a shell icon
 * taken from a temporary empty file. Other kinds get an image file found by searching partitioned,
 * known and plugin folders in that order. Found images have their background colour made
 * transparent and are cached under the name they were found by, so later calls skip the disk.
 * Images that are not found are never cached, so every later request searches again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using System.Windows.Media.Imaging;
using Melnotro.Vcs.Git.Extensions;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Melnotro.Vcs.Git.Services
{
    internal class IconService : IIconService
    {
        /// <summary>
        /// Compared as a case-insensitive prefix in GetImageFromDocumentKind to send a kind to the
        /// shell-icon path.
        /// </summary>
        private const string DocKindUnknown = "UNKNOWN";
        /// <summary>
        /// CheckWithAllExtensions tries .png before .bmp.
        /// </summary>
        private const string ExtPreferable = ".png";
        private const string ExtClassic = ".bmp";
        private const string VectorExt = ".svg";
        /// <summary>
        /// Appended to the icon name for managed projects, so a project kind looks up a separate
        /// image.
        /// </summary>
        private const string ManagedProjectImageSuffix = "_managed";

        private const string DocumentImagesPluginFolder = "DocumentImages";
        private const string ButtonsPluginFolder = "Buttons";
        private const string HelpImagesPluginFolder = "\\Help\\Images";
        /// <summary>
        /// GetIsInstallationPartitioned treats the presence of this file under the system folder as
        /// a partitioned install.
        /// </summary>
        private const string PrefFolderIniFile = "System\\PrefFolder.ini";

        /// <summary>
        /// Flag bits for SHGetFileInfo in GetSmallFileIcon. FileAttributeNormal is the attribute
        /// passed for the named file.
        /// </summary>
        private const uint ShgfiIcon = 0x100;
        private const uint ShgfiLinkoverlay = 0x00008000;
        private const uint ShgfiSmallicon = 0x1;
        private const uint ShgfiUsefileattributes = 0x10;
        private const uint FileAttributeNormal = 0x00000080;

        private readonly IFileSystemService fileSystemService;
        private readonly Color windowsIconBackground;
        private readonly Color applicationIconBackground;
        private readonly DXP.IClient client;
        /// <summary>
        /// Keyed by document kind or by icon name. Every read and write takes syncRoot.
        /// </summary>
        private readonly Dictionary<string, BitmapImage> globalImportedDocumentImages;
        private readonly object syncRoot;
        private readonly DXP.IClientAPI_Interface clientApi;
        private readonly List<BitmapImage> mainImageList;
        /// <summary>
        /// When true, CheckFileName tries bmpFolders before anything else.
        /// </summary>
        private readonly bool isInstallationPartitioned;
        private readonly Dictionary<ImageLocations, string> knownIconFolderPaths;
        private readonly Dictionary<ImageLocations, string> pluginIconFolderPaths;
        /// <summary>
        /// Used by FindFileImage when the caller passes no locations.
        /// </summary>
        private readonly ImageLocations[] defaultLocations;
        private readonly string[] bmpFolders;

        /// <inheritdoc />
        public BitmapImage GetImageFromFileName(string fileName, bool checkForTextFiles)
        {
            var docKind = client.GetDocumentKindFromDocumentFileName(fileName, checkForTextFiles);
            return GetImageFromDocumentKind(docKind);
        }

        /// <inheritdoc />
        public string FindFileImage(string fileName, ImageLocations[] locations = null)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                var curImgName = fileName;
                locations = locations ?? defaultLocations;

                //Calculate dpi scaling file names to check
                var baseName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
                var scalingSuffixToCheck = clientApi.GetDpiScalingSuffix();
                var fullNameWithScaling = baseName + scalingSuffixToCheck + Path.GetExtension(fileName);

                // The first hit wins. For "PCB" and a suffix S, the candidates are "PCB.svg",
                // "PCBS" and "PCB". Each goes to CheckFileName, which keeps only the file name and
                // appends the image extensions itself. The scaled candidate is skipped when the
                // suffix is empty.
                if ((CheckFileName(baseName + VectorExt, locations, out curImgName)) || //check for svg - doesn't depend on dpi
                    (!(string.IsNullOrEmpty(scalingSuffixToCheck)) && CheckFileName(fullNameWithScaling, locations, out curImgName)) || //check for scaled image if needed
                    (CheckFileName(fileName, locations, out curImgName))) // fallback to default name
                {
                    return curImgName;
                }
            }

            // An empty result means not found; AddImageToImageList then finds no file and returns
            // null.
            return string.Empty;
        }

        private static string GetActualProjectImageFileName(string sourceName, bool isManagedProject)
        {
            if (!isManagedProject)
                return sourceName;

            // "Project" becomes "Project_managed".
            return sourceName + ManagedProjectImageSuffix;
        }

        private static BitmapImage BitmapToImageSource(Bitmap bitmap, Color transparentColor)
        {
            // MakeTransparent changes the passed bitmap in place before conversion.
            bitmap.MakeTransparent(transparentColor);
            return bitmap.ToBitmapImage();
        }

        private static string[] GetPartitionedFolders(DXP.IClientAPI_Interface clientApi)
        {
            // CheckFileName walks this array in order, so Buttons is searched before
            // DocumentImages.
            return
                new[]
                {
                    clientApi.SpecialFolder_MelnotroSystemButtons(),
                    clientApi.SpecialFolder_MelnotroSystemDocumentImages()
                };
        }

        private static Dictionary<ImageLocations, string> GetKnownFolderPaths(DXP.IClientAPI_Interface clientApi)
        {
            // Each location maps to an absolute folder from the client API. CheckFileName uses
            // only the entries whose key is among the requested locations.
            return
                new Dictionary<ImageLocations, string>
                {
                    {ImageLocations.SystemDocumentImages, clientApi.SpecialFolder_MelnotroSystemDocumentImages()},
                    {ImageLocations.SystemButtons, clientApi.SpecialFolder_MelnotroSystemButtons()},
                    {ImageLocations.System, clientApi.SpecialFolder_MelnotroSystem()},
                    {ImageLocations.Help, clientApi.SpecialFolder_MelnotroHelp()},
                    {ImageLocations.Extensions, clientApi.SpecialFolder_MelnotroExtensions()}
                };
        }

        private static Dictionary<ImageLocations, string> GetPluginFolderPaths()
        {
           // Folder names looked for inside each child folder of the extensions folder.
           return
               new Dictionary<ImageLocations, string>
               {
                   {ImageLocations.SystemDocumentImages, DocumentImagesPluginFolder},
                   {ImageLocations.SystemButtons, ButtonsPluginFolder},
                   {ImageLocations.Help, HelpImagesPluginFolder}
               };
        }

        private static Icon GetSmallFileIcon(string name, bool linkOverlay)
        {
            var shfi = default(NativeMethods.Shfileinfo);

            // The bits are disjoint, so adding them equals OR. Icon with UseFileAttributes is
            // 0x110, SmallIcon makes 0x111, and the link overlay makes 0x8111.
            uint flags = ShgfiIcon | ShgfiUsefileattributes;
            if (linkOverlay)
                flags += ShgfiLinkoverlay;

            flags += ShgfiSmallicon;

            NativeMethods.SHGetFileInfo(name, FileAttributeNormal, ref shfi, (uint)System.Runtime.InteropServices.Marshal.SizeOf(shfi), flags);

            // Copy (clone) the returned icon to a new object, thus allowing us to free 
            // the unmanaged resources to prevent a memory leak
            try
            {
                // Clone gives an Icon independent of the shell handle, so the handle can be
                // destroyed in finally while the clone stays usable. Without DestroyIcon, each
                // call would keep one icon handle alive.
                return (Icon)Icon.FromHandle(shfi.hIcon).Clone();
            }
            finally
            {
                NativeMethods.DestroyIcon(shfi.hIcon);
            }
        }

        /// <summary>
        /// Gets the image by document kind name.
        /// </summary>
        /// <param name="documentKind">Name of the document kind.</param>
        /// <returns>Bitmap of the corresponding image source icon.</returns>
        private BitmapImage GetImageFromDocumentKind(string documentKind, bool isManagedProject = false)
        {
            BitmapImage result;
            // Managed projects skip the cache read. The window kind's icon name gets the managed
            // suffix, or the kind itself if no window kind is registered. That name is searched on
            // disk on every call, though GetImageFromSystemPath still stores what it finds.
            if (isManagedProject)
            {
                var serverWindowKind = DXP.IClientHelper.GetWindowKindByName(client, documentKind);
                result = GetImageFromSystemPath(serverWindowKind != null
                    ? GetActualProjectImageFileName(serverWindowKind.GetIconName(), true)
                    : GetActualProjectImageFileName(documentKind, true));
            }
            else
            {
                var isCachedResult = false;
                // The lock covers only the lookup. Two threads that miss at once both load the
                // image, and TryAddImageToCache keeps whichever was stored first.
                lock (syncRoot)
                {
                    isCachedResult = globalImportedDocumentImages.TryGetValue(documentKind, out result);
                }

                if (!isCachedResult)
                {
                    if (documentKind.StartsWith(DocKindUnknown, StringComparison.OrdinalIgnoreCase))
                    {
                        // GetTempPath ends with a separator, so the file lands directly in the
                        // temp folder. The GUID keeps concurrent calls apart, and the kind forms
                        // the end of the name the shell chooses the icon from.
                        var tempFileName = Path.GetTempPath() + Guid.NewGuid().ToString() + documentKind;
                        try
                        {
                            fileSystemService.CreateEmptyFile(tempFileName);
                            result = GetImageFromPath(documentKind, tempFileName);
                        }
                        finally
                        {
                            // Runs even when icon extraction throws, so no temp file is left
                            // behind.
                            fileSystemService.DeleteFile(tempFileName);
                        }
                    }
                    else
                    {
                        var serverWindowKind = DXP.IClientHelper.GetWindowKindByName(client, documentKind);
                        // A registered window kind supplies its own icon name; otherwise the kind
                        // string itself is used as the image name.
                        result = GetImageFromSystemPath(serverWindowKind != null
                            ? serverWindowKind.GetIconName()
                            : documentKind);
                        // GetImageFromSystemPath cached the image under the icon name. This also
                        // stores it under the kind, so the next call hits the cache by kind.
                        if (result != null)
                            TryAddImageToCache(documentKind, result);
                    }
                }
            }
            
            return result;
        }

        private BitmapImage GetImageFromPath(string documentKind, string fileName)
        {
            var icon = GetSmallFileIcon(fileName, false);
            if (icon == null)
                return null;

            var bitmap = icon.ToBitmap();
            // The cached image and the returned image come from separate conversions of the same
            // bitmap.
            TryAddImageToCache(documentKind, BitmapToImageSource(bitmap, windowsIconBackground));
            return BitmapToImageSource(bitmap, windowsIconBackground);
        }

        /// <summary>
        /// Loads the image found for the given name in the known image folders
        /// and caches it if it was found.
        /// </summary>
        /// <param name="documentKind">Name of the image to look for.</param>
        /// <returns>The image built from the system path.</returns>
        private BitmapImage GetImageFromSystemPath(string documentKind)
        {
            // Load the image using the full file name on the root of the search patch
            var bitmap = AddImageToImageList(mainImageList, this.FindFileImage(documentKind));

            if (bitmap != null) //do not cache not found images
                TryAddImageToCache(documentKind, bitmap);

            return bitmap;
        }

        private void TryAddImageToCache(string key, BitmapImage image)
        {
            lock (syncRoot)
            {
                // The first image stored for a key is kept, and later additions for that key are
                // dropped.
                if (!globalImportedDocumentImages.ContainsKey(key))
                {
                    globalImportedDocumentImages.Add(key, image);
                }
            }
        }

        private BitmapImage AddImageToImageList(List<BitmapImage> imageList, string imageFile)
        {
            if (fileSystemService.IsFileExists(imageFile))
            {
                // The loaded image is cast to Bitmap, and the application background colour is
                // made transparent.
                var bitmap = BitmapToImageSource((Bitmap)Image.FromFile(imageFile), applicationIconBackground);
                imageList.Add(bitmap);
                return bitmap;
            }

            return null; //could not find the icon file
        }

        /// <summary>
        /// Checks if a certain image name exists with any of the considered extensions (.png/.bmp).
        /// If it exists, foundFileName receives the file name with the found extension.
        /// </summary>
        /// <param name="fileNameOnly">File to check for (WITHOUT extension).</param>
        /// <param name="foundFileName">Found file name with its extension.</param>
        /// <returns>True if the file exists with one of the extensions.</returns>
        private bool CheckWithAllExtensions(string fileNameOnly, out string foundFileName)
        {
            foundFileName = fileNameOnly; //provide a default initial value

            //checks for new image format (.png)
            var fileNameWithExt = fileNameOnly + ExtPreferable;
            if (fileSystemService.IsFileExists(fileNameWithExt))
            {
                foundFileName = fileNameOnly + ExtPreferable;
                return true;
            }

            //checks for classic image format (.bmp)
            var fileNameWithExt2 = fileNameOnly + ExtClassic;
            if (fileSystemService.IsFileExists(fileNameWithExt2))
            {
                foundFileName = fileNameOnly + ExtClassic;
                return true;
            }

            //file does not exist with either .png or .bmp
            return false;
        }

        private bool CheckFileName(string fileNameToTry, ImageLocations[] locations, out string foundFileName)
        {
            // Only the file name part is used; any directory in the candidate is replaced by each
            // search folder in turn.
            var baseFileName = Path.GetFileName(fileNameToTry);

            //Forcibly load from the partitioned "DocumentImages" and "Buttons" folders first if the install is partitioned
            if (isInstallationPartitioned)
            {
                // These folders are tried whatever locations were requested.
                foreach (var bmpFolder in bmpFolders)
                {
                    var buttonPath2Check = Path.Combine(bmpFolder, baseFileName);

                    //only the classic format is looked for in the partitioned folders
                    if (fileSystemService.IsFileExists(buttonPath2Check + ExtClassic))
                    {
                        foundFileName = buttonPath2Check + ExtClassic;
                        return true;
                    }
                }
            }

            //Always load common images from known locations first
            foreach (var knownIconFolderPair in knownIconFolderPaths)
            {
                var pathToCheck = Path.Combine(knownIconFolderPair.Value, baseFileName);

                if (!locations.Contains(knownIconFolderPair.Key))
                    continue;

                if (CheckWithAllExtensions(pathToCheck, out foundFileName))
                    return true;
            }

            //Check for images added in plugins (if needed)
            if (locations.Contains(ImageLocations.Extensions))
            {
                // Only immediate child folders of the extensions folder are walked.
                // GetChildFolders yields nothing when that folder is missing or inaccessible.
                foreach (var extPath in fileSystemService.GetChildFolders(clientApi.SpecialFolder_MelnotroExtensions(),
                    false))
                {
                    foreach (var pluginPath in pluginIconFolderPaths)
                    {
                        // Plugin subfolders are filtered by the same locations. Requesting
                        // Extensions alone therefore searches no plugin subfolder, only the
                        // extensions root reached in the known-folder loop.
                        if (!locations.Contains(pluginPath.Key))
                            continue;

                        var pluginIconFolderPath = Path.Combine(extPath, pluginPath.Value);
                        var pluginButtonPath = Path.Combine(pluginIconFolderPath, baseFileName);
                        if (CheckWithAllExtensions(pluginButtonPath, out foundFileName))
                            return true;

                    }
                }
            }

            // Set to empty so a failed search returns no name rather than the last path tried.
            foundFileName = string.Empty;
            return false;
        }

        private bool GetIsInstallationPartitioned()
        {
            return fileSystemService.IsFileExists(Path.Combine(clientApi.SpecialFolder_MelnotroSystem(),
                PrefFolderIniFile));
        }
    }
}
