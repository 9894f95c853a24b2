using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    /// <summary>
    /// Base class for errors and warnings that occur during documents progressing.
    /// </summary>
    public abstract class ViolationComponentBase : ViolationBase
    {
        /// <summary>
        /// A short description of a violation.
        /// </summary>
        public abstract string ShortDescription { get; }

        /// <summary>
        /// Component the violation belongs to; set once at construction.
        /// </summary>
        protected ServerComponent Component { get; }

        /// <summary>
        /// Initializes a new instance of the ViolationComponentBase class by a component and a violation level.
        /// </summary>
        /// <param name="level"></param>
        public ViolationComponentBase(ServerComponent component, ViolationLevel? level) : base(level)
        {
            Component = component;
        }
    }
}
