/*
 * Warning-level catch-all violation whose whole text is the description given by the caller. It
 * declares no ShortDescription of its own.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationGeneralCustom : ViolationGeneralBase
    {
        private string description;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.Custom;
        public override string Description => description;
        public ViolationGeneralCustom(string description, ViolationLevel? level) : base(level)
        {
            this.description = description;
        }
    }
}
