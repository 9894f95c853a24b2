/*
 * Warning-level violation for a component whose HRID is empty. The message names only the
 * component, and the level argument defaults to null.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentHRIDIsEmpty : ViolationComponentBase
    {
        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.ComponentHRIDIsEmpty;
        public override string Description => $"{Component.Name} component HRID is empty.";
        public override string ShortDescription => "Component HRID is empty.";

        public ViolationComponentHRIDIsEmpty(ServerComponent component, ViolationLevel? level = null) : base(component, level) { }
    }
}
