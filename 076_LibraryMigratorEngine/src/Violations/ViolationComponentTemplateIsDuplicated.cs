/*
 * Reports, with Warning as its DefaultLevel, a component template in a library that duplicates an
 * already released template. The message names both templates, the library and the template's
 * component type.
 */
namespace LibraryMigrator.Engine.Violations
{
    using Contracts.Violations;
    using ModelManager.Types;
    using LibraryMigrator.Engine.Interfaces;
    using LibraryMigrator.Contracts.Interfaces;

    public class ViolationComponentTemplateIsDuplicated : ViolationComponentTemplateBase
    {
        private ILibrary library;
        private string releasedComponentTemplateName;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;

        public override ViolationKind Kind => ViolationKind.ComponentTemplateIsDuplicated;

        /// <summary>
        /// Built on each read from the stored library and released template name, so it shows the
        /// library's name as it is at that time.
        /// </summary>
        public override string Description => $"Component template {ComponentTemplate.Name} in library {library.Name} duplicated with released component template {releasedComponentTemplateName} by component type {ComponentTemplate.ComponentTypeName}.";

        public override string ShortDescription => "Component template is duplicated.";

        public ViolationComponentTemplateIsDuplicated(ComponentTemplateManager.Types.ComponentTemplate componentTemplate, ILibrary library, string releasedComponentTemplateName, ViolationLevel? level)
            : base(componentTemplate, level)
        {
            this.library = library;
            this.releasedComponentTemplateName = releasedComponentTemplateName;
        }
    }
}
