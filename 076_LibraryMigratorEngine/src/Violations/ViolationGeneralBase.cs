/*
 * Base for violations tied to no component or template; it only forwards the level.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public abstract class ViolationGeneralBase : ViolationBase
    {
        public ViolationGeneralBase(ViolationLevel? level) : base(level) { }
    }
}
