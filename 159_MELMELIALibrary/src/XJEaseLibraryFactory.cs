using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using MELMELIA.Common;
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
    /// <summary>
    /// Opens, edits and creates XJEase library databases (SQLite files).
    /// </summary>
    public class XJEaseLibraryFactory : IXJEaseLibraryFactory
    {
        public XJEaseLibraryFactory()
        {
            DapperSetup.Initialise();
        }

        public string DefaultInstallationPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), "MELMELIA", "Library");

        public IXJEaseLibrary Open(string filename)
        {
            var db = new QueryDatabase(OpenRaw(filename));
            try
            {
                return new XJEaseLibrary(db, Path.GetFileNameWithoutExtension(filename));
            }
            catch
            {
                db.Dispose();
                throw;
            }
        }

        public bool TryOpenLibrary(string filename, string name, out IXJEaseLibrary library, out string errorMessage)
        {
            library = new NullXJEaseLibrary();
            try
            {
                var db = new QueryDatabase(OpenRaw(filename));
                try
                {
                    library = new XJEaseLibrary(db, name);
                }
                catch
                {
                    db.Dispose();
                    throw;
                }
                errorMessage = null;
                return true;
            }
            catch (Exception e) when (e is XJEaseLibraryException || e is DbException || e is IOException)
            {
                errorMessage = e.Message;
                return false;
            }
        }

        /// <summary>
        /// A connection to the file, not yet open; the file must exist.
        /// </summary>
        public IDbConnection OpenRaw(string filename)
        {
            if (!File.Exists(filename))
            {
                throw new XJEaseLibraryException($"The XJEase library '{filename}' does not exist.");
            }
            var builder = new SQLiteConnectionStringBuilder(Properties.Settings.Default.SQLiteConnectionString)
            {
                DataSource = filename,
            };
            return new SQLiteConnection(builder.ConnectionString);
        }

        public int GetBuildNumber(string filename)
        {
            using (var db = new QueryDatabase(OpenRaw(filename)))
            {
                var parameters = db.GetParameters() ?? throw new XJEaseLibraryException("The XJEase library has no parameters.");
                return parameters.Build;
            }
        }

        public IDatabaseEditor Edit(string filename) => new DatabaseEditor(OpenRaw(filename));

        public void CreateNewLibrary(string filename, Guid? libraryId = null, string description = "")
        {
            using (var creator = new DatabaseCreator(filename))
            {
                creator.CreateEmpty(0, libraryId, description);
            }
        }
    }
}
