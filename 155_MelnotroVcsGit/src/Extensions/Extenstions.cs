/*
 * Small extension helpers: turning a GDI+ bitmap into a frozen WPF image, swapping path separators
 * either way, and adding a sequence of names to a host file-name collection one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Media.Imaging;
using DXP;
using LibGit2Sharp;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Services;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Melnotro.Vcs.Git.Extensions
{
    public static class Extenstions
    {
        public static BitmapImage ToBitmapImage(this Bitmap bmp)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bmp.Save(memory, ImageFormat.Png);
                // Rewind so the decoder reads the PNG just written from its first byte.
                memory.Position = 0;

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // OnLoad reads the whole stream during EndInit, so the image stays usable after
                // the using block disposes the memory stream.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = memory;
                bitmapImage.EndInit();
                // Freezing makes the image read-only, so it can be used from threads other than
                // the one that built it.
                bitmapImage.Freeze();
                return bitmapImage;
            }
        }
        public static string ToUnixPathSeparator(this string path)
        {
            // Null and empty strings come back unchanged; otherwise every backslash is replaced,
            // so a\b\c becomes a/b/c.
            if (string.IsNullOrEmpty(path)) return path;
            return path.Replace("\\", "/");
        }
        
        public static string ToWindowsPathSeparator(this string path)
        {
            if (string.IsNullOrEmpty(path)) return path;
            return path.Replace("/", "\\");
        }
        
        public static void AddRange(this IVcsFileNames fileNames, IEnumerable<string> files)
        {
            foreach (var f in files)
            {
                fileNames.Add(f);
            }
        }
    }
}
