/*
 * Carries the total number of items a migration will process, given when it begins.
 */
using System;

namespace LibraryMigrator.Engine
{
    public class BeginMigrationEventArgs : EventArgs
    {
        public int TotalItemCount {get;}

        public BeginMigrationEventArgs(int totalItemCount)
        {
            TotalItemCount = totalItemCount;
        }
    }
}
