/*
 * Warning-level violation for a required parameter left empty on a component. It stores the
 * parameter so that the message can name both the parameter and the component.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentRequiredParameterValueIsEmpty : ViolationComponentBase
    {
        /// <summary>
        /// Read on every Description access, so a null parameter would make building that text
        /// throw.
        /// </summary>
        private ServerParameter parameter;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.ComponentRequiredParameterValueIsEmpty;
        public override string Description => $"{parameter.Name} required parameter value in component {Component.Name} is empty.";
        public override string ShortDescription => "Required parameter value is empty.";

        public ViolationComponentRequiredParameterValueIsEmpty(ServerParameter parameter, ServerComponent component, ViolationLevel? level = null) : base(component, level)
        {
            this.parameter = parameter;
        }
    }
}
