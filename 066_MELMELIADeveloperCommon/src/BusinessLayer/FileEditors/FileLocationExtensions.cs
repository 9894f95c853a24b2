/*
 * Strips the line number from .xjmodule file locations and applies the same rule to any nested
 * sub-location. Empty locations and locations in other files pass through unchanged.
 */
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
    public static class FileLocationExtensions
    {
        public static FileLocation Sanitise(this FileLocation location)
        {
            if(location.IsEmpty)
            {
                return location;
            }

            if(location.HasSubLocation)
            {
                // Keeps the outer file name and line number as they are and sanitises only the
                // nested location, so the outer line number survives even for .xjmodule.
                return new FileLocation(
                    location.FileName,
                    location.LineNumber)
                    .WithSubLocation(location.SubLocation.Sanitise());
            }

            if(location.FileName.HasExtension(".xjmodule") && location.LineNumber != 0)
            {
                return new FileLocation(location.FileName);
            }

            return location;
        }
    }
}
