/*
 * Base for violations about a library. It stores the ILibrary for subclasses and forwards the
 * level to ViolationBase.
 */
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.Interfaces;

namespace LibraryMigrator.Engine.Violations
{
    public abstract class ViolationLibraryBase : ViolationBase
    {
        protected ILibrary Library { get; }

        public ViolationLibraryBase(ILibrary library, ViolationLevel? level) : base(level)
        {
            this.Library = library;
        }
    }
}
