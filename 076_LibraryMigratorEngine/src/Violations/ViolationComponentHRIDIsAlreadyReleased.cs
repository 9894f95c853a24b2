/*
 * Error-level violation for a component whose HRID is already released. The long text names the
 * item by Component.ID. The constructor requires a level argument, though it may be null.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentHRIDIsAlreadyReleased : ViolationComponentBase
    {
        protected override ViolationLevel DefaultLevel => ViolationLevel.Error;
        public override ViolationKind Kind => ViolationKind.ComponentHRIDIsAlreadyReleased;
        public override string Description => $"Item with HRID {Component.ID} already released.";
        public override string ShortDescription => "Item with HRID is already released.";

        public ViolationComponentHRIDIsAlreadyReleased(ServerComponent component, ViolationLevel? level) : base(component, level) { }
    }
}
