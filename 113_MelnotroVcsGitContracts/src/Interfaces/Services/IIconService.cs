/*
 * Maps file names to images: FindFileImage returns a string given a name and optional
 * ImageLocations, and GetImageFromFileName returns a WPF BitmapImage.
 */
using System;
using System.Windows.Media.Imaging;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Services
{
    public enum ImageLocations
    {
        IlRoot,
        IlButtons,
        IlDocImages,
        IlPlugins,
        IlHelp,
        // Names the callers use for these members.
        System = IlRoot,
        SystemButtons = IlButtons,
        SystemDocumentImages = IlDocImages,
        Extensions = IlPlugins,
        Help = IlHelp
    }

    public interface IIconService
    {
        BitmapImage GetImageFromFileName(String fileName, Boolean checkForTextFiles = false);
        String FindFileImage(String fileName, ImageLocations[] locations = null);
    }
}
