/*
 * Reports, with Error as its DefaultLevel, a parameter-mapping problem in a library; the caller's
 * text is appended to a message naming the library.
 */
namespace LibraryMigrator.Engine.Violations
{
    using LibraryMigrator.Contracts.Violations;
    using LibraryMigrator.Engine.Interfaces;
    using LibraryMigrator.Contracts.Interfaces;

    public class ViolationLibraryParameterMappingIsInvalid : ViolationLibraryBase
    {
        string description;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Error;

        public override ViolationKind Kind => ViolationKind.LibraryParameterMappingIsInvalid;

        public override string Description => $"Parameter mapping in library {Library.Name} has error: {description}";

        /// <summary>
        /// The level parameter defaults to null here, unlike the part-choice violation, where
        /// callers must pass it.
        /// </summary>
        public ViolationLibraryParameterMappingIsInvalid(string description, ILibrary library, ViolationLevel? level = null) : base(library, level)
        {
            this.description = description;
        }
    }
}
