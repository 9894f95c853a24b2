/*
 * Info-level violation for a component whose type is undefined. It stores nothing beyond the
 * component and the level; the constructor requires the level argument, though it may be null.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentTypeIsUndefined : ViolationComponentBase
    {
        protected override ViolationLevel DefaultLevel => ViolationLevel.Info;
        public override ViolationKind Kind => ViolationKind.ComponentTypeIsUndefined;
        public override string Description => $"{Component.Name} component type is undefined.";
        public override string ShortDescription => "Component type is undefined.";

        public ViolationComponentTypeIsUndefined(ServerComponent component, ViolationLevel? level) : base(component, level) { }
    }
}
