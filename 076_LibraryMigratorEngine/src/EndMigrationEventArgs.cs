/*
 * Carries the MigrationResult, with its success flag, error text and counts, when a migration
 * ends.
 */
using LibraryMigrator.Engine;
using System;

namespace LibraryMigrator.Engine
{
    public class EndMigrationEventArgs : EventArgs
    {
        public MigrationResult Result {get;}

        public EndMigrationEventArgs(MigrationResult result)
        {
            Result = result;
        }
    }
}
