/*
 * Opens an OLE DB connection to a library database file and keeps a typed dataset whose tables
 * load lazily, each through its own table adapter on first access. Each Commit method writes
 * changes back through the matching adapter. Search methods run SQL on the open connection to
 * collect file ids, then map them back to rows of the in-memory File table, which loads that table
 * if needed. The connection, adapter manager, dataset and every command made by CreateCommand go
 * on a disposal stack. Dispose closes the connection and then disposes them in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MELMELIA.Library
{
    using System.Data.OleDb;

    /// <summary>
    /// Per-table adapters are kept in their own fields, declared at the end of the class, and are
    /// not pushed onto the disposal stack.
    /// </summary>
    internal class Database : IDatabase
    {
        private OleDbCommand m_cmdContents;
        private OleDbCommand m_cmdCategory;
        /// <summary>
        /// Last in, first out: objects created later are disposed before the connection and dataset
        /// pushed in the constructor.
        /// </summary>
        private readonly Stack<IDisposable> m_disposables = new Stack<IDisposable>();
        private bool m_isDisposed = false;

        private OleDbConnection m_cnxn;

        /// <summary>
        /// The connection string comes from settings with only DataSource replaced by the given
        /// file. The connection is opened here, so an unreadable file fails at construction rather
        /// than on first query.
        /// </summary>
        public Database(string filename)
        {
            var cnxnString = new OleDbConnectionStringBuilder(Properties.Settings.Default.XJEaseLibraryConnectionString);
            cnxnString.DataSource = filename;

            m_cnxn = new OleDbConnection(cnxnString.ConnectionString);
            var adapter = new LibDataSetTableAdapters.TableAdapterManager();
            adapter.Connection = m_cnxn;
            m_cnxn.Open();

            m_disposables.Push(m_cnxn);
            m_disposables.Push(adapter);

            m_dataset = new LibDataSet();
            m_disposables.Push(m_dataset);
        }

        /// <summary>
        /// Called from the File getter before Fill. Only the File adapter gets this handler.
        /// </summary>
        private void OnFileAdapterCreated(LibDataSetTableAdapters.FileTableAdapter adapter)
        {
            adapter.Adapter.RowUpdated += File_RowUpdated;
        }

        /// <summary>
        /// After each inserted File row, the generated key is read back on the same connection and
        /// stored in the row's Id column. Later code that uses the id then sees the database value.
        /// The cast requires the scalar to be a 32-bit integer.
        /// </summary>
        private void File_RowUpdated(object sender, OleDbRowUpdatedEventArgs e)
        {
            if (e.StatementType == System.Data.StatementType.Insert)
            {
                var c = CreateCommand("SELECT @@IDENTITY");
                var id = (int)c.ExecuteScalar();

                e.Row["Id"] = id;
            }
        }

        /// <summary>
        /// The command is built on the first call and reused, with only the parameter value
        /// changing. If no row has the given id, this throws RecordNotFoundException. A DBNull
        /// column becomes null through the as casts.
        /// </summary>
        public FileContents GetFileContents(int fileId)
        {
            if (m_cmdContents == null)
            {
                m_cmdContents = CreateCommand("SELECT Content, Checksum FROM File WHERE Id = @fileId");
                m_cmdContents.Parameters.Add("@fileId", OleDbType.Integer);
            }
            m_cmdContents.Parameters["@fileId"].Value = fileId;

            using (OleDbDataReader reader = m_cmdContents.ExecuteReader())
            {
                if (!reader.Read())
                {
                    throw new RecordNotFoundException("File id not found");
                }
                return new FileContents(reader["Content"] as byte[], reader["Checksum"] as string);
            }
        }

        /// <summary>
        /// Lazy: nothing runs until enumeration, which may load IncludeMapping and File. Mappings
        /// whose DeviceId equals fileId are returned in ascending Order. An IncludeId with no File
        /// row yields a null element.
        /// </summary>
        public IEnumerable<LibDataSet.FileRow> GetIncludeFiles(int fileId)
        {
            var includeMappings = IncludeMapping.Select($"DeviceId = {fileId}").OfType<LibDataSet.IncludeMappingRow>().OrderBy(m => m.Order);
            foreach (var im in includeMappings)
            {
                var file = File.Select($"Id = {im.IncludeId}").OfType<LibDataSet.FileRow>().FirstOrDefault();
                yield return file;
            }
        }

        /// <summary>
        /// With blank text and no type, every loaded File row is returned. Otherwise each
        /// space-separated term becomes a %term% parameter, and all terms must match (AND). Two
        /// queries are run: one on file name or description, and one on part name joined to its
        /// file. Their ids are merged and deduplicated.
        /// </summary>
        public IEnumerable<LibDataSet.FileRow> SearchFiles(string text, FileType? typeToFind)
        {
            if (string.IsNullOrWhiteSpace(text) && !typeToFind.HasValue)
            {
                return this.File.Rows.OfType<LibDataSet.FileRow>();
            }

            var queryBuilder = new StringBuilder();
            var queryBuilderParts = new StringBuilder();

            var searchTerms = text.Split(new char[] { ' ' },
                                         StringSplitOptions.RemoveEmptyEntries);

            var filesListParameters = new List<OleDbParameter>();
            // A second, identical parameter list exists because an OleDbParameter can belong to
            // only one command's parameter collection.
            var parameters = new List<OleDbParameter>();

            if (searchTerms.Any())
            {
                for (int i = 0; i < searchTerms.Count(); i++)
                {
                    var value = $"%{searchTerms[i]}%";

                    var fieldName = $"@Parameter{i.ToString()}";
                    filesListParameters.Add(new OleDbParameter(fieldName, value) { OleDbType = OleDbType.LongVarChar });
                    parameters.Add(new OleDbParameter(fieldName, value) { OleDbType = OleDbType.LongVarChar });

                    queryBuilder.Append($" AND (FileName LIKE {fieldName} OR Description LIKE {fieldName})");
                    queryBuilderParts.Append($" AND (File.FileName LIKE {fieldName} OR File.Description LIKE {fieldName} OR Part.PartName LIKE {fieldName})");
                }

                // Strips the leading " AND " (five characters) left by the loop. For example,
                // terms "ab cd" become "(FileName LIKE @Parameter0 OR ...) AND (FileName LIKE
                // @Parameter1 OR ...)".
                queryBuilder = queryBuilder.Remove(0, 5);
                queryBuilderParts = queryBuilderParts.Remove(0, 5);
                // A joining AND is added only when a type clause will follow. Otherwise the clause
                // would end with a dangling operator.
                if (typeToFind.HasValue)
                {
                    queryBuilder.Append(" AND ");
                    queryBuilderParts.Append(" AND ");
                }
            }

            if (typeToFind.HasValue)
            {
                // The enum is cast to short and written directly into the SQL as a number.
                queryBuilder.Append($"Type = {((short)typeToFind.Value)}");
                queryBuilderParts.Append($"File.Type = {((short)typeToFind.Value)}");
            }

            var fileIds = new List<int>();

            using (var cmd = new OleDbCommand($"SELECT Id FROM File WHERE {queryBuilder.ToString()}", m_cnxn))
            {
                cmd.Parameters.AddRange(filesListParameters.ToArray());
                using (OleDbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        fileIds.Add((int)dr.GetInt32(0));
                    }
                }
            }

            // Also matches files by the name of any of their parts, so one file can be returned
            // once per matching part plus once from the first query.
            using (var cmd = new OleDbCommand($"SELECT Part.FileId FROM Part, File WHERE File.Id = Part.FileId AND {queryBuilderParts.ToString()}", m_cnxn))
            {
                cmd.Parameters.AddRange(parameters.ToArray());
                using (OleDbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        fileIds.Add((int)dr.GetInt32(0));
                    }
                }
            }

            // Duplicates from both queries collapse here.
            return GetUniqueFilesFromIds(fileIds);
        }

        /// <summary>
        /// A prefix match on part name, limited to files of one type. Null or empty text returns
        /// nothing. The text is escaped so wildcard characters in it match literally; for example,
        /// "AB_1" is searched as "AB[_]1%".
        /// </summary>
        public IEnumerable<LibDataSet.FileRow> SearchByPartNumber(string text, FileType typeToFind)
        {
            if (string.IsNullOrEmpty(text))
            {
                return Enumerable.Empty<LibDataSet.FileRow>();
            }

            var escapedText = EscapeString(text);
            var textAndWildcard = $"{escapedText}%";

            var p = new OleDbParameter("@text", textAndWildcard);
            // Only the parameter name and the numeric type code are formatted into the SQL. The
            // user text travels in the parameter.
            var sql = "SELECT Part.FileId FROM Part, File Where File.Id = Part.FileId AND Part.PartName LIKE {0} AND File.Type = {1}";
            sql = string.Format(sql, p.ParameterName, ((short)typeToFind));

            var fileIds = new List<int>();

            using (var cmd = new OleDbCommand(sql, m_cnxn))
            {
                cmd.Parameters.Add(p);

                using (OleDbDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        fileIds.Add((int)dr.GetInt32(0));
                    }
                }
            }
            return GetUniqueFilesFromIds(fileIds);
        }

        /// <summary>
        /// The command is built once and reused. It returns null when no category has exactly this
        /// path. Id and SortOrder must be 32-bit integers for the casts.
        /// </summary>
        public FlattenedCategory FindCategoryByName(string path)
        {
            if (m_cmdCategory == null)
            {
                m_cmdCategory = CreateCommand("SELECT Id, SortOrder FROM Category WHERE Path = @path");
                m_cmdCategory.Parameters.Add("@path", OleDbType.VarChar);
            }
            m_cmdCategory.Parameters["@path"].Value = path;

            using (OleDbDataReader reader = m_cmdCategory.ExecuteReader())
            {
                if (reader.Read())
                {
                    return new FlattenedCategory((int)reader["Id"], path, (int)reader["SortOrder"]);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Each of * % ? _ # [ ] is wrapped in brackets so a LIKE pattern treats it literally, and
        /// each single quote is doubled. For example, "50%" becomes "50[%]" and "a'b" becomes
        /// "a''b".
        /// </summary>
        internal static string EscapeString(string text)
        {
            string escapedString = Regex.Replace(text, @"([*%?_#\[\]])", "[$1]");
            escapedString = escapedString.Replace("'", "''");
            return escapedString;
        }

        /// <summary>
        /// Lazy. Distinct keeps the first occurrence of each id in order. Ids with no row in the
        /// loaded File table are skipped rather than yielding null.
        /// </summary>
        private IEnumerable<LibDataSet.FileRow> GetUniqueFilesFromIds(IEnumerable<int> fileIds)
        {
            foreach (int fileId in fileIds.Distinct())
            {
                var file = File.Select($"Id = {fileId.ToString()}").OfType<LibDataSet.FileRow>().FirstOrDefault();

                if (file == null)
                {
                    continue;
                }

                yield return file;
            }
        }

        /// <summary>
        /// The command is owned by this object and disposed with it, so callers need not dispose
        /// it.
        /// </summary>
        public OleDbCommand CreateCommand(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql, m_cnxn);
            m_disposables.Push(cmd);
            return cmd;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The connection is closed before the stacked objects are disposed. The flag is set in
        /// every case, so a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    m_cnxn.Close();

                    while (m_disposables.Count > 0)
                    {
                        m_disposables.Pop().Dispose();
                    }
                }
            }
            m_isDisposed = true;
        }

        /// <summary>
        /// Lazy-load pattern shared by the table properties: the adapter is created on first read,
        /// bound to the shared connection, and fills its table in the shared dataset once. Later
        /// reads return the cached table without requerying.
        /// </summary>
        public LibDataSet.ParameterDataTable Parameter
        {
            get
            {
                if (m_adapterParameter == null)
                {
                    m_adapterParameter = new LibDataSetTableAdapters.ParameterTableAdapter();
                    m_adapterParameter.Connection = m_cnxn;
                    m_adapterParameter.Fill(m_dataset.Parameter);
                }
                return m_dataset.Parameter;
            }
        }

        /// <summary>
        /// Precondition: Parameter must have been read first, because the adapter field is assigned
        /// only in its getter.
        /// </summary>
        public void CommitParameter()
        {
            m_adapterParameter.Update(m_dataset.Parameter);
        }

        /// <summary>
        /// Filled once; later database changes are not seen until a new instance is created.
        /// </summary>
        public LibDataSet.CategoryDataTable Category
        {
            get
            {
                if (m_adapterCategory == null)
                {
                    m_adapterCategory = new LibDataSetTableAdapters.CategoryTableAdapter();
                    m_adapterCategory.Connection = m_cnxn;
                    m_adapterCategory.Fill(m_dataset.Category);
                }
                return m_dataset.Category;
            }
        }

        /// <summary>
        /// Requires a prior read of Category, for the same reason as CommitParameter.
        /// </summary>
        public void CommitCategory()
        {
            m_adapterCategory.Update(m_dataset.Category);
        }

        /// <summary>
        /// The insert handler is attached before Fill so that rows added later and saved by
        /// CommitFile get their generated ids.
        /// </summary>
        public LibDataSet.FileDataTable File
        {
            get
            {
                if (m_adapterFile == null)
                {
                    m_adapterFile = new LibDataSetTableAdapters.FileTableAdapter();
                    m_adapterFile.Connection = m_cnxn;

                    OnFileAdapterCreated(m_adapterFile);

                    m_adapterFile.Fill(m_dataset.File);
                }
                return m_dataset.File;
            }
        }

        /// <summary>
        /// Requires a prior read of File. Inserted rows receive their Id through File_RowUpdated.
        /// </summary>
        public void CommitFile()
        {
            m_adapterFile.Update(m_dataset.File);
        }

        /// <summary>
        /// No commit method exists for this table here, so changes to it are not written back by
        /// this class.
        /// </summary>
        public LibDataSet.PartFileDataTable PartFile
        {
            get
            {
                if (m_adapterPartFile == null)
                {
                    m_adapterPartFile = new LibDataSetTableAdapters.PartFileTableAdapter();
                    m_adapterPartFile.Connection = m_cnxn;
                    m_adapterPartFile.Fill(m_dataset.PartFile);
                }
                return m_dataset.PartFile;
            }
        }

        public LibDataSet.PartDataTable Part
        {
            get
            {
                if (m_adapterPart == null)
                {
                    m_adapterPart = new LibDataSetTableAdapters.PartTableAdapter();
                    m_adapterPart.Connection = m_cnxn;
                    m_adapterPart.Fill(m_dataset.Part);
                }
                return m_dataset.Part;
            }
        }

        /// <summary>
        /// Requires a prior read of Part.
        /// </summary>
        public void CommitPart()
        {
            m_adapterPart.Update(m_dataset.Part);
        }

        public LibDataSet.IncludeMappingDataTable IncludeMapping
        {
            get
            {
                if (m_adapterIncludeMapping == null)
                {
                    m_adapterIncludeMapping = new LibDataSetTableAdapters.IncludeMappingTableAdapter();
                    m_adapterIncludeMapping.Connection = m_cnxn;
                    m_adapterIncludeMapping.Fill(m_dataset.IncludeMapping);
                }
                return m_dataset.IncludeMapping;
            }
        }

        /// <summary>
        /// Requires a prior read of IncludeMapping.
        /// </summary>
        public void CommitIncludeMapping()
        {
            m_adapterIncludeMapping.Update(m_dataset.IncludeMapping);
        }

        public LibDataSet.ChangelogDataTable Changelog
        {
            get
            {
                if (m_adapterChangelog == null)
                {
                    m_adapterChangelog = new LibDataSetTableAdapters.ChangelogTableAdapter();
                    m_adapterChangelog.Connection = m_cnxn;
                    m_adapterChangelog.Fill(m_dataset.Changelog);
                }
                return m_dataset.Changelog;
            }
        }

        /// <summary>
        /// Requires a prior read of Changelog.
        /// </summary>
        public void CommitChangelog()
        {
            m_adapterChangelog.Update(m_dataset.Changelog);
        }

        /// <summary>
        /// This single dataset backs all table properties. Each adapter field below stays null
        /// until its property is first read.
        /// </summary>
        private LibDataSet m_dataset;
        private LibDataSetTableAdapters.ParameterTableAdapter m_adapterParameter;
        private LibDataSetTableAdapters.CategoryTableAdapter m_adapterCategory;
        private LibDataSetTableAdapters.FileTableAdapter m_adapterFile;
        private LibDataSetTableAdapters.PartFileTableAdapter m_adapterPartFile;
        private LibDataSetTableAdapters.PartTableAdapter m_adapterPart;
        private LibDataSetTableAdapters.IncludeMappingTableAdapter m_adapterIncludeMapping;
        private LibDataSetTableAdapters.ChangelogTableAdapter m_adapterChangelog;
    }
}
