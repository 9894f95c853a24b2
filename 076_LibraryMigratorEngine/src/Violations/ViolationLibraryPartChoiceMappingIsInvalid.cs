/*
 * Reports, with Warning as its DefaultLevel, a part-choice mapping problem in a library, appending
 * the caller's text to a message naming the library.
 */
namespace LibraryMigrator.Engine.Violations
{
    using Contracts.Violations;
    using LibraryMigrator.Engine.Interfaces;
    using LibraryMigrator.Contracts.Interfaces;

    public class ViolationLibraryPartChoiceMappingIsInvalid : ViolationLibraryBase
    {
        string description;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;

        public override ViolationKind Kind => ViolationKind.LibraryPartChoiceMappingIsInvalid;
        public override string Description => $"Part Choice mapping in library {Library.Name} has error: {description}";

        /// <summary>
        /// The level argument has no default here, so callers must pass it, possibly as null.
        /// </summary>
        public ViolationLibraryPartChoiceMappingIsInvalid(string description, ILibrary library, ViolationLevel? level) : base(library, level)
        {
            this.description = description;
        }
    }
}
