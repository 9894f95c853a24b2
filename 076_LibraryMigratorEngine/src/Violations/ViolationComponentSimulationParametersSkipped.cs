/*
 * Info-level violation stating that some of a component's simulation parameters were skipped. The
 * caller supplies them as one preformatted string, shown in parentheses after the component name.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentSimulationParametersSkipped : ViolationComponentBase
    {
        /// <summary>
        /// Kept as given; for example, "R, C" yields "... simulation parameters are skipped (R,
        /// C).".
        /// </summary>
        private string parameters;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Info;
        public override ViolationKind Kind => ViolationKind.ComponentSimulationParametersSkipped;
        public override string Description => $"{Component.Name} component simulation parameters are skipped ({parameters}).";
        public override string ShortDescription => "Simulation parameters are skipped.";

        public ViolationComponentSimulationParametersSkipped(string parameters, ServerComponent component, ViolationLevel? level) : base(component, level)
        {
            this.parameters = parameters;
        }
    }
}
