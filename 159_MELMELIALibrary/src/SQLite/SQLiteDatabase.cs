/*
 * Implements IDatabase over one SQLite connection, exposing each table as a typed DataSet table
 * that is loaded on first read and written back by the matching Commit method. Each table property
 * creates its adapter and fills the shared dataset the first time it is read, so that table's
 * Commit call needs the property to have been read beforehand. The search methods run SQL directly
 * on the connection to collect file ids, then map those ids back to rows of the in-memory File
 * table. The connection, the dataset and every command are tracked for disposal, and at most one
 * transaction is open at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using MELMELIA.Common;
using MELMELIA.Library.SQLite.SQLiteLibDataSetTableAdapters;

namespace MELMELIA.Library.SQLite
{
	class SQLiteDatabase : IDatabase
	{
		/// <summary>
		/// Shared by every adapter, command and transaction; it is opened in the constructor and
		/// stays open until Dispose.
		/// </summary>
		private readonly SQLiteConnection		m_cnxn;
		/// <summary>
		/// Holds the in-memory tables that the properties fill and the Commit methods write back.
		/// </summary>
		private readonly SQLiteLibDataSet		m_dataset;
		/// <summary>
		/// Each adapter stays null until its property is first read, so null also means that table
		/// has not been loaded yet.
		/// </summary>
		private ParameterTableAdapter			m_adapterParameter;
		private CategoryTableAdapter			m_adapterCategory;
		private FileTableAdapter				m_adapterFile;
		private PartTableAdapter				m_adapterPart;
		private IncludeMappingTableAdapter		m_adapterIncludeMapping;
		private ChangelogTableAdapter			m_adapterChangelog;

		public IParameterDataTable Parameter
		{
			// The first read loads all rows; later reads return the same table, including any
			// unsaved edits.
			get
			{
				if (m_adapterParameter == null)
				{
					m_adapterParameter = new ParameterTableAdapter { Connection = m_cnxn };
					m_adapterParameter.Fill(m_dataset.Parameter);
				}
				return m_dataset.Parameter;
			}
		}

		/// <summary>
		/// Sends inserted, changed and deleted rows to the database; the Parameter property must
		/// have been read first, because the adapter is created there.
		/// </summary>
		public void CommitParameter()
		{
			m_adapterParameter.Update(m_dataset.Parameter);
		}

		public ICategoryDataTable Category
		{
			get
			{
				if (m_adapterCategory == null)
				{
					m_adapterCategory = new CategoryTableAdapter { Connection = m_cnxn };
					m_adapterCategory.Fill(m_dataset.Category);
				}
				return m_dataset.Category;
			}
		}

		public void CommitCategory()
		{
			m_adapterCategory.Update(m_dataset.Category);
		}

		/// <summary>
		/// Runs before the first Fill so that inserts saved by CommitFile get their new Id;
		/// AcceptChangesDuringUpdate marks each row unchanged once it is saved.
		/// </summary>
		private void OnFileAdapterCreated(FileTableAdapter adapter)
		{
			adapter.Adapter.AcceptChangesDuringUpdate = true;
			adapter.Adapter.RowUpdated += File_RowUpdated;
		}

		public IFileDataTable File
		{
			get
			{
				if (m_adapterFile == null)
				{
					m_adapterFile = new FileTableAdapter { Connection = m_cnxn };
					OnFileAdapterCreated(m_adapterFile);
					m_adapterFile.Fill(m_dataset.File);
				}
				return m_dataset.File;
			}
		}

		public void CommitFile()
		{
			m_adapterFile.Update(m_dataset.File);
		}

		public IPartDataTable Part
		{
			get
			{
				if (m_adapterPart == null)
				{
					m_adapterPart = new PartTableAdapter { Connection = m_cnxn };
					m_adapterPart.Fill(m_dataset.Part);
				}
				return m_dataset.Part;
			}
		}

		public void CommitPart()
		{
			m_adapterPart.Update(m_dataset.Part);
		}

		public IIncludeMappingDataTable IncludeMapping
		{
			get
			{
				if (m_adapterIncludeMapping == null)
				{
					m_adapterIncludeMapping = new IncludeMappingTableAdapter { Connection = m_cnxn };
					m_adapterIncludeMapping.Fill(m_dataset.IncludeMapping);
				}
				return m_dataset.IncludeMapping;
			}
		}

		public void CommitIncludeMapping()
		{
			m_adapterIncludeMapping.Update(m_dataset.IncludeMapping);
		}

		public IChangelogDataTable Changelog
		{
			get
			{
				if (m_adapterChangelog == null)
				{
					m_adapterChangelog = new ChangelogTableAdapter { Connection = m_cnxn };
					m_adapterChangelog.Fill(m_dataset.Changelog);
				}
				return m_dataset.Changelog;
			}
		}

		public void CommitChangelog()
		{
			m_adapterChangelog.Update(m_dataset.Changelog);
		}

		/// <summary>
		/// Collects the connection, the dataset and every command made by CreateCommand, so one
		/// Dispose call releases them together.
		/// </summary>
		readonly DisposeCollection m_disposables = new DisposeCollection();
		/// <summary>
		/// Starts from the connection string in the settings and replaces only the data source and,
		/// when asked, the journal mode.
		/// </summary>
		public SQLiteDatabase(string filename, bool walJournalMode = false)
		{
			var connectionStringBuilder = new SQLiteConnectionStringBuilder(GetConnectionString());
			connectionStringBuilder.DataSource = filename;
			if (walJournalMode)
			{
				connectionStringBuilder.JournalMode = SQLiteJournalModeEnum.Wal;
			}
			m_cnxn = new SQLiteConnection(connectionStringBuilder.ConnectionString, true);

			try
			{
				// An open failure is rethrown as XJEaseLibraryException, with the database error
				// kept as the inner exception.
				m_cnxn.Open();
			}
			catch (System.Data.Common.DbException e)
			{
				throw new XJEaseLibraryException("Unable to open the XJEase library.", e);
			}

			m_disposables.Add(m_cnxn);
			m_dataset = new SQLiteLibDataSet();
			m_disposables.Add(m_dataset);
		}

		private static string GetConnectionString()
		{
			return Properties.Settings.Default.SQLiteConnectionString;
		}

		/// <summary>
		/// Runs after the File adapter saves each row. For inserts it copies the connection's last
		/// inserted row id into the row, so the in-memory row carries the key the database
		/// assigned.
		/// </summary>
		private void File_RowUpdated(object sender, System.Data.Common.RowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert)
			{
				e.Row["Id"] = m_cnxn.LastInsertRowId;
			}
		}

		/// <summary>
		/// Reuses one cached command and sets only the id on each call. Throws
		/// RecordNotFoundException when no File row has that id; because of "as", Content or
		/// Checksum is null when the column holds another type.
		/// </summary>
		public FileContents GetFileContents(long fileId)
		{
			if (m_cmdContents == null)
			{
				m_cmdContents = CreateCommand("SELECT [Content], [Checksum] FROM File WHERE [Id] = @fileId") as SQLiteCommand;
				m_cmdContents.Parameters.Add("@fileId", DbType.Int64);
			}
			m_cmdContents.Parameters["@fileId"].Value = fileId;

			using (var reader = m_cmdContents.ExecuteReader())
			{
				if (!reader.Read())
				{
					throw new RecordNotFoundException("File id not found");
				}
				return new FileContents(reader["Content"] as byte[], reader["Checksum"] as string);
			}
		}

		/// <summary>
		/// Null when no transaction is open; commit and rollback set it back to null so that a new
		/// one can begin.
		/// </summary>
		private SQLiteTransaction m_currentTransaction;

		public void BeginTransaction()
		{
			if (m_currentTransaction != null)
			{
				throw new InvalidOperationException("Nested transactions are not supported: please commit or rollback the current transaction before beginning a new one");
			}
			m_currentTransaction = m_cnxn.BeginTransaction(IsolationLevel.ReadCommitted);
		}

		/// <summary>
		/// Does nothing when no transaction is open, so a second call is harmless;
		/// RollbackTransaction behaves the same way.
		/// </summary>
		public void CommitTransaction()
		{
			if (m_currentTransaction != null)
			{
				m_currentTransaction.Commit();
				m_currentTransaction.Dispose();
				m_currentTransaction = null;
			}
		}

		public void RollbackTransaction()
		{
			if (m_currentTransaction != null)
			{
				m_currentTransaction.Rollback();
				m_currentTransaction.Dispose();
				m_currentTransaction = null;
			}
		}

		/// <summary>
		/// Filters the loaded IncludeMapping table on DeviceId and yields the File row for each
		/// IncludeId in ascending Order. It yields null where no loaded File row has that id, and
		/// it runs only when the result is enumerated.
		/// </summary>
		public IEnumerable<IFileRow> GetIncludeFiles(long fileId)
		{
			var includeMappings = ((ITableBase)IncludeMapping).Select(string.Format("DeviceId = {0}", fileId)).OfType<IIncludeMappingRow>();

			foreach (var mapping in includeMappings.OrderBy(m => m.Order))
			{
				var includeFile = ((ITableBase)File).Select(string.Format("Id = {0}", mapping.IncludeId)).OfType<IFileRow>().FirstOrDefault();

				yield return includeFile;
			}
		}

		/// <summary>
		/// Null or empty text with no type returns every loaded File row. Otherwise it finds ids of
		/// files whose name or description matches every word, plus ids of files with a matching
		/// part name, and returns each file once.
		/// </summary>
		public IEnumerable<IFileRow> SearchFiles(string text, FileType? typeToFind)
		{
			if (string.IsNullOrEmpty(text) && !typeToFind.HasValue)
			{
				return File.Rows.OfType<SQLiteLibDataSet.FileRow>();
			}

			if (text == null)
			{
				text = "";
			}

			var fileSearchText = new StringBuilder();
			var partSearchText = new StringBuilder();
			// Splits on spaces and drops empty entries, so "foo  bar" gives two words, which are
			// bound as @Parameter0 = "%foo%" and @Parameter1 = "%bar%".
			var searchStrings = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var fileSearchParameters = new List<SQLiteParameter>();
			var partSearchParameters = new List<SQLiteParameter>();

			if (searchStrings.Any())
			{
				for (int i = 0; i < searchStrings.Count(); i++)
				{
					// The word is passed as a parameter, so quotes are kept as they are and a word
					// containing ' matches text with that quote.
					string searchString = string.Format("%{0}%", searchStrings[i]);
					string fileParameterName = string.Format("@Parameter{0}", i.ToString());

					// Each command gets its own parameter objects with the same name and value,
					// because the file query and the part query run separately.
					fileSearchParameters.Add(new SQLiteParameter(fileParameterName, searchString) { DbType = System.Data.DbType.String });
					partSearchParameters.Add(new SQLiteParameter(fileParameterName, searchString) { DbType = System.Data.DbType.String });
					fileSearchText.Append(string.Format(" AND (FileName LIKE {0} OR Description LIKE {0})", fileParameterName));
					partSearchText.Append(string.Format(" AND (File.FileName LIKE {0} OR File.Description LIKE {0} OR Part.PartName LIKE {0})", fileParameterName));
				}
				// Removes the leading " AND " (five characters) of the first term, leaving
				// "(FileName LIKE @Parameter0 ...) AND (...)".
				fileSearchText = fileSearchText.Remove(0, 5);
				partSearchText = partSearchText.Remove(0, 5);

				if (typeToFind.HasValue)
				{
					fileSearchText.Append(" AND ");
					partSearchText.Append(" AND ");
				}
			}

			if (typeToFind.HasValue)
			{
				// The type goes into the SQL as its short number, so with type 3 the file filter
				// ends in "Type = 3".
				fileSearchText.Append(string.Format("Type = {0}", (short)typeToFind.Value));
				partSearchText.Append(string.Format("File.Type = {0}", (short)typeToFind.Value));
			}

			var fileResultIds = new List<long>();
			using (var fileCmd = new SQLiteCommand(string.Format("SELECT Id FROM File WHERE {0}", fileSearchText.ToString()), m_cnxn))
			{
				fileCmd.Parameters.AddRange(fileSearchParameters.ToArray());
				using (var reader = fileCmd.ExecuteReader())
				{
					while (reader.Read())
					{
						fileResultIds.Add(reader.GetInt64(0));
					}
				}
			}

			// Joins Part to File, so a file is found when only one of its part names contains the
			// word; the same id can come from both queries.
			using (SQLiteCommand partCmd = new SQLiteCommand(string.Format("SELECT Part.FileId FROM Part, File WHERE File.Id = Part.FileId AND {0}", partSearchText.ToString()), m_cnxn))
			{
				partCmd.Parameters.AddRange(partSearchParameters.ToArray());
				using (var reader = partCmd.ExecuteReader())
				{
					while (reader.Read())
					{
						fileResultIds.Add(reader.GetInt64(0));
					}
				}
			}

			return GetUniqueFilesFromIds(fileResultIds);
		}

		/// <summary>
		/// Prefix match on part names: "AB_1" is escaped to "AB:_1" and bound as "AB:_1%", and
		/// ESCAPE ':' makes the underscore match only itself. Empty or null text returns no files.
		/// </summary>
		public IEnumerable<IFileRow> SearchByPartNumber(string text)
		{
			if (string.IsNullOrEmpty(text))
				return Enumerable.Empty<SQLiteLibDataSet.FileRow>();

			string escaped = EscapeString(text);
			string sqlQuery = string.Format("{0}%", escaped);
			var sqlParameter = new SQLiteParameter("@text", sqlQuery);

			string sqlString = string.Format("SELECT Part.FileId FROM Part, File Where File.Id = Part.FileId AND Part.PartName LIKE {0} ESCAPE ':' ", sqlParameter.ParameterName);

			var fileIds = new List<long>();
			using (SQLiteCommand cmd = new SQLiteCommand(sqlString, m_cnxn))
			{
				cmd.Parameters.Add(sqlParameter);
				using (SQLiteDataReader reader = (SQLiteDataReader)cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						fileIds.Add(reader.GetInt64(0));
					}
				}
			}

			return GetUniqueFilesFromIds(fileIds);
		}

		/// <summary>
		/// Made once on first use through CreateCommand, so they are disposed with the database.
		/// </summary>
		SQLiteCommand m_cmdContents;
		SQLiteCommand m_cmdCategory;

		/// <summary>
		/// Returns null when no category has exactly this path. Id and SortOrder are read as long,
		/// the type SQLite returns for INTEGER, and then cast to int.
		/// </summary>
		public FlattenedCategory FindCategoryByName(string path)
		{
			if (m_cmdCategory == null)
			{
				m_cmdCategory = CreateCommand("SELECT Id, SortOrder FROM Category WHERE Path = @path") as SQLiteCommand;
				m_cmdCategory.Parameters.Add("@path", DbType.String);
			}
			m_cmdCategory.Parameters["@path"].Value = path;

			using (var reader = m_cmdCategory.ExecuteReader())
			{
				if (reader.Read())
				{
					return new FlattenedCategory((int)(long)reader["Id"], path, (int)(long)reader["SortOrder"]);
				}
				return null;
			}
		}

		/// <summary>
		/// Puts ':' before each ':', '%' and '_', then doubles single quotes, so "5%_x's" becomes
		/// "5:%:_x''s".
		/// </summary>
		internal static string EscapeString(string text)
		{
			string result = Regex.Replace(text, @"([:%_])", ":$1");
			result = result.Replace("'", "''");
			return result;
		}

		/// <summary>
		/// Distinct keeps the first-seen order. Each id is looked up in the loaded File table,
		/// which is filled on first access, and ids with no row there are skipped.
		/// </summary>
		private IEnumerable<IFileRow> GetUniqueFilesFromIds(IEnumerable<long> fileIds)
		{
			var uniqueFileIds = fileIds.Distinct();
			foreach (long identifier in uniqueFileIds)
			{
				var row = ((ITableBase)File).Select(string.Format("Id = {0}", identifier.ToString())).OfType<SQLiteLibDataSet.FileRow>().FirstOrDefault();
				if (row != null)
				{
					yield return row;
				}
			}
		}

		/// <summary>
		/// The command is bound to the shared connection and registered for disposal, so the caller
		/// does not need to dispose it.
		/// </summary>
		public IDbCommand CreateCommand(string sql)
		{
			var cmd = new SQLiteCommand(sql, m_cnxn);
			m_disposables.Add(cmd);
			return cmd;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private bool m_isDisposed;

		/// <summary>
		/// Closes the connection before disposing the tracked objects and whichever adapters were
		/// created; m_isDisposed stops this work from running twice.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed && disposing)
			{
				m_cnxn.Close();
				m_disposables.Dispose();
				if (m_adapterCategory != null)
				{
					m_adapterCategory.Dispose();
				}
				if (m_adapterChangelog != null)
				{
					m_adapterChangelog.Dispose();
				}
				if (m_adapterFile != null)
				{
					m_adapterFile.Dispose();
				}
				if (m_adapterIncludeMapping != null)
				{
					m_adapterIncludeMapping.Dispose();
				}
				if (m_adapterParameter != null)
				{
					m_adapterParameter.Dispose();
				}
				if (m_adapterPart != null)
				{
					m_adapterPart.Dispose();
				}
			}
			m_isDisposed = true;
		}
	}
}
