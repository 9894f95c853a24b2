/*
 * Reports, with Error as its DefaultLevel, a library settings problem whose message is exactly the
 * caller's text, with no library name added.
 */
namespace LibraryMigrator.Engine.Violations
{
    using Contracts.Violations;
    using Interfaces;

    public class ViolationLibrarySettings : ViolationLibraryBase
    {
        string description;
        protected override ViolationLevel DefaultLevel => ViolationLevel.Error;

        public override ViolationKind Kind => ViolationKind.LibrarySettingsError;

        public override string Description => description;

        public ViolationLibrarySettings(string description, ILibrary library, ViolationLevel? level = null) : base(library, level)
        {
            this.description = description;
        }
    }
}
