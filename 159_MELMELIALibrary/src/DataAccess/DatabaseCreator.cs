using System;
using CommonCS;
using Dapper;
using Dapper.Contrib.Extensions;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;

namespace MELMELIA.Library.DataAccess
{
    /// <summary>
    /// Class that can be used to create a new (empty) library database.
    /// </summary>
    internal class DatabaseCreator : IDisposable
    {
        /// <summary>
        /// Connection string is built from settings with the journal mode forced to Delete and the
        /// data source replaced by the given filename.
        /// </summary>
        private readonly SQLiteConnection m_connection;
        private readonly bool m_disposeConnection;
        private readonly string m_libraryPath;

        /// <summary>
        /// Every constructor chains here so the Dapper type handlers are registered before any
        /// query or insert runs.
        /// </summary>
        private DatabaseCreator()
        {
            DapperSetup.Initialise();
        }

        /// <summary>
        /// Constructor for DatabaseCreator.
        /// </summary>
        /// <param name="filename">Filename of the new database. Any existing file will be overwritten.</param>
        public DatabaseCreator(string filename) : this()
        {
            m_libraryPath = filename;
            // A connection built from a filename is always owned and disposed by this instance.
            m_disposeConnection = true;

            var cnxnStr = new SQLiteConnectionStringBuilder(Properties.Settings.Default.SQLiteConnectionString)
            {
                JournalMode = SQLiteJournalModeEnum.Delete,
                DataSource = filename
            };

            m_connection = new SQLiteConnection(cnxnStr.ConnectionString, true);
        }

        /// <summary>
        /// Constructor for DatabaseBuilder.
        /// </summary>
        /// <param name="cnxn">A connection to an empty library database.</param>
        /// <param name="ownCnxn"><c>true</c> indicates that <c>cnxn</c> should be disposed by
        /// the <see cref="DatabaseCreator"/>.</param>
        public DatabaseCreator(SQLiteConnection cnxn, bool ownCnxn = false) : this()
        {
            // With the default of false, the caller keeps ownership and must dispose the
            // connection itself.
            m_disposeConnection = ownCnxn;
            m_connection = cnxn;
        }

        /// <summary>
        /// Create a new database with the provided parameters.
        /// </summary>
        /// <param name="build">Build number.</param>
        /// <param name="libraryId">Optional id for the new library database.</param>
        /// <param name="description">Description.</param>
        public void CreateEmpty(int build = 0, Guid? libraryId = null, string description = "")
        {
            // Only the filename constructor sets the path. With a supplied connection, no file is
            // created and the database is assumed empty.
            if (m_libraryPath != null)
            {
                SQLiteConnection.CreateFile(m_libraryPath);
            }

            // Opening must come after CreateFile, so the connection attaches to the freshly
            // created file.
            EnsureConnectionIsOpen();

            try
            {
                // Schema and parameter row are written in one transaction. If either fails, the
                // new file has no partial schema.
                using (var transaction = m_connection.BeginTransaction())
                {
                    CreateTables();
                    InsertParameters(build, libraryId, description);
                    transaction.Commit();
                }
            }
            catch (DbException e)
            {
                // Only DbException is wrapped. Any other exception passes through unchanged.
                throw new XJEaseLibraryException("Error creating the library: " + e.Message, e);
            }
        }

        private void EnsureConnectionIsOpen()
        {
            if (m_connection.State != ConnectionState.Open)
            {
                try
                {
                    m_connection.Open();
                }
                catch (DbException e)
                {
                    throw new XJEaseLibraryException("Unable to open the newly created XJEase library.", e);
                }
            }
        }

        private void CreateTables()
        {
            var query = Properties.Resources.CreateEmptyDatabase;
            m_connection.Execute(query);
        }

        private void InsertParameters(int build, Guid? libraryId, string description)
        {
            // Create fills Version with the current schema version and ReleaseDate with today,
            // then Description is set on top.
            var param = Parameters.Create(build, libraryId);
            param.Description = description;
            m_connection.Insert(param);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A borrowed connection is left open so the caller can keep using it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && m_disposeConnection)
            {
                m_connection?.Dispose();
            }
        }
    }
}
