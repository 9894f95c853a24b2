/*
 * Info-level violation saying that a component's pin mapping is not migrated. It carries only the
 * component and a level; the constructor requires the level argument, though it may be null.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentPinMappingNotSupported : ViolationComponentBase
    {
        protected override ViolationLevel DefaultLevel => ViolationLevel.Info;
        public override ViolationKind Kind => ViolationKind.ComponentPinMappingNotSupported;
        public override string Description => $"{Component.Name} component pin mapping migration not supported.";
        public override string ShortDescription => "Pin mapping migration is not supported";

        public ViolationComponentPinMappingNotSupported(ServerComponent component, ViolationLevel? level) : base(component, level) { }
    }
}
