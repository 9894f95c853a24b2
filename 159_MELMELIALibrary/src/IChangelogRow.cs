/*
 * One changelog entry: a version string and description for a file.
 */
using System;

namespace MELMELIA.Library
{
    internal interface IChangelogRow
    {
        long FileId { get; set; }
        string Version { get; set; }
        string Description { get; set; }
        IFileRow FileRow { get; }
    }

}
