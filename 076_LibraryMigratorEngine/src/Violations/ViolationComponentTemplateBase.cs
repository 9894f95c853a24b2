/*
 * Base for violations about a component template rather than a component. It keeps the template
 * for subclasses and requires each to supply a short description alongside the base Description.
 */
using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.ComponentTemplateManager.Types;

namespace LibraryMigrator.Engine.Violations
{
    public abstract class ViolationComponentTemplateBase : ViolationBase
    {
        protected ComponentTemplate ComponentTemplate { get; }

        public ViolationComponentTemplateBase(ComponentTemplate componentTemplate, ViolationLevel? level) : base(level)
        {
            ComponentTemplate = componentTemplate;
        }

        public abstract string ShortDescription { get; }
    }
}
