/*
 * Holds the parameter name that ParametersBuilder leaves out of comment values.
 */
namespace Melnotro.GenericComponents.Contracts
{
    public class Constants
    {
        public const string ComponentTypeParameterName = "Component Type";
    }
}
