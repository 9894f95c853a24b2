/*
 * Warning-level violation for a component that the message says lacks both a schematic symbol and
 * a footprint. Nothing here checks that; the caller passes only the component and an optional
 * level.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentHasNoModels : ViolationComponentBase
    {
        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.ComponentHasNoModels;
        public override string Description => $"Component {Component.Name} must have at least one schematic symbol or footprint.";
        public override string ShortDescription => "Component has no models.";

        public ViolationComponentHasNoModels(ServerComponent component, ViolationLevel? level = null) : base(component, level) { }
    }
}
