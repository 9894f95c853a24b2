using System;
using System.IO;
using System.IO.Compression;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.ViewerCallback;
using RT_MBA.Types;

namespace CSharpPlugin
{
    public static class StringExtensions
    {
        /// <summary>Case-insensitive equality, as file names and extensions are compared.</summary>
        public static bool SameText(this string text, string other)
        {
            return string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IContains(this string text, string part)
        {
            return text != null && part != null && text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>A path relative to the folder (or already absolute) made absolute.</summary>
        public static string GetAbsolutePath(this string folder, string path)
        {
            return Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(folder, path));
        }

        public static string PathAddTrailingSlash(this string folder)
        {
            return folder.EndsWith(Path.DirectorySeparatorChar.ToString()) || folder.EndsWith(Path.AltDirectorySeparatorChar.ToString())
                ? folder : folder + Path.DirectorySeparatorChar;
        }
    }

    public static class PathUtils
    {
        /// <summary>Whether both paths are on the same drive (root), so one can be made relative to the other.</summary>
        public static bool SameDrive(string path, string otherPath)
        {
            return string.Equals(Path.GetPathRoot(Path.GetFullPath(path)), Path.GetPathRoot(Path.GetFullPath(otherPath)), StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class ArchiveExtensions
    {
        public static byte[] ReadAllBytes(this ZipArchiveEntry entry)
        {
            using (var stream = entry.Open())
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }

    public static class DocumentExtensions
    {
        /// <summary>Marks the document modified.</summary>
        public static void SetModified(this DXP.ServerDocument document)
        {
            document.SetModified(true);
        }

        /// <summary>SDK calls name mate types and orientations in the host's terms.</summary>
        public static MatingPair SDKAddMate(this Document document, MatingItem itemA, MatingItem itemB, TMBAMateType? type, TMBAMateOrientation? orientation)
        {
            return document.SDKAddMate(itemA, itemB, type.HasValue ? ToMateType(type.Value) : (MatingPair.MateType?)null,
                orientation.HasValue ? ToMateOrientation(orientation.Value) : (MatingPair.MateOrientation?)null);
        }

        public static MatingPair SDKAddMate(this Document document, MatingItem itemA, MatingItem itemB, TMBAMateType type, TMBAMateOrientation orientation, MatingSettings settings)
        {
            return document.SDKAddMate(itemA, itemB, ToMateType(type), ToMateOrientation(orientation), settings);
        }

        public static MatingPair.MateType ToMateType(TMBAMateType type)
        {
            return type == TMBAMateType.mtParallel ? MatingPair.MateType.Plane : type == TMBAMateType.mtConcentric ? MatingPair.MateType.Axis : MatingPair.MateType.Full;
        }

        public static MatingPair.MateOrientation ToMateOrientation(TMBAMateOrientation orientation)
        {
            return orientation == TMBAMateOrientation.moOutsideInside ? MatingPair.MateOrientation.Same : MatingPair.MateOrientation.Opposited;
        }

        public static TMBAMateOrientation ToHostOrientation(MatingPair.MateOrientation orientation)
        {
            return orientation == MatingPair.MateOrientation.Same ? TMBAMateOrientation.moOutsideInside : TMBAMateOrientation.moOutsideOutside;
        }
    }

    /// <summary>Directions the camera moves in when asked from the keyboard (numbered as the viewer's FixedDirection).</summary>
    public static class ViewCamera
    {
        public enum CameraDir
        {
            MovingPositiveX = 1,
            MovingPositiveY = 3,
            MovingPositiveZ = 5
        }
    }

    /// <summary>What a Command_Update asks the viewer to do (1 is a redraw).</summary>
    public enum UpdateCommand
    {
        Redraw = 1,
        ClearSelectedComponents = 2
    }
}

namespace CSharpPlugin.Utils
{
    public static class ResultCodeExtensions
    {
        public static string ToFriendlyString(this ResultCode code)
        {
            switch (code)
            {
                case ResultCode.SUCCESS:
                    return "Success";
                case ResultCode.BEND_ERROR:
                    return "the board could not be bent";
                case ResultCode.CRASH:
                    return "the 3D engine failed";
                default:
                    return "unknown error";
            }
        }
    }
}
