/*
 * Warning-level violation for a simulation model file that could not be found. The stored location
 * is put verbatim into the message, and the component is kept by the base class.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentSimulationFileNotFound : ViolationComponentBase
    {
        /// <summary>
        /// Any string is accepted; a null or empty value just leaves a gap in the message.
        /// </summary>
        private string location;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.ComponentSimulationFileNotFound;
        public override string Description => $"Simulation model file {location} is not found.";
        public override string ShortDescription => "Component simulation file is not found.";

        public ViolationComponentSimulationFileNotFound(string location, ServerComponent component, ViolationLevel? level = null) : base(component, level)
        {
            this.location = location;
        }
    }
}
