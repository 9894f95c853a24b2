/*
 * Warning-level violation for a component parameter whose value cannot be converted to its unit
 * type. The message reads the parameter's name, value and type GUID on each access. It maps the
 * GUID to a type name through the contracts Utils helper.
 */
using LibraryMigrator.Contracts.Violations;

namespace LibraryMigrator.Engine.Violations
{
    public class ViolationComponentParameterValueIsInvalid : ViolationComponentBase
    {
        /// <summary>
        /// Description reads this on every access, so it must be non-null whenever the text is
        /// requested.
        /// </summary>
        private ServerParameter parameter;

        protected override ViolationLevel DefaultLevel => ViolationLevel.Warning;
        public override ViolationKind Kind => ViolationKind.WrongParameterValue;
        public override string Description => $"{parameter.Name} parameter value {parameter.Value} in component {Component.Name} cannot be converted to unit of type {LibraryMigrator.Contracts.Utils.GetParameterTypeByGuid(parameter.TypeGuid)}.";
        public override string ShortDescription => "Invalid parameter value.";

        public ViolationComponentParameterValueIsInvalid(ServerParameter parameter, ServerComponent component, ViolationLevel? level) : base(component, level)
        {
            this.parameter = parameter;
        }
    }
}
