using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    /// <summary>
    /// Base class for errors and warnings that occur during documents progressing.
    /// </summary>
    public abstract class ViolationBase
    {
        /// <summary>
        /// Violation's level by default.
        /// </summary>
        protected abstract ViolationLevel DefaultLevel { get; }

        /// <summary>
        /// A violation kind, used as a filter for a violation list.
        /// </summary>
        public abstract ViolationKind Kind { get; }

        /// <summary>
        /// Defaults to the full description; subclasses may override it.
        /// </summary>
        public virtual string ToolTip
        {
            get { return Description; }
        }

        /// <summary>
        /// An extended description of a violation.
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Violation's level.
        /// </summary>
        public ViolationLevel Level { get; }

        /// <summary>
        /// Initializes a new instance of the ViolationBase class by a violation level.
        /// </summary>
        /// <param name="level"></param>
        public ViolationBase(ViolationLevel? level)
        {
            // A null level falls back to the subclass default. The virtual DefaultLevel is read
            // during base construction, before subclass fields are set, so overrides must not
            // depend on them.
            Level = level ?? DefaultLevel;
        }
    }
}
