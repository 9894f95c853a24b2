/*
 * Warning-level violation raised when a component's HRID matches another component's. It keeps
 * that other component so that Description can name both.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentHRIDIsDuplicated : ViolationComponentBase
    {
        /// <summary>
        /// The other component in the match. Description reads its Name on every access, so it must
        /// be non-null by then.
        /// </summary>
        private ServerComponent originalComponent;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.ComponentHRIDIsDuplicated;

        public override string Description =>
            $"{Component.Name} component HRID is duplicated with {originalComponent.Name} component HRID.";

        public override string ShortDescription => "Component HRID is duplicated.";

        public ViolationComponentHRIDIsDuplicated(ServerComponent component, ServerComponent originalComponent, ViolationLevel? level = null)
            : base(component, level)
        {
            this.originalComponent = originalComponent;
        }
    }
}
