/*
 * Runs read-only SQL against a library connection with Dapper and maps rows onto the DataAccess
 * entities. The constructor opens the connection if it is closed and registers it for disposal,
 * and Dispose closes and releases it once. File queries use FileFields, which leaves out the
 * Content blob, so a file's bytes are fetched separately by GetFileContents. Text searches build
 * parameterised LIKE clauses, one per word.
 */
using CommonCS;
using Dapper;
using Dapper.Contrib.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Timers;
using MELMELIA.Common;

namespace MELMELIA.Library.DataAccess
{
    /// <summary>
    /// Queries a database.
    /// </summary>
    internal class QueryDatabase : IDisposable, IQueryDatabase
    {
        /// <summary>
        /// Registered in m_disposables on construction; Dispose closes it and then disposes that
        /// collection.
        /// </summary>
        private readonly IDbConnection m_cnxn;
        private readonly DisposeCollection m_disposables = new DisposeCollection();
        private bool m_isDisposed;

        /// <summary>
        /// Every File column except Content; Dapper fills FileEntity by these column names.
        /// </summary>
        private const string FileFields = "Id, FileName, DeviceName, CategoryId, Description, Version, " +
                                    "Compatibility, Checksum, Type";

        public QueryDatabase(IDbConnection connection)
        {
            m_cnxn = m_disposables.Add(connection);

            try
            {
                if (m_cnxn.State == ConnectionState.Closed)
                {
                    m_cnxn.Open();
                }
            }
            catch (DbException e)
            {
                throw new XJEaseLibraryException("Unable to open the XJEase library.", e);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_cnxn.Close();
                m_disposables.Dispose();
            }

            m_isDisposed = true;
        }

        /// <summary>
        /// Get the <see cref="Parameters"/> for this library.
        /// </summary>
        public Parameters GetParameters()
        {
            return m_cnxn.QueryFirstOrDefault<Parameters>("SELECT * FROM Parameter");
        }

        public IEnumerable<CategoryEntity> GetCategories()
        {
            return m_cnxn.GetAll<CategoryEntity>();
        }

        public CategoryEntity FindCategoryByName(string name)
        {
            return m_cnxn.QueryFirstOrDefault<CategoryEntity>(
                "SELECT * FROM Category WHERE Path = @Path",
                new
                {
                    Path = name
                });
        }

        public IEnumerable<FileEntity> GetFiles()
        {
            return m_cnxn.GetAll<FileEntity>();
        }

        public FileEntity FindFileByName(string filename)
        {
            // COLLATE NOCASE ignores ASCII case, so "FUSE.PDD" finds "Fuse.pdd"; no match returns
            // null.
            return m_cnxn.QueryFirstOrDefault<FileEntity>($@"SELECT {FileFields} FROM File WHERE FileName = @FileName COLLATE NOCASE",
                new
                {
                    FileName = filename
                });
        }

        public IEnumerable<FileEntity> SearchFiles(string searchTerm, FileType fileType)
        {
            // Null becomes an empty search, leaving only the type filter, so every file of that
            // type is returned.
            searchTerm = searchTerm ?? "";

            var fileSb = new StringBuilder();
            var descSb = new StringBuilder();
            const string and = " AND ";
            // Runs of spaces yield no empty terms, and because the clauses are joined by AND,
            // every word must match.
            var words = searchTerm.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var fileParams = new DynamicParameters();
            var descParams = new DynamicParameters();
            if (words.Length != 0)
            {
                for (var i = 0; i < words.Length; ++i)
                {
                    var word = "%" + words[i] + "%";
                    var paramName = "@Parameter" + i;
                    fileParams.Add(paramName, word);
                    descParams.Add(paramName, word);

                    fileSb.Append($" AND (FileName LIKE {paramName} OR Description LIKE {paramName})");
                    descSb.Append($" AND (File.FileName LIKE {paramName} OR File.Description LIKE {paramName} OR Part.PartName LIKE {paramName})");
                }

                // Trace for "op amp" and Device: fileSb holds " AND (...@Parameter0...) AND
                // (...@Parameter1...)"; removing five characters drops the leading " AND ", and
                // the appended " AND " then joins "Type = 0".
                fileSb.Remove(0, and.Length);
                descSb.Remove(0, and.Length);
                fileSb.Append(and);
                descSb.Append(and);
            }
            fileSb.Append($"Type = {(short)fileType}");
            descSb.Append($"File.Type = {(short)fileType}");

            var fileQuery = $"SELECT {FileFields} FROM File WHERE {fileSb}";

            var fileResults = m_cnxn.Query<FileEntity>(fileQuery, fileParams);

            // The inner join keeps only files with at least one part and yields one row per
            // matching part, so the same file can repeat.
            var descQuery =
                $"SELECT {FileFields} " +
                "FROM File INNER JOIN Part ON File.Id = Part.FileId " +
                $"WHERE {descSb}";

            var descResults = m_cnxn.Query<FileEntity>(descQuery, descParams);

            // Distinct, using FileEntity's own equality, removes files found by both queries and
            // repeats from the join.
            return fileResults.Concat(descResults).Distinct();
        }

        public IEnumerable<FileEntity> GetFilesInCategory(long categoryId)
        {
            var query = $"SELECT {FileFields} FROM File WHERE CategoryId = @CategoryId";
            return m_cnxn.Query<FileEntity>(query,
                new
                {
                    CategoryId = categoryId
                });
        }

        public IEnumerable<FileEntity> GetIncludeFiles(long fileId)
        {
            var sql = $@"
SELECT {FileFields} FROM File as f
INNER JOIN IncludeMapping AS m
	ON f.Id = m.IncludeId
WHERE m.DeviceId = @FileId";

            return m_cnxn.Query<FileEntity>(sql,
                new
                {
                    FileId = fileId
                });
        }

        public IEnumerable<Version> GetAllCompatVersions()
        {
            // Turning each Compatibility string into a Version needs a Dapper type handler for
            // Version, such as VersionHandler, to be registered.
            return m_cnxn.Query<Version>("SELECT DISTINCT Compatibility FROM File");
        }

        public byte[] GetFileContents(long fileId)
        {
            // ExecuteScalar gives null both for an unknown Id and for a row whose Content is NULL,
            // and either case throws.
            return m_cnxn.ExecuteScalar<byte[]>("SELECT Content FROM File WHERE Id = @FileId",
                new {FileId = fileId}) ?? 
                throw new XJEaseLibraryException($"File with id {fileId} not found");
        }

        public IEnumerable<FileEntity> SearchByPartNumber(string partNumber)
        {
            if (string.IsNullOrEmpty(partNumber))
            {
                return Enumerable.Empty<FileEntity>();
            }

            // Prefixes %, _ and backslash with a backslash, so "74HC_00" becomes "74HC\_00" and
            // the underscore matches literally.
            partNumber = Regex.Replace(partNumber, @"[%_\\]", @"\$0");
            var parameters = new
            {
                Text = partNumber
            };

            // SQLite's like(X, Y, Z) means Y LIKE X ESCAPE Z, so this is a prefix match on
            // PartName with backslash as the escape.
            var sql = $@"
SELECT {FileFields} FROM File AS f
INNER JOIN Part AS p
	ON f.Id = p.FileId
WHERE LIKE(@Text || '%', p.PartName, '\')";
            var results = m_cnxn.Query<FileEntity>(sql, parameters);

            // A file with several matching parts comes back once per part, hence Distinct.
            return results.Distinct();
        }

        public IEnumerable<PartEntity> GetPartNumbersForFile(long fileId)
        {
            return m_cnxn.Query<PartEntity>(
                "SELECT * FROM Part WHERE FileId = @FileId",
                new {FileId = fileId});
        }

        public IEnumerable<ChangeLogEntity> GetHistoryForFile(long fileId)
        {
            return m_cnxn.Query<ChangeLogEntity>("SELECT * FROM ChangeLog WHERE FileId = @FileId",
                new { FileId = fileId });
        }
    }
}
