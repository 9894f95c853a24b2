/*
 * Builds a new, empty library file. The constructor only prepares a connection; CreateEmpty
 * creates the file, opens the connection and creates the six tables in one transaction.
 */
using System;
using System.Data.SQLite;

namespace MELMELIA.Library.SQLite
{
	class SQLiteDatabaseCreator : IDisposable
	{
		private readonly string m_libraryPath;
		private SQLiteConnection m_connection;

		/// <summary>
		/// In these schemas, Id columns declared INTEGER PRIMARY KEY take the SQLite row id, which
		/// is the value SQLiteDatabase reads back after an insert.
		/// </summary>
		const string CreateCategoryTable =
			"CREATE TABLE Category ([Id] INTEGER PRIMARY KEY, [Path] TEXT NOT NULL, [SortOrder] INTEGER NULL)";

		const string CreateChangelogTable =
			@"CREATE TABLE ChangeLog ([FileId] INTEGER NOT NULL, [Version] TEXT NOT NULL, [Description] TEXT NOT NULL,
			PRIMARY KEY([FileId], [Version]))";

		const string CreateFileTable =
			@"CREATE TABLE File ([Id] INTEGER PRIMARY KEY, [FileName] TEXT NOT NULL, [DeviceName] TEXT NOT NULL, [CategoryId] INTEGER NOT NULL, 
			[Description] TEXT NOT NULL, [Version] TEXT NOT NULL, [Compatibility] TEXT NULL, [Content] BLOB NOT NULL, [Checksum] Text NOT NULL, [Type] INT NOT NULL)";

		const string CreateIncludeMappingTable =
			@"CREATE TABLE IncludeMapping ([DeviceId] INTEGER NOT NULL, [IncludeId] INTEGER NOT NULL, 
			[Order] INT NOT NULL, PRIMARY KEY([DeviceId], [IncludeId]))";

		const string CreateParameterTable =
			"CREATE TABLE Parameter ([Id] INTEGER PRIMARY KEY, [Version] TEXT NOT NULL, [Build] INT NOT NULL, [ReleaseDate] DATETIME NOT NULL)";

		const string CreatePartTable =
			"CREATE TABLE Part ([PartName] TEXT NOT NULL, [FileId] INTEGER NOT NULL, PRIMARY KEY([PartName], [FileId]))";

		/// <summary>
		/// Uses the connection string from the settings with Delete journal mode and the given
		/// file; nothing touches the disk until CreateEmpty runs.
		/// </summary>
		public SQLiteDatabaseCreator(string filename)
		{
			m_libraryPath = filename;
			var connectionStringBuilder = new SQLiteConnectionStringBuilder(Properties.Settings.Default.SQLiteConnectionString);
			connectionStringBuilder.JournalMode = SQLiteJournalModeEnum.Delete;
			connectionStringBuilder.DataSource = filename;
			m_connection = new SQLiteConnection(connectionStringBuilder.ConnectionString, true);
		}

		/// <summary>
		/// CreateFile makes an empty database file at the path, and the connection opens only if it
		/// is not already open. Open failures are wrapped in XJEaseLibraryException.
		/// </summary>
		public void CreateEmpty()
		{
			SQLiteConnection.CreateFile(m_libraryPath);

			if (m_connection.State != System.Data.ConnectionState.Open)
			{
				try
				{
					m_connection.Open();
				}
				catch (System.Data.Common.DbException e)
				{
					throw new XJEaseLibraryException("Unable to open the newly created XJEase library.", e);
				}
			}

			CreateTables();
		}

		private void CreateTables()
		{
			// All six CREATE statements run in one transaction. If one fails, the exception leaves
			// before Commit, and disposing the transaction undoes the tables already made.
			using (var transaction = m_connection.BeginTransaction())
			{
				ExecuteNonQuery(CreateCategoryTable);
				ExecuteNonQuery(CreateChangelogTable);
				ExecuteNonQuery(CreateFileTable);
				ExecuteNonQuery(CreateIncludeMappingTable);
				ExecuteNonQuery(CreateParameterTable);
				ExecuteNonQuery(CreatePartTable);

				transaction.Commit();
			}
		}

		/// <summary>
		/// Runs a single statement, turning any SQLiteException into XJEaseLibraryException with
		/// the cause kept as the inner exception.
		/// </summary>
		private void ExecuteNonQuery(string sqlString, params SQLiteParameter[] parameters)
		{
			using (SQLiteCommand cmd = new SQLiteCommand(sqlString, m_connection))
			{
				if (parameters.Length > 0)
				{
					cmd.Parameters.AddRange(parameters);
				}
				try
				{
					cmd.ExecuteNonQuery();
				}
				catch (SQLiteException e)
				{
					throw new XJEaseLibraryException("Error creating XJEase library", e);
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && m_connection != null)
			{
				m_connection.Dispose();
			}
		}
	}
}
