/*
 * Carries a read-only progress snapshot for an entity migration: a description plus processed and
 * total item counts, fixed in the constructor.
 */
using System;

namespace LibraryMigrator.Engine
{
    public class EntityMigrationProgressEventArgs : EventArgs
    {
        public string Description { get; }
        public int ProcessedItemCount { get; }
        public int TotalItemCount { get; }

        public EntityMigrationProgressEventArgs(string description, int processedItemCount, int totalItemCount)
        {
            Description = description;
            ProcessedItemCount = processedItemCount;
            TotalItemCount = totalItemCount;
        }
    }
}
