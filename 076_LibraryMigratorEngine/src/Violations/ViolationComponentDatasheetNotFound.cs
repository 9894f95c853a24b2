using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    /// <summary>
    /// Represents a violation that occured when a component datasheet has not been found.
    /// </summary>
    public class ViolationComponentDatasheetNotFound : ViolationComponentBase
    {
        /// <summary>
        /// Datasheet location inserted into the description text.
        /// </summary>
        string location;

        /// <summary>
        /// Warning by default, so a missing datasheet alone does not stop CanBeReleased.
        /// </summary>
        protected override ViolationLevel DefaultLevel
        {
            get { return ViolationLevel.Warning; }
        }

        /// <summary>
        /// A violation kind, used as a filter for a violation list.
        /// </summary>
        public override ViolationKind Kind
        {
            get { return ViolationKind.DatasheetNotFound; }
        }

        /// <summary>
        /// An extended description of a violation.
        /// </summary>
        public override string Description
        {
            get { return string.Format("Datasheet {0} is not found.", location); }
        }

        /// <summary>
        /// A short description of a violation.
        /// </summary>
        public override string ShortDescription
        {
            get { return "Datasheet is not found."; }
        }

        /// <summary>
        /// Initializes a new instance of the ViolationComponentDatasheetNotFound class by a datasheet location, a component and error level.
        /// </summary>
        public ViolationComponentDatasheetNotFound(string location, ServerComponent component, ViolationLevel? level = null) : base(component, level)
        {
            this.location = location;
        }
    }
}
