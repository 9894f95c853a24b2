/*
 * Writes library records through Dapper.Contrib, converting each domain object with ToEntity and
 * inserting it on one shared connection. The connection is opened on first use, and the Parameter
 * row is read on first access to BuildNumber or ReleaseDate; each setter changes that cached row
 * and writes it straight back. BeginTransaction returns a Transaction that rolls back on Dispose
 * unless Commit was called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using CommonCS;
using Dapper;
using Dapper.Contrib.Extensions;
using MELMELIA.Common;

namespace MELMELIA.Library.DataAccess
{
    /// <summary>
    /// Provides functionality for editing a database.
    /// </summary>
    /// <remarks>
    /// This new version is intended to replace the use of ADO.Net datasets, which do not perform very
    /// well in this type of situation (as demonstrated by load testing with large databases).
    /// </remarks>
    public class DatabaseEditor : IDatabaseEditor
    {
        /// <summary>
        /// Defers opening the caller's connection until the first insert, query or transaction
        /// needs it.
        /// </summary>
        private readonly LazyDisposable<IDbConnection> m_cnxn;
        /// <summary>
        /// Cached Parameter row, loaded once and then shared by both properties' getters and
        /// setters.
        /// </summary>
        private readonly Lazy<Parameters> m_parameters;
        private bool m_isDisposed;


        public int BuildNumber
        {
            get => m_parameters.Value.Build;
            // The setter writes the whole cached row back with Update, keyed on its Id, so the
            // other fields are rewritten with their cached values too.
            set
            {
                m_parameters.Value.Build = value;
                UpdateParameters();
            }
        }

        public DateTime ReleaseDate
        {
            get => m_parameters.Value.ReleaseDate;
            set
            {
                m_parameters.Value.ReleaseDate = value;
                UpdateParameters();
            }
        }

        internal DatabaseEditor(IDbConnection connection)
        {
            m_cnxn = new LazyDisposable<IDbConnection>(() =>
            {
                // Only a Closed connection is opened, so a connection the caller has already
                // opened is used as it is.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }

                return connection;
            });

            m_parameters = new Lazy<Parameters>(() =>
            {
                var param = m_cnxn.Value.QueryFirstOrDefault<Parameters>("SELECT * FROM Parameter");

                // With no Parameter row in the table, a fresh in-memory Parameters from
                // Parameters.Create is used; nothing is inserted here.
                if (param == null)
                {
                    param = Parameters.Create();
                }

                return param;
            });
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless; only the first call with disposing
            // true disposes the connection wrapper.
            if (!m_isDisposed && disposing)
            {
                m_cnxn.Dispose();
            }

            m_isDisposed = true;
        }

        public long AddFile(LibraryFile file)
        {
            var fileEntity = file.ToEntity();
            // Insert returns the new row's key, which is the file Id that parts, include mappings
            // and changelog rows refer to.
            return m_cnxn.Value.Insert(fileEntity);
        }

        public void AddIncludeFile(IncludeFileMapping mapping)
        {
            var entity = mapping.ToEntity();
            m_cnxn.Value.Insert(entity);
        }

        public void AddPartNumber(PartNumber part)
        {
            var entity = part.ToEntity();
            m_cnxn.Value.Insert(entity);
        }

        public void AddCategory(FlattenedCategory category)
        {
            var entity = category.ToEntity();
            m_cnxn.Value.Insert(entity);
        }

        public void AddChangeLogEntries(IEnumerable<ChangeLogEntry> entries)
        {
            // Entries are converted and inserted one row at a time; an empty sequence inserts
            // nothing.
            foreach (var entity in entries.Select(e => e.ToEntity()))
            {
                m_cnxn.Value.Insert(entity);
            }
        }

        public IEditorTransaction BeginTransaction()
        {
            var transaction = m_cnxn.Value.BeginTransaction();
            return new Transaction(transaction);
        }

        #region Private methods

        private void UpdateParameters()
        {
            m_cnxn.Value.Update(m_parameters.Value);
        }

        #endregion  //   Private methods

        #region Nested classes

        public sealed class Transaction : IEditorTransaction
        {
            private readonly IDbTransaction m_dbTransaction;
            private bool m_committed;

            public Transaction(IDbTransaction dbTransaction)
            {
                m_dbTransaction = dbTransaction;
            }

            public void Commit()
            {
                m_committed = true;
                m_dbTransaction.Commit();
            }

            public void Dispose()
            {
                // Without a prior Commit, disposing rolls the database transaction back before
                // releasing it.
                if (!m_committed)
                {
                    m_dbTransaction.Rollback();
                }

                m_dbTransaction.Dispose();
            }
        }

        #endregion  //  Nested classes
    }
}
