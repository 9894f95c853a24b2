/*
 * Wraps one SQLite connection to a BSDL library file. Open closes any earlier connection and
 * checks that the file exists. It then opens the file, checks that six named tables have exactly
 * their expected columns, and reads the library version. AttachAdapters points each adapter's
 * select, insert, delete and update commands at the connection current at that moment, so it
 * should follow Open. FreeAdapters unhooks those commands again. Only one transaction can be
 * active at a time and must be committed or rolled back before the next begins. Dispose closes the
 * connection and frees the adapters.
 */
using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.BsdlLibrary.Properties;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;

namespace MELMELIA.BsdlLibrary
{
    [Lifetime(Lifetime.PerDependency)]
    public class BsdlLibraryConnection : IBsdlLibraryConnection, IDisposable
    {
        private SQLiteConnection m_connection;
        private DatabaseAdapters m_connectedAdapters;
        /// <summary>
        /// The transaction in progress, or null. BeginTransaction refuses to start a new one while
        /// this is set.
        /// </summary>
        private SQLiteTransaction m_currentTransaction;
        private const string ColumnName = "COLUMN_NAME";
        private bool m_isDisposed;

        #region IBsdlLibraryConnection
        public long LastSuccessfulInsertRowId
        {
            get
            {
                // Reads the connection's last insert row id; before Open the connection is null,
                // so this throws.
                return m_connection.LastInsertRowId;
            }
        }

        /// <summary>
        /// Null until Open succeeds, and also null when the Version table's VERSION value cannot be
        /// parsed.
        /// </summary>
        public Version LibraryVersion { get; private set; }

        public ConnectionState State
        {
            get
            {
                // A connection that was never opened, or that Close has released, reports Closed
                // instead of throwing.
                if (m_connection == null)
                {
                    return ConnectionState.Closed;
                }
                return m_connection.State;
            }
        }

        public void Open(string bsdlLibraryPath)
        {
            // Any earlier connection is disposed and the version is cleared first, so a failed
            // open leaves no stale version behind.
            Close();
            LibraryVersion = null;

            if (string.IsNullOrEmpty(bsdlLibraryPath))
            {
                throw new BsdlLibraryException("No BSDL Library Path has been specified.");
            }

            if (!File.Exists(bsdlLibraryPath))
            {
                throw new BsdlLibraryException("BSDL Library file not found.");
            }

            m_connection = new SQLiteConnection(GetConnectionString(bsdlLibraryPath), true);

            try
            {
                if (m_connection.State != ConnectionState.Open)
                {
                    m_connection.Open();
                }

                // The schema is checked before the version is read, so a file without a valid
                // Version table fails in the check rather than in the query.
                VerifyTables();

                LibraryVersion = GetLibraryVersion();
            }
            catch (DbException)
            {
                // Any database error during opening, checking or reading the version is reported
                // as one general invalid-file exception.
                throw new BsdlLibraryException("Failed to open the BSDL Library, the selected file is invalid.");
            }
        }

        public void Close()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        public void AttachAdapters(DatabaseAdapters adapters)
        {
            // Previously attached adapters are detached first, so only one set is bound at a time.
            FreeAdapters();
            m_connectedAdapters = adapters;

            // Binds each adapter's commands to the current connection. Before Open that connection
            // is null.
            foreach (SQLiteDataAdapter adapter in m_connectedAdapters)
            {
                ConnectToAdapter(adapter);
            }
        }

        public void FreeAdapters()
        {
            if (m_connectedAdapters != null)
            {
                foreach (SQLiteDataAdapter adapter in m_connectedAdapters)
                {
                    DisconnectFromAdapter(adapter);
                }
                m_connectedAdapters = null;
            }
        }

        public void BeginTransaction()
        {
            if (m_currentTransaction != null)
            {
                // Transactions cannot be nested; the current one must be committed or rolled back
                // first.
                throw new InvalidOperationException("Transaction already in progress.");
            }

            // Read-committed isolation is requested on the open connection.
            m_currentTransaction = m_connection.BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public void CommitTransaction()
        {
            // Does nothing when no transaction is in progress. The same holds for
            // RollbackTransaction.
            if (m_currentTransaction != null)
            {
                m_currentTransaction.Commit();
                m_currentTransaction.Dispose();
                // Clearing the field lets BeginTransaction start a new transaction afterwards.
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
        #endregion IBsdlLibraryConnection

        #region Database Schema convertion methods
        internal static string GetConnectionString(string filename)
        {
            // The file name is substituted into the connection string format held in resources.
            return string.Format(Resources.SQLiteConnectionString, filename);
        }

        private Version GetLibraryVersion()
        {
            using (var cmd = new SQLiteCommand("SELECT * FROM Version", m_connection))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    // Only the first row of the Version table is read. Version.TryParse leaves the
                    // result null when VERSION is not a valid version string.
                    reader.Read();
                    Version.TryParse(reader["VERSION"].ToString(), out var version);
                    return version;
                }
            }
        }
        #endregion

        #region Table checks
        /// <summary>
        /// Checks to ensure the Library contains all the columns of each table and no others.
        /// </summary>
        private void VerifyTables()
        {
            // Throws BsdlLibraryException at the first table that is missing or whose columns
            // differ from the expected set.
            CheckTable("CustomCellTypeDefinitions");
            CheckTable("CustomCellTypes");
            CheckTable("Device");
            CheckTable("Hierarchy");
            CheckTable("Manufacturer");
            CheckTable("Version");
        }

        /// <summary>
        /// Check table has all correct columns, and no others
        /// </summary>
        /// <param name="tableName"></param>
        private void CheckTable(string tableName)
        {
            // The four restrictions are catalog, schema, table and column, so only the named
            // table's columns come back. No rows means the table does not exist.
            using (var schema = m_connection.GetSchema("Columns", new[] {null, null, tableName, null}))
            {
                if (schema.Rows.Count == 0)
                {
                    throw new BsdlLibraryException("Invalid BSDL Library.");
                }

                // The table name selects the expected column list to compare against.
                switch (tableName)
                {
                    case "CustomCellTypeDefinitions":
                        ContainsColumns(schema, BsdlLibrarySchema.CustomCellTypeDefinitionsColumns);
                        break;

                    case "CustomCellTypes":
                        ContainsColumns(schema, BsdlLibrarySchema.CustomCellTypeColumns);
                        break;

                    case "Device":
                        ContainsColumns(schema, BsdlLibrarySchema.DeviceColumns);
                        break;

                    case "Hierarchy":
                        ContainsColumns(schema, BsdlLibrarySchema.HierarchyColumns);
                        break;

                    case "Manufacturer":
                        ContainsColumns(schema, BsdlLibrarySchema.ManufacturerColumns);
                        break;

                    case "Version":
                        ContainsColumns(schema, BsdlLibrarySchema.VersionColumns);
                        break;
                }
            }
        }

        private void ContainsColumns(DataTable table, params string[] expectedColumnNames)
        {
            // The count is checked first. With equal counts, the two subset checks below together
            // require the same names, ignoring case. For example, expected {A, B} accepts columns
            // {a, b} but rejects {A, C} at the first subset check.
            if (table.Rows.Count != expectedColumnNames.Count())
            {
                throw new BsdlLibraryException("Failed to open the BSDL Library, the selected file is invalid.");
            }

            // This query is deferred and is enumerated again by each check below.
            var columnsInTable = table.AsEnumerable().Select(row => row[ColumnName].ToString());
            if (!columnsInTable.All(name => expectedColumnNames.Contains(name, StringComparer.InvariantCultureIgnoreCase)))
            {
                throw new BsdlLibraryException("Failed to open the BSDL Library, the selected file is invalid.");
            }

            if (!expectedColumnNames.All(name => columnsInTable.Contains(name, StringComparer.InvariantCultureIgnoreCase)))
            {
                throw new BsdlLibraryException("Failed to open the BSDL Library, the selected file is invalid.");
            }
        }
        #endregion

        #region Database methods
        /// <summary>
        /// Create a command
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        private SQLiteCommand GetCommand(string command)
        {
            return new SQLiteCommand
            {
                Connection = m_connection,
                CommandText = command
            };
        }

        private void ExecuteNonQuery(string command)
        {
            using (var dbCommand = GetCommand(command))
            {
                dbCommand.ExecuteNonQuery();
            }
        }
        #endregion

        #region Database Adapter Methods
        /// <summary>
        /// Only commands the adapter actually has are bound; null commands are left null.
        /// </summary>
        private void ConnectToAdapter(SQLiteDataAdapter adapter)
        {
            if (adapter.SelectCommand != null)
            {
                adapter.SelectCommand.Connection = m_connection;
            }
            if (adapter.InsertCommand != null)
            {
                adapter.InsertCommand.Connection = m_connection;
            }
            if (adapter.DeleteCommand != null)
            {
                adapter.DeleteCommand.Connection = m_connection;
            }
            if (adapter.UpdateCommand != null)
            {
                adapter.UpdateCommand.Connection = m_connection;
            }
        }

        private void DisconnectFromAdapter(SQLiteDataAdapter adapter)
        {
            // Clears the same four command connections, so the adapter no longer refers to this
            // connection.
            if (adapter.SelectCommand != null)
            {
                adapter.SelectCommand.Connection = null;
            }
            if (adapter.InsertCommand != null)
            {
                adapter.InsertCommand.Connection = null;
            }
            if (adapter.DeleteCommand != null)
            {
                adapter.DeleteCommand.Connection = null;
            }
            if (adapter.UpdateCommand != null)
            {
                adapter.UpdateCommand.Connection = null;
            }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Any unmanaged or managed resources should be relased in here.
        /// </summary>
        /// <param name="disposing">If true this method has been called by user code otherwise it was 
        /// called by GC.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Closes the connection before detaching the adapters, and does so only on the first
            // call with disposing true.
            if (!m_isDisposed & disposing)
            {
                Close();
                FreeAdapters();
            }
            m_isDisposed = true;
        }
        #endregion
    }
}
