/*
 * Finds or builds small WPF images for document kinds and file names, searching the installation's
 * image folders and falling back to shell icons. GetImageFromFileName turns a file name into a
 * document kind. GetImageFromDocumentKind then resolves that kind from the shared cache, from a
 * shell icon for unknown kinds, or from an image file located by FindFileImage and CheckFileName.
 * Images loaded from files are made transparent, appended to mainImageList and cached under
 * syncRoot in globalImportedDocumentImages, where the first image stored for a key is kept.
 * FindFileImage also refreshes the stored DPI scaling on each call, and that value picks the
 * scaled file name it tries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using Melnotro.Dxp.Classes.Wpf.MainImageList;
using Melnotro.VersionControl.Contracts;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using RT_ClientServerInterface;
using Point = System.Windows.Point;

namespace Melnotro.VersionControl.DomainServices
{
    public partial class IconFileImageExtractorService : IIconFileImageExtractorService
    {
        /// <summary>
        /// Kinds that begin with this text, in any letter case, take their image from the shell
        /// rather than from an image file.
        /// </summary>
        private const string DocKindUnknown = "UNKNOWN";
        /// <summary>
        /// CheckWithAllExtensions tries .png before .bmp, while the partitioned folders are checked
        /// for .bmp only.
        /// </summary>
        private const string ExtPreferable = ".png";
        private const string ExtClassic = ".bmp";
        private const string VectorExt = ".svg";
        private const string ManagedProjectImageSuffix = "_managed";
        private const string DocumentImagesPluginFolder = @"DocumentImages";
        private const string ButtonsPluginFolder = @"Buttons";
        private const string HelpImagesPluginFolder = @"\Help\Images";
        private const string PrefFolderIniFile = @"System\PrefFolder.ini";

        /// <summary>
        /// SHGetFileInfo flag bits; GetSmallFileIcon combines them and passes them with
        /// FileAttributeNormal.
        /// </summary>
        private const uint ShgfiIcon = 0x000000100;
        private const uint ShgfiLinkoverlay = 0x000008000;
        private const uint ShgfiSmallicon = 0x000000001;
        private const uint ShgfiUsefileattributes = 0x000000010;

        private const uint FileAttributeNormal = 0x00000080;

        private readonly IFileSystemService fileSystemService;
        private readonly Color windowsIconBackground;
        private readonly Color applicationIconBackground;
        private readonly IClient client;
        /// <summary>
        /// Shared image cache keyed by document kind or image name; every read and write goes
        /// through syncRoot.
        /// </summary>
        private readonly Dictionary<string, BitmapImage> globalImportedDocumentImages;
        private readonly object syncRoot;
        private readonly IClientAPI_Interface clientApi;
        /// <summary>
        /// Every image that AddImageToImageList loads from a file is appended here.
        /// </summary>
        private readonly List<BitmapImage> mainImageList;
        private readonly bool isInstallationPartitioned;
        /// <summary>
        /// Maps a location to a root image folder of the installation; pluginIconFolderPaths maps a
        /// location to a sub-folder inside each extension folder. CheckFileName searches the roots
        /// before the extension folders.
        /// </summary>
        private readonly Dictionary<ImageLocations, string> knownIconFolderPaths;
        private readonly Dictionary<ImageLocations, string> pluginIconFolderPaths;
        private readonly Dictionary<DpiScaling, string> dpiScalingSuffixes;

        /// <summary>
        /// Locations FindFileImage searches when the caller passes none.
        /// </summary>
        private readonly ImageLocations[] defaultLocations;
        /// <summary>
        /// Folders searched first, and only for .bmp files, when the installation is partitioned.
        /// </summary>
        private readonly string[] bmpFolders;
        /// <summary>
        /// Last scaling read by FindFileImage; it starts as Default and is overwritten on every
        /// call with a non-blank name.
        /// </summary>
        private DpiScaling scaling = DpiScaling.Default;

        /// <summary>
        /// checkForTextFiles goes straight to the client's kind lookup, and the kind then follows
        /// the normal image path.
        /// </summary>
        public BitmapImage GetImageFromFileName(string fileName, bool checkForTextFiles)
        {
            string documentKind = this.client.GetDocumentKindFromDocumentFileName(fileName, checkForTextFiles);

            return GetImageFromDocumentKind(documentKind);
        }

        /// <summary>
        /// Returns the full path of the first matching image file, or an empty string for a blank
        /// name or when nothing matches.
        /// </summary>
        public string FindFileImage(string fileName, ImageLocations[] locations = null)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                string foundFileName = fileName;
                locations = locations ?? defaultLocations;
                // For a bare kind such as SCH, the directory part is empty, so filePath is just
                // SCH.
                string filePath = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
                scaling = DpiScalingHelper.GetDpiScaling();
                string scaledFilePath = filePath + dpiScalingSuffixes[scaling] + Path.GetExtension(fileName);
                // Candidates are tried in order and the first hit wins: the name with .svg
                // appended, then the scaled name when scaling is not Default, then the name as
                // given. For SCH at Large scaling that is SCH.svg, then SCH plus the Large suffix,
                // then SCH.
                if (CheckFileName(filePath + VectorExt, locations, out foundFileName)
                    || scaling != DpiScaling.Default && CheckFileName(scaledFilePath, locations, out foundFileName)
                    || CheckFileName(fileName, locations, out foundFileName))
                {
                    return foundFileName;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the name of the actual project image file.
        /// </summary>
        /// <param name="sourceName">Name of the source.</param>
        /// <param name="isManagedProject">if set to <c>true</c> [is managed project].</param>
        /// <returns>String</returns>
        private static string GetActualProjectImageFileName(string sourceName, bool isManagedProject)
        {
            return isManagedProject ? sourceName + ManagedProjectImageSuffix : sourceName;
        }

        /// <summary>
        /// MakeTransparent alters the passed bitmap itself before the conversion.
        /// </summary>
        private static BitmapImage BitmapToImageSource(Bitmap bitmap, Color transparentColor)
        {
            bitmap.MakeTransparent(transparentColor);
            return bitmap.ToBitmapImage();
        }

        /// <summary>
        /// The two partitioned image folders, buttons first and then document images.
        /// </summary>
        private static string[] GetPartitionedFolders(IClientAPI_Interface clientApi)
        {
            return new[]
            {
                clientApi.SpecialFolder_MelnotroSystemButtons(),
                clientApi.SpecialFolder_MelnotroSystemDocumentImages()
            };
        }

        private static Dictionary<ImageLocations, string> GetKnownFolderPaths(IClientAPI_Interface clientApi)
        {
            return new Dictionary<ImageLocations, string>
            {
                { ImageLocations.DocumentImages, clientApi.SpecialFolder_MelnotroSystemDocumentImages() },
                { ImageLocations.TheButtons, clientApi.SpecialFolder_MelnotroSystemButtons() },
                { ImageLocations.MelnotroSystem, clientApi.SpecialFolder_MelnotroSystem() },
                { ImageLocations.MelnotroHelp, clientApi.SpecialFolder_MelnotroHelp() },
                { ImageLocations.PlugIn, clientApi.SpecialFolder_MelnotroExtensions() }
            };
        }

        /// <summary>
        /// Sub-folder names looked up inside each extension folder; MelnotroSystem and PlugIn have
        /// no entry here.
        /// </summary>
        private static Dictionary<ImageLocations, string> GetPluginFolderPaths()
        {
            return new Dictionary<ImageLocations, string>
            {
                { ImageLocations.DocumentImages, DocumentImagesPluginFolder },
                { ImageLocations.TheButtons, ButtonsPluginFolder },
                { ImageLocations.MelnotroHelp, HelpImagesPluginFolder }
            };
        }

        /// <summary>
        /// Asks the shell for the small icon of a file name. With ShgfiUsefileattributes set, the
        /// shell goes by the name and FileAttributeNormal rather than reading the file.
        /// </summary>
        private static Icon GetSmallFileIcon(string name, bool linkOverlay)
        {
            NativeMethods.Shfileinfo shfileinfo;
            shfileinfo = new NativeMethods.Shfileinfo();
            uint flags = ShgfiIcon | ShgfiUsefileattributes;
            if (linkOverlay)
            {
                flags += ShgfiLinkoverlay;
            }            
            // With linkOverlay false the flags total 0x100 | 0x10 + 0x1 = 0x111; with it, 0x8111.
            flags += ShgfiSmallicon;
            
            NativeMethods.SHGetFileInfo(name, FileAttributeNormal, ref shfileinfo, (uint)Marshal.SizeOf(shfileinfo), flags);
            
            try
            {
                // The clone is taken before finally destroys the native handle, which is released
                // even when cloning throws.
                return (Icon) Icon.FromHandle(shfileinfo.hIcon).Clone();
            }
            finally
            {
                NativeMethods.DestroyIcon(shfileinfo.hIcon);
            }
        }

        /// <summary>
        /// Managed projects skip the cache lookup and load the window kind's icon name, or the kind
        /// itself, with the _managed suffix appended. All other kinds check the cache first.
        /// </summary>
        private BitmapImage GetImageFromDocumentKind(string documentKind, bool isManagedProject = false)
        {
            BitmapImage result;
            if (isManagedProject)
            {
                var serverWindowKind = this.client.GetWindowKindByName(documentKind);
                result = GetImageFromSystemPath(serverWindowKind != null ? GetActualProjectImageFileName(serverWindowKind.GetIconName(), true) : GetActualProjectImageFileName(documentKind, true));
            }
            else
            {
                bool found;
                lock (this.syncRoot)
                {
                    // The lock covers only the lookup, so two threads can both miss and load the
                    // same image; TryAddImageToCache then keeps whichever is stored first.
                    found = this.globalImportedDocumentImages.TryGetValue(documentKind, out result);
                }

                if (!found)
                {
                    if (documentKind.StartsWith(DocKindUnknown, StringComparison.OrdinalIgnoreCase))
                    {
                        // An empty temporary file whose name ends with the kind text gives the
                        // shell a name to choose an icon for. The finally block deletes it even if
                        // extraction fails.
                        string newFileName = Path.GetTempPath() + Guid.NewGuid() + documentKind;
                        try
                        {
                            this.fileSystemService.CreateEmptyFile(newFileName);
                            result = GetImageFromPath(documentKind, newFileName);
                        }
                        finally
                        {
                            this.fileSystemService.DeleteFile(newFileName);
                        }
                    }
                    else
                    {
                        var serverWindowKind = this.client.GetWindowKindByName(documentKind);
                        // When the client knows the window kind, its icon name chooses the image
                        // file. GetImageFromSystemPath caches the result under that name, and the
                        // next lines cache it again under documentKind.
                        result = GetImageFromSystemPath(serverWindowKind != null ? serverWindowKind.GetIconName() : documentKind);
                        if (result != null)
                        {
                            TryAddImageToCache(documentKind, result);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when no icon comes back. Otherwise the icon's bitmap is made transparent
        /// against windowsIconBackground, cached under documentKind and converted again for the
        /// returned image.
        /// </summary>
        private BitmapImage GetImageFromPath(string documentKind, string fileName)
        {
            Icon icon = GetSmallFileIcon(fileName, false);
            if (icon == null)
            {
                return null;
            }

            Bitmap bitmap = icon.ToBitmap();
            TryAddImageToCache(documentKind, BitmapToImageSource(bitmap, this.windowsIconBackground));

            return BitmapToImageSource(bitmap, this.windowsIconBackground);
        }

        private BitmapImage GetImageFromSystemPath(string documentKind)
        {
            // Returns null, and leaves the cache alone, when the path from FindFileImage is not an
            // existing file.
            BitmapImage result = AddImageToImageList(this.mainImageList, FindFileImage(documentKind));
            if (result != null)
            {
                TryAddImageToCache(documentKind, result);
            }

            return result;
        }

        /// <summary>
        /// An existing key keeps its image and the new one is dropped.
        /// </summary>
        private void TryAddImageToCache(string key, BitmapImage image)
        {
            lock (this.syncRoot)
                if (!this.globalImportedDocumentImages.ContainsKey(key))
                {
                    this.globalImportedDocumentImages.Add(key, image);
                }
        }

        /// <summary>
        /// Loads the file as a bitmap, makes applicationIconBackground transparent, appends the
        /// image to imageList and returns it; a missing file yields null and adds no entry.
        /// </summary>
        private BitmapImage AddImageToImageList(List<BitmapImage> imageList, string imageFile)
        {
            if (this.fileSystemService.IsFileExists(imageFile))
            {
                var image = BitmapToImageSource((Bitmap) Image.FromFile(imageFile),
                    this.applicationIconBackground);
                imageList.Add(image);
                return image;
            }

            return null;
        }

        /// <summary>
        /// Leaves foundFileName as the bare name when neither name.png nor name.bmp exists.
        /// </summary>
        private bool CheckWithAllExtensions(string fileNameOnly, out string foundFileName)
        {
            foundFileName = fileNameOnly;
            string pngName = fileNameOnly + ExtPreferable;
            if (this.fileSystemService.IsFileExists(pngName))
            {
                foundFileName = fileNameOnly + ExtPreferable;
                return true;
            }

            string oldBmpName = fileNameOnly + ExtClassic;
            if (this.fileSystemService.IsFileExists(oldBmpName))
            {
                foundFileName = fileNameOnly + ExtClassic;
                return true;
            }

            return false;
        }

        private bool CheckFileName(string fileNameToTry, ImageLocations[] locations, out string foundFileName)
        {
            // Only the file name part is kept, so any directory in fileNameToTry is ignored and
            // every search uses the configured folders.
            string fileName = Path.GetFileName(fileNameToTry);

            //Check partitioned Locations
            if (this.isInstallationPartitioned)
            {
                // Partitioned installs check each bmpFolders entry for name.bmp before any other
                // folder.
                foreach (var currentFolderPath in bmpFolders)
                {
                    foundFileName = Path.Combine(currentFolderPath, fileName);
                    if (this.fileSystemService.IsFileExists(foundFileName + ExtClassic))
                    {
                        foundFileName += ExtClassic;
                        return true;
                    }
                }
            }
            
            //Check known Locations
            foreach (KeyValuePair<ImageLocations, string> pathKvp in knownIconFolderPaths)
            {
                // A known folder is searched only when its location is among the requested ones;
                // for PlugIn this is the extensions root itself.
                if (locations.Contains(pathKvp.Key) && CheckWithAllExtensions(Path.Combine(pathKvp.Value, fileName), out foundFileName))
                {
                    return true;
                }
            }
            
            //Check plug-in Locations
            if (locations.Contains(ImageLocations.PlugIn))
            {
                // Each child folder of the extensions root is searched in the sub-folder of every
                // requested location that has a plug-in entry.
                foreach (string plugInFolder in fileSystemService.GetChildFolders(clientApi.SpecialFolder_MelnotroExtensions()))
                {
                    foreach (KeyValuePair<ImageLocations, string> pluginKvp in pluginIconFolderPaths)
                    {
                        if (locations.Contains(pluginKvp.Key) && CheckWithAllExtensions(Path.Combine(plugInFolder, pluginKvp.Value, fileName), out foundFileName))
                        {
                            return true;
                        }
                    }
                }
            }

            // No location matched, so the caller gets an empty name.
            foundFileName = string.Empty;
            return false;
        }

        /// <summary>
        /// An installation counts as partitioned when System\PrefFolder.ini exists under the system
        /// special folder.
        /// </summary>
        private bool GetIsInstallationPartitioned()
        {
            return this.fileSystemService.IsFileExists(Path.Combine(this.clientApi.SpecialFolder_MelnotroSystem(), PrefFolderIniFile));
        }
    }
}
