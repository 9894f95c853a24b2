using CommonCS;
using System;
using System.Data;

namespace MELMELIA.Library
{
    /// <summary>
    /// A class that provides connections to specific database. The idea is to provide a common class
    /// for whatever database functionality is required for a given operation. No functional code
    /// should be in this class.
    /// </summary>
    internal interface IDatabase : IDisposable
    {
        /// <summary>
        /// Get the <see cref="FileContents"/> for a particular file.
        /// </summary>
        FileContents GetFileContents(long fileId);

        /// <summary>
        /// Commands come from the underlying connection. The transaction methods below manage the
        /// active transaction for these commands.
        /// </summary>
        IDbCommand CreateCommand(string commandText);

        /// <summary>
        /// Begin, commit and rollback work as a pair on the one active transaction held by the
        /// implementation.
        /// </summary>
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
    }
}
