/*
 * Wraps one LibraryModel in a read-only property that is set once at construction.
 */
using LibraryMigrator.Engine.ModelManager.Types;

namespace LibraryMigrator.Engine
{
    public class ServerModel
    {
        public LibraryModel Model { get; }

        public ServerModel(LibraryModel model)
        {
            Model = model;
        }
    }
}
