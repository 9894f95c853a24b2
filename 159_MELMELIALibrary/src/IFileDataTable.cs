/*
 * Typed table of file rows. AddFileRow takes the parent category row instead of a CategoryId, the
 * FileType as a short, and version, compatibility and checksum as strings.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Library
{
    internal interface IFileDataTable : ITableBase, IEnumerable<IFileRow>
    {
        IFileRow AddFileRow(string FileName, 
            ICategoryRow parentCategoryRowByCategoryFile, 
            short Type, 
            string Version, 
            string Description, 
            string Compatibility, 
            byte[] Content, 
            string DeviceName, 
            string Checksum);
        void AddFileRow(IFileRow row);
        IFileRow FindById(long Id);
        IFileRow NewFileRow();
        void RemoveFileRow(IFileRow row);
        IFileRow this[int index] { get; }
    }
}
