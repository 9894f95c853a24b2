/*
 * Reports one migration progress step: a description and the index of the item now being
 * processed.
 */
using System;

namespace LibraryMigrator.Engine
{
    public class UpdateMigrationProgressEventArgs : EventArgs
    {
        public string Description { get; }

        public int CurrentItemIndex { get; }

        public UpdateMigrationProgressEventArgs(string description, int currentItemIndex)
        {
            Description = description;
            CurrentItemIndex = currentItemIndex;
        }
    }
}
