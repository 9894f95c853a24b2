/*
 * Read-only lookups over a library database that return the DataAccess entity types. Listing and
 * search methods yield FileEntity records, while a file's bytes come separately from
 * GetFileContents; includes, part numbers and history are all fetched by file Id.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Library.DataAccess
{
    interface IQueryDatabase
    {
        Parameters GetParameters();

        IEnumerable<CategoryEntity> GetCategories();
        CategoryEntity FindCategoryByName(string path);

        IEnumerable<FileEntity> GetFiles();
        FileEntity FindFileByName(string filename);
        IEnumerable<FileEntity> SearchFiles(string searchTerm, FileType fileType);
        IEnumerable<FileEntity> GetFilesInCategory(long categoryId);

        IEnumerable<FileEntity> GetIncludeFiles(long fileId);

        IEnumerable<Version> GetAllCompatVersions();

        byte[] GetFileContents(long fileId);
        IEnumerable<FileEntity> SearchByPartNumber(string partNumber);
        IEnumerable<PartEntity> GetPartNumbersForFile(long fileId);
        IEnumerable<ChangeLogEntity> GetHistoryForFile(long fileId);
    }
}
