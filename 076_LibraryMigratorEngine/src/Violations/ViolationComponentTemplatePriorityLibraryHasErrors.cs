/*
 * Warning-level violation attached to a component template rather than a component, reporting
 * errors in its priority library.
 */
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentTemplatePriorityLibraryHasErrors : ViolationComponentTemplateBase
    {
        private string libraryError;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.TemplatePriorityLibraryHasErrors;
        /// <summary>
        /// The caller's error text is the whole description, with nothing added, so its wording and
        /// punctuation are entirely up to the caller.
        /// </summary>
        public override string Description => libraryError;
        public override string ShortDescription => "Component template library has errors.";

        public ViolationComponentTemplatePriorityLibraryHasErrors(string libraryError, ComponentTemplate componentTemplate,
            ViolationLevel? level = null) : base(componentTemplate, level)
        {
            this.libraryError = libraryError;
        }
    }
}
