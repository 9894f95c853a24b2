/*
 * Creates a new BSDL library as an SQLite database file, and imports data from an old XML library
 * into it. CreateNew creates the file, opens the shared connection, and builds all six tables in
 * one transaction. It then seeds a manufacturer list, the schema version and a two-node category
 * hierarchy. ImportFromXml expects that file to exist already. It reads the XML into a DataSet,
 * checks it against the old schema, converts it with BsdlLibrarySchema.Update, and inserts each
 * row by position. Every SQL failure is rethrown as a BsdlLibraryException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using CsvHelper;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.BsdlLibrary
{
	public class BsdlLibraryCreator : IBsdlLibraryCreator
	{
		/// <summary>
		/// In each CREATE template, {0} is the table name and {1} onward are the column names, both
		/// supplied by PrefixToArray, so the number of placeholders must equal the schema's column
		/// count plus one.
		/// </summary>
		private const string CreateVersionTable = "CREATE TABLE {0} ([{1}] TEXT NOT NULL)";
		private const string CreateManufacturerTable = "CREATE TABLE {0} ([{1}] TEXT NULL, [{2}] INT PRIMARY KEY NOT NULL UNIQUE, [{3}] TEXT NULL)";
		private const string CreateHierarchyTable = "CREATE TABLE {0} ([{1}] TEXT NULL, [{2}] INTEGER PRIMARY KEY NOT NULL UNIQUE, [{3}] INT NOT NULL,\r\n" +
													"\t\t\t[{4}] INT NOT NULL, [{5}] TEXT NOT NULL, [{6}] INTEGER NOT NULL, [{7}] TEXT NULL)";
		/// <summary>
		/// The ten column placeholders line up with the ten DeviceColumns, in that order. Imported
		/// device rows are inserted by position, so this order must also match the converted
		/// DataTable.
		/// </summary>
		private const string CreateDeviceTable = "CREATE TABLE {0} ([{1}] INTEGER PRIMARY KEY NOT NULL UNIQUE, [{2}] INTEGER NOT NULL, [{3}] TEXT NOT NULL, [{4}] UINT NOT NULL, " +
												 "\r\n\t\t\t[{5}] TEXT NULL, [{6}] UINT NULL, [{7}] INT NOT NULL, [{8}] TEXT NOT NULL, [{9}] TEXT NULL, [{10}] UINT NULL)";
		private const string CreateCustomCellTypeDefinitionsTable = "CREATE TABLE {0} ([{1}] TEXT NOT NULL, [{2}] TEXT NOT NULL)";
		private const string CreateCustomCellTypesTable = "CREATE TABLE {0} ([{1}] INTEGER NOT NULL, [{2}] TEXT NOT NULL, [{3}] TEXT NOT NULL)";
		private const string InsertDefaultVersion = "INSERT INTO {0} VALUES (@ver)";
		/// <summary>
		/// The three parameters follow ManufacturerColumns order: website, identifier, name.
		/// </summary>
		private const string InsertManufacturerTable = "INSERT INTO {0} VALUES (@web, @id, @man)";
		private const string InsertHierarchy = "INSERT INTO {0} VALUES (@comment, @id, @lvl, @pos, @name, @parent, @url)";

		private readonly string m_libraryPath;
		/// <summary>
		/// This one connection is shared by creation and import. It is not opened in the
		/// constructor, only on demand through EnsureConnectionIsOpen.
		/// </summary>
		private readonly SQLiteConnection m_libConnection;

		public BsdlLibraryCreator(string filePath)
		{
			Guard.AgainstNullOrEmptyString(filePath, nameof(filePath));
			m_libraryPath = filePath;
			m_libConnection = new SQLiteConnection(string.Format(Properties.Resources.SQLiteConnectionString, m_libraryPath), true);
		}

		public void CreateNew()
		{
			try
			{
				// IO failures while creating the empty database file are surfaced as IOException
				// and rewrapped below with a library-specific message.
				IoHelpers.WrapIoExceptions(() => { SQLiteConnection.CreateFile(m_libraryPath); });
			}
			catch (IOException e)
			{
				throw new BsdlLibraryException("Unable to create database at chosen path.", e);
			}

			EnsureConnectionIsOpen(m_libConnection, "The newly created BSDL library could not be opened.");

			// Tables and default rows are committed together. If any step throws, the transaction
			// is disposed without Commit and rolled back, leaving only the empty file.
			using (SQLiteTransaction transaction = m_libConnection.BeginTransaction())
			{
				CreateTables(m_libConnection);
				FillDefaultEntries();
				transaction.Commit();
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_libConnection?.Dispose();
			}
		}

		/// <summary>
		/// Runs one statement with the given parameters and turns an SQLiteException into a
		/// BsdlLibraryException that carries the SQLite message.
		/// </summary>
		private static void ExecuteNonQuery(string sqlString, SQLiteConnection connection, params SQLiteParameter[] parameters)
		{
			using (var query = new SQLiteCommand(sqlString, connection))
			{
				query.Parameters.AddRange(parameters);

				try
				{
					query.ExecuteNonQuery();
				}
				catch (SQLiteException e)
				{
					throw new BsdlLibraryException("Error executing SQL command: " + e.Message, e);
				}
			}
		}

		/// <summary>
		/// Builds the six CREATE statements in this order: Version, Manufacturer, Device,
		/// Hierarchy, CustomCellTypes, CustomCellTypeDefinitions.
		/// </summary>
		private string[] GetFormattedCreationStrings()
		{
			string[] commandStrings = new string[6];

			commandStrings[0] = string.Format(CreateVersionTable,
				PrefixToArray(BsdlLibrarySchema.VersionTable, BsdlLibrarySchema.VersionColumns));

			commandStrings[1] = string.Format(CreateManufacturerTable,
				PrefixToArray(BsdlLibrarySchema.ManufacturerTable, BsdlLibrarySchema.ManufacturerColumns));

			commandStrings[2] = string.Format(CreateDeviceTable,
				PrefixToArray(BsdlLibrarySchema.DeviceTable, BsdlLibrarySchema.DeviceColumns));

			commandStrings[3] = string.Format(CreateHierarchyTable,
				PrefixToArray(BsdlLibrarySchema.HierarchyTable, BsdlLibrarySchema.HierarchyColumns));

			commandStrings[4] = string.Format(CreateCustomCellTypesTable,
				PrefixToArray(BsdlLibrarySchema.CustomCellTypesTable, BsdlLibrarySchema.CustomCellTypeColumns));

			commandStrings[5] = string.Format(CreateCustomCellTypeDefinitionsTable,
				PrefixToArray(BsdlLibrarySchema.CustomCellTypeDefinitionsTable, BsdlLibrarySchema.CustomCellTypeDefinitionsColumns));

			return commandStrings;
		}

		/// <summary>
		/// Returns a new array with the element placed first. For example, ("Version", ["Version"])
		/// gives ["Version","Version"], which fills {0} and {1} of CreateVersionTable.
		/// </summary>
		private string[] PrefixToArray(string newElement, string[] array)
		{
			var newArray = new string[array.Length + 1];
			newArray[0] = newElement;
			Array.Copy(array, 0, newArray, 1, array.Length);
			return newArray;
		}

		private void CreateTables(SQLiteConnection connection)
		{
			foreach (string createString in GetFormattedCreationStrings())
			{
				ExecuteNonQuery(createString, connection);
			}
		}

		private void FillDefaultEntries()
		{
			if (m_libConnection == null)
			{
				return;
			}

			FillDefaultManufacturer();
			FillDefaultVersion();
			FillDefaultHierarchy();
		}

		private void FillDefaultManufacturer()
		{
			// Each CSV record from the embedded resource becomes one Manufacturer row: field 0 is
			// the website, field 1 is parsed as a long identifier, and field 2 is the name.
			using (var reader = new StringReader(Properties.Resources.DefaultManufacturer))
			{
				using (var csvReader = new CsvReader(reader, CsvConfig.Default))
				{
					while (csvReader.Read())
					{
						string sql = string.Format(InsertManufacturerTable, BsdlLibrarySchema.ManufacturerTable);
						ExecuteNonQuery(sql, m_libConnection, new SQLiteParameter[]
						{
							new SQLiteParameter("@web", csvReader.GetField(0)),
							new SQLiteParameter("@id", csvReader.GetField<long>(1)),
							new SQLiteParameter("@man", csvReader.GetField(2))
						});
					}
				}
			}
		}

		private void FillDefaultVersion()
		{
			ExecuteNonQuery(string.Format(InsertDefaultVersion, BsdlLibrarySchema.VersionTable), m_libConnection, new SQLiteParameter[]
			{
				new SQLiteParameter("@ver", BsdlLibrarySchema.CurrentVersion.ToString())
			});
		}

		private void FillDefaultHierarchy()
		{
			string sql = string.Format(InsertHierarchy, BsdlLibrarySchema.HierarchyTable);

			// Seeds the root node "Category" (id 1, level 0, parent 0) and its child "Default" (id
			// 2, level 1, parent 1). BsdlLibrarySchema uses category id 2 for imported devices
			// that have no category link.
			InsertIntoHierarchy(sql, string.Empty, 1, 0, 1, "Category", 0, string.Empty);
			InsertIntoHierarchy(sql, string.Empty, 2, 1, 1, "Default", 1, string.Empty);
		}

		private void InsertIntoHierarchy(string sql,
			string comment,
			int id,
			int level,
			int pos,
			string category,
			int parent,
			string url)
		{
			ExecuteNonQuery(sql, m_libConnection, new SQLiteParameter[]
			{
				new SQLiteParameter("@comment", comment),
				new SQLiteParameter("@id", id),
				new SQLiteParameter("@lvl", level),
				new SQLiteParameter("@pos", pos),
				new SQLiteParameter("@name", category),
				new SQLiteParameter("@parent", parent),
				new SQLiteParameter("@url", "")
			});
		}

		public void ImportFromXml(TextReader reader)
		{
			// The library must already exist, normally created by CreateNew first, because the
			// schema and default rows come from there.
			if (!File.Exists(m_libraryPath))
			{
				throw new BsdlLibraryException("Database file not found, unable to import from xml.");
			}

			DataSet dataSet = new DataSet();
			try
			{
				dataSet.ReadXml(reader, XmlReadMode.ReadSchema);
			}
			catch (System.Xml.XmlException e)
			{
				throw new BsdlLibraryException("Invalid Xml source.", e);
			}
			catch (System.Xml.Schema.XmlSchemaException e)
			{
				throw new BsdlLibraryException("Errors in xml source schema, unable to read.", e);
			}

			// Only a DataSet with exactly the old table and column sets is accepted, so Update
			// below always performs the conversion.
			if (!BsdlLibrarySchema.CheckOldSchema(dataSet))
			{
				throw new BsdlLibraryException("Xml source schema does not match expected schema.");
			}

			dataSet = BsdlLibrarySchema.Update(dataSet);
			EnsureConnectionIsOpen(m_libConnection, "Unable to open the BSDL library.");

			// All rows are imported in one transaction, so a failing insert rolls back the whole
			// import.
			using (SQLiteTransaction tran = m_libConnection.BeginTransaction())
			{
				InsertData(dataSet);
				tran.Commit();
			}
		}

		public void InsertData(DataSet data)
		{
			foreach (DataTable table in data.Tables)
			{
				foreach (DataRow row in table.Rows)
				{
					InsertRowIntoTable(m_libConnection, table.TableName, row);
				}
			}
		}

		private void InsertRowIntoTable(SQLiteConnection connection, string tablename, DataRow row)
		{
			// Parameters have empty names and bind in order to the "?" marks, so the DataRow's
			// column order must match the table's declared column order.
			var parameters = row.ItemArray.Select(i => new SQLiteParameter("", i));

			string marks = Enumerable.Repeat("?", row.ItemArray.Length).StringJoin(",");
			// The table name is wrapped in double quotes, with any embedded quote doubled, because
			// it comes from the imported data rather than the schema constants.
			string quotedTableName = "\"" + (tablename ?? string.Empty).Replace("\"", "\"\"") + "\"";
			// OR IGNORE skips rows that violate a constraint. For example, imported hierarchy rows
			// with id 1 or 2 collide with the seeded defaults and are dropped.
			string sql = "INSERT OR IGNORE INTO " + quotedTableName + " VALUES (" + marks + ")";

			ExecuteNonQuery(sql, connection, parameters.ToArray());
		}

		/// <summary>
		/// Opens the connection only if it is not already open, and wraps any DbException in a
		/// BsdlLibraryException with the caller's message.
		/// </summary>
		private void EnsureConnectionIsOpen(SQLiteConnection connection, string failureMessage)
		{
			if (connection.State != ConnectionState.Open)
			{
				try
				{
					connection.Open();
				}
				catch (DbException e)
				{
					throw new BsdlLibraryException(failureMessage, e);
				}
			}
		}
	}
}
