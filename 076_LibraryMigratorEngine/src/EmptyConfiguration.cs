/*
 * Supplies a configuration placeholder whose entity identifier is always the default
 * LibraryMigratorEntityId.
 */
using LibraryMigrator.Contracts;
using LibraryMigrator.Contracts.Interfaces;

namespace LibraryMigrator.Engine
{
    public class EmptyConfiguration : IEmptyConfiguration, ILibraryMigratorEntity
    {
        public LibraryMigratorEntityId ObjectId { get { return default(LibraryMigratorEntityId); } }
    }
}
