using LibraryMigrator.Contracts.Violations;
using LibraryMigrator.Engine.ModelManager.Types;

namespace LibraryMigrator.Engine.Violations
{
    /// <summary>
    /// Represents a violation that occured when a linked footprint has not been found in available PcbLibs.
    /// </summary>
    public class ViolationComponentFootprintNotFound : ViolationComponentBase
    {
        /// <summary>
        /// Footprint name, used in the description.
        /// </summary>
        public string Name { get; private set; }

        public string Location { get; private set; }

        /// <summary>
        /// When set, the description adds a hint about installing or adding the PcbLib.
        /// </summary>
        bool installRequired = false;

        protected override ViolationLevel DefaultLevel
        {
            // Error by default, which makes CanBeReleased false for the owning component.
            get { return ViolationLevel.Error; }
        }

        /// <summary>
        /// A violation kind, used as a filter for a violation list.
        /// </summary>
        public override ViolationKind Kind
        {
            get { return ViolationKind.FootprintNotFound; }
        }

        /// <summary>
        /// An extended description of a violation.
        /// </summary>
        public override string Description
        {
            get
            {
                // Without a location, the message speaks of all available libraries and adds the
                // install hint when required.
                if (string.IsNullOrEmpty(Location))
                {
                    var baseMessage = $"Footprint {Name} is not found in available libraries.";
                    if (installRequired)
                    {
                        baseMessage += " Any referenced footprints can only be found if the relevant " +
                            $"PcbLib(s) are either installed, or are added to the Library Migrator directly.";
                    }

                    return baseMessage;
                }

                return $"Footprint {Name} is not found in {Location} library.";
            }
        }

        /// <summary>
        /// A short description of a violation.
        /// </summary>
        public override string ShortDescription
        {
            get { return "Component footprint is not found."; }
        }

        /// <summary>
        /// Initializes a new instance of the ViolationComponentFootprintNotFound class by a model and error level.
        /// </summary>
        public ViolationComponentFootprintNotFound(string name, string location, bool installRequired, ServerComponent component, ViolationLevel? level = null) : base(component, level)
        {
            Name = name;
            Location = location;
            this.installRequired = installRequired;
        }

        /// <summary>
        /// Exposes the protected component to callers outside the hierarchy.
        /// </summary>
        public ServerComponent GetServerComponent()
        {
            return Component;
        }
    }
}
