/*
 * Wraps one open Jet (Access) database file in IDatabase: each table is loaded into a shared
 * LibDataSet the first time its property is read, and its Commit method writes changes back
 * through that table's adapter. Lookups such as GetIncludeFiles and GetUniqueFilesFromIds read
 * these in-memory tables, while GetFileContents, FindCategoryByName and the two searches query the
 * connection directly. Search results come back as file ids, which are then resolved against the
 * in-memory File table. Commands from CreateCommand, the connection and the dataset are kept in
 * m_disposables so that Dispose releases them together with any adapters created.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using MELMELIA.Common;
using MELMELIA.Library.Jet.LibDataSetTableAdapters;

namespace MELMELIA.Library.Jet
{
	/// <summary>
	/// Wrapper class for the Microsoft Jet database. 
	/// </summary>
	internal class JetDatabase : IDatabase
	{
		OleDbConnection m_cnxn;
		LibDataSet m_dataset;
		LibDataSetTableAdapters.ParameterTableAdapter m_adapterParameter;
		CategoryTableAdapter m_adapterCategory;
		FileTableAdapter m_adapterFile;
		PartTableAdapter m_adapterPart;
		IncludeMappingTableAdapter m_adapterIncludeMapping;
		ChangelogTableAdapter m_adapterChangelog;

		readonly DisposeCollection m_disposables = new DisposeCollection();


		public JetDatabase(string filename)
		{
			// The stored connection string supplies the provider settings; only DataSource is
			// replaced, so the given file is opened with those settings.
			OleDbConnectionStringBuilder oleDbBuilder = new OleDbConnectionStringBuilder(GetConnectionString());
			oleDbBuilder.DataSource = filename;

			m_cnxn = new OleDbConnection(oleDbBuilder.ConnectionString);
			m_cnxn.Open();

			m_disposables.Add(m_cnxn);

			m_dataset = new LibDataSet();

			m_disposables.Add(m_dataset);
		}

		static string GetConnectionString()
		{
			return Properties.Settings.Default.XJEaseLibraryConnectionString32;
		}


		void File_RowUpdated(object sender, OleDbRowUpdatedEventArgs e)
		{
			if (e.StatementType == StatementType.Insert)
			{
				var cmd = CreateCommand("SELECT @@IDENTITY");
				int id = (int)(cmd.ExecuteScalar());
				e.Row["Id"] = id;
			}
		}

		OleDbCommand m_cmdContents;

		public FileContents GetFileContents(long fileId)
		{
			if (m_cmdContents == null)
			{
				m_cmdContents = (OleDbCommand)CreateCommand("SELECT Content, Checksum FROM File WHERE Id = @fileId");
				m_cmdContents.Parameters.Add("@fileId", OleDbType.Integer);
			}

			m_cmdContents.Parameters["@fileId"].Value = fileId;

			using (var reader = m_cmdContents.ExecuteReader())
			{
				if (reader.Read() == false)
				{
					throw new RecordNotFoundException("File id not found");
				}

				return new FileContents(reader["Content"] as Byte[], reader["Checksum"] as string);
			}
		}

		/// <summary>
		/// Results are produced lazily from the in-memory tables, ordered by each mapping's Order;
		/// a mapping whose IncludeId has no File row yields null at that position.
		/// </summary>
		public IEnumerable<IFileRow> GetIncludeFiles(long fileId)
		{
			var mappings = IncludeMapping.Select($"DeviceId = {fileId}").OfType<LibDataSet.IncludeMappingRow>();
			foreach (var map in mappings.OrderBy(m => m.Order))
			{
				var file = File.Select($"Id = {map.IncludeId}").OfType<LibDataSet.FileRow>().FirstOrDefault();
				yield return file;
			}
		}

		/// <summary>
		/// With no text and no type every file row is returned; otherwise each space-separated word
		/// must match, and ids from file fields and from part names are merged.
		/// </summary>
		public IEnumerable<IFileRow> SearchFiles(string text, FileType? typeToFind)
		{
			if (string.IsNullOrEmpty(text) && typeToFind.HasValue == false)
			{
				return File.Rows.OfType<LibDataSet.FileRow>();
			}

			StringBuilder fileWhere = new StringBuilder();
			StringBuilder padsWhere = new StringBuilder();

			var parts = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

			var fileSqlParams = new List<OleDbParameter>();
			var padsSqlParams = new List<OleDbParameter>();

			if (parts.Any())
			{
				// Each word becomes one ANDed clause; for "led red" this gives "(... LIKE
				// @Parameter0 ...) AND (... LIKE @Parameter1 ...)" with values "%led%" and
				// "%red%".
				for (int i = 0; i < parts.Count(); i++)
				{
					string clause = $"%{parts[i]}%";
					string paramName = $"@Parameter{i.ToString()}";

					fileSqlParams.Add(new OleDbParameter(paramName, clause) { OleDbType = OleDbType.LongVarChar });
					// Each query gets its own parameter objects, because an OleDbParameter can
					// belong to only one parameter collection.
					padsSqlParams.Add(new OleDbParameter(paramName, clause) { OleDbType = OleDbType.LongVarChar });

					fileWhere.Append($" AND (FileName LIKE {paramName} OR Description LIKE {paramName})");
					padsWhere.Append($" AND (File.FileName LIKE {paramName} OR File.Description LIKE {paramName} OR Part.PartName LIKE {paramName})");
				}

				// Strips the " AND " (five characters) that comes before the first clause.
				fileWhere = fileWhere.Remove(0, 5);
				padsWhere = padsWhere.Remove(0, 5);

				if (typeToFind.HasValue)
				{
					fileWhere.Append(" AND ");
					padsWhere.Append(" AND ");
				}
			}

			// The type filter is joined after the word clauses, or stands alone when there are no
			// words.
			if (typeToFind.HasValue)
			{
				fileWhere.Append($"Type = {(Int16)typeToFind.Value}");
				padsWhere.Append($"File.Type = {(Int16)typeToFind.Value}");
			}

			List<long> ids = new List<long>();

			using (var fileCmd = new OleDbCommand($"SELECT Id FROM File WHERE {fileWhere.ToString()}", m_cnxn))
			{
				fileCmd.Parameters.AddRange(fileSqlParams.ToArray());
				using (var reader = fileCmd.ExecuteReader())
				{
					while (reader.Read())
					{
						ids.Add(reader.GetInt32(0));
					}
				}
			}

			// A file also matches when one of its parts has a matching name; the Part–File join
			// lets the same word and type filters apply.
			using (var padsCmd = new OleDbCommand($"SELECT Part.FileId FROM Part, File WHERE File.Id = Part.FileId AND {padsWhere.ToString()}", m_cnxn))
			{
				padsCmd.Parameters.AddRange(padsSqlParams.ToArray());
				using (var reader = padsCmd.ExecuteReader())
				{
					while (reader.Read())
					{
						ids.Add(reader.GetInt32(0));
					}
				}
			}

			return GetUniqueFilesFromIds(ids);
		}

		/// <summary>
		/// Matches parts whose names begin with the text. The text is escaped before the trailing %
		/// is added, so for "AB_1" the pattern is "AB[_]1%" and only the final % acts as a
		/// wildcard.
		/// </summary>
		public IEnumerable<IFileRow> SearchByPartNumber(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return Enumerable.Empty<LibDataSet.FileRow>();
			}

			string clause = EscapeString(text);

			clause = $"{clause}%";
			OleDbParameter param = new OleDbParameter("@text", clause);
			string padsWhere = $"SELECT Part.FileId FROM Part, File Where File.Id = Part.FileId AND Part.PartName LIKE {param.ParameterName}";

			List<long> ids = new List<long>();

			using (var cmd = new OleDbCommand(padsWhere, m_cnxn))
			{
				cmd.Parameters.Add(param);
				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						ids.Add((long)reader.GetInt32(0));
					}
				}
			}

			return GetUniqueFilesFromIds(ids);
		}

		OleDbCommand m_cmdCategory;

		/// <summary>
		/// Uses a cached command like GetFileContents, but returns null when no category has the
		/// exact path.
		/// </summary>
		public FlattenedCategory FindCategoryByName(string path)
		{
			if (m_cmdCategory == null)
			{
				m_cmdCategory = (OleDbCommand)CreateCommand("SELECT Id, SortOrder FROM Category WHERE Path = @path");
				m_cmdCategory.Parameters.Add("@path", OleDbType.VarChar);
			}
			m_cmdCategory.Parameters["@path"].Value = path;

			using (var reader = m_cmdCategory.ExecuteReader())
			{
				if (reader.Read())
				{
					return new FlattenedCategory((int)reader["Id"], path, (int)reader["SortOrder"]);
				}

				return null;
			}
		}

		/// <summary>
		/// Each Jet LIKE wildcard or bracket is enclosed in brackets so it matches literally, and
		/// single quotes are doubled; "5%_x" becomes "5[%][_]x".
		/// </summary>
		internal static string EscapeString(string text)
		{
			return Regex.Replace(text, @"([*%?_#\[\]])", "[$1]").Replace(@"'", @"''");
		}

		/// <summary>
		/// Duplicate ids are dropped, and ids with no row in the loaded File table are skipped.
		/// </summary>
		private IEnumerable<IFileRow> GetUniqueFilesFromIds(IEnumerable<long> fileIds)
		{
			var ids = fileIds.Distinct();
			foreach (var id in ids)
			{
				var file = File.Select($"Id = {id.ToString()}").OfType<LibDataSet.FileRow>().FirstOrDefault();
				if (file != null)
				{
					yield return file;
				}
			}
		}

		#region Wrap OleDB type

		private bool m_isDisposed = false;

		/// <summary>
		/// The command is tracked in m_disposables, so callers do not need to dispose it.
		/// </summary>
		public IDbCommand CreateCommand(string sql)
		{
			var cmd = new OleDbCommand(sql, m_cnxn);
			m_disposables.Add(cmd);
			return cmd;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Closes the connection, then disposes the tracked commands, the dataset and only those
		/// adapters that were actually created by the table properties.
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

		/// <summary>
		/// Transactions are not offered by this wrapper; all three transaction methods throw
		/// NotSupportedException.
		/// </summary>
		public void BeginTransaction()
		{
			throw new NotSupportedException();
		}

		public void CommitTransaction()
		{
			throw new NotSupportedException();
		}

		public void RollbackTransaction()
		{
			throw new NotSupportedException();
		}



		/// <summary>
		/// On first access the adapter is created and the table filled; later reads return the same
		/// in-memory table without querying again.
		/// </summary>
		public IParameterDataTable Parameter
		{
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
		/// The adapter exists only after Parameter has been read, so that property must be accessed
		/// before this is called.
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

		/// <summary>
		/// Needs Category to have been read first, since the adapter is created there.
		/// </summary>
		public void CommitCategory()
		{
			m_adapterCategory.Update(m_dataset.Category);
		}

		/// <summary>
		/// The handler is attached before the first Fill, so it is in place for every later Update
		/// of the File table.
		/// </summary>
		private void OnFileAdapterCreated(FileTableAdapter adapter)
		{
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

		/// <summary>
		/// Inserted rows get their database Id through File_RowUpdated during this Update.
		/// </summary>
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

		/// <summary>
		/// Needs Part to have been read first, since the adapter is created there.
		/// </summary>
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

		/// <summary>
		/// Needs IncludeMapping to have been read first, since the adapter is created there.
		/// </summary>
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

		/// <summary>
		/// Needs Changelog to have been read first, since the adapter is created there.
		/// </summary>
		public void CommitChangelog()
		{
			m_adapterChangelog.Update(m_dataset.Changelog);
		}
		#endregion
	}
}
