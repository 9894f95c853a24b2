/*
 * Reads the models-only flag from Contracts.Utils on first access and caches it. Later reads
 * return the cached value even if the source changes.
 */
using LibraryMigrator.Server.Services.Interfaces;
using LibraryMigrator.Contracts;

namespace LibraryMigrator.Server.Services
{
    internal class MigrationSettings : IMigrationSettings
    {
        #region Public properties

        public bool IsModelOnlyMigration
        {
            get
            {
                if (this.isModelOnlyMigration == null)
                {
                    this.isModelOnlyMigration = Contracts.Utils.ModelsOnlyMigration;
                }

                return this.isModelOnlyMigration.GetValueOrDefault();
            }
        }
        /// <summary>
        /// Null means the flag has not been read yet.
        /// </summary>
        private bool? isModelOnlyMigration;
        #endregion Public properties
    }
}
