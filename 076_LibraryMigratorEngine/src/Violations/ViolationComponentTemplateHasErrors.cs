/*
 * Warning-level violation carrying a component template's error text. It derives from
 * ViolationComponentBase, so it is tied to a component, not to a ComponentTemplate.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentTemplateHasErrors : ViolationComponentBase
    {
        /// <summary>
        /// Inserted verbatim between "errors: " and a final period.
        /// </summary>
        private string templateErrors;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.TemplateHasErrors;
        public override string Description => $"Component template has errors: {templateErrors}.";
        public override string ShortDescription => "Component template has errors.";

        public ViolationComponentTemplateHasErrors(string templateErrors, ServerComponent component, ViolationLevel? level = null) : base(component, level)
        {
            this.templateErrors = templateErrors;
        }
    }
}
