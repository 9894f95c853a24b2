/*
 * Error-level violation for a component whose template could not be found. The template name is
 * optional, and the message changes depending on whether one was given.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentTemplateNotFound : ViolationComponentBase
    {
        private string templateName;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Error;
        public override ViolationKind Kind => ViolationKind.TemplateNotFound;

        public override string Description
        {
            get
            {
                // Null and empty names both fall through to the shorter message, e.g. "Template
                // for component X not found.". Otherwise the text reads "Template T for component
                // X is not found.".
                if (!string.IsNullOrEmpty(templateName))
                    return $"Template {templateName} for component {Component.Name} is not found.";

                return $"Template for component {Component.Name} not found.";
            }
        }

        public override string ShortDescription => "Component template is not found.";

        public ViolationComponentTemplateNotFound(string templateName, ServerComponent component, ViolationLevel? level = null) : base(component, level)
        {
            this.templateName = templateName;
        }

    }
}
