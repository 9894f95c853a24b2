/*
 * File row including its Content bytes, with navigation to its parent category and to its
 * changelog and part rows; Type holds a FileType value.
 */
using System;

namespace MELMELIA.Library
{
    internal interface IFileRow
    {
        long Id { get; set; }
        string Description { get; set; }
        string FileName { get; set; }
        long CategoryId { get; set; }
        string Version { get; set; }
        short Type { get; set; }
        string DeviceName { get; set; }
        string Compatibility { get; set; }
        byte[] Content { get; set; }
        string Checksum { get; set; }
        ICategoryRow CategoryRow { get; }
        IChangelogRow[] GetChangelogRows();
        IPartRow[] GetPartRows();
    }
}
