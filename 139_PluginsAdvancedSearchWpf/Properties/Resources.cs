// The plug-in's user-interface texts (its resource table is not in the first commit).
namespace Plugins.AdvancedSearch.Wpf.Properties
{
    internal static class Resources
    {
        internal static string ParameterViewModelBase_ValidateValue_UndefinedType => "Undefined parameter type.";
        internal static string ParameterViewModelBase_ValidateValue_IncorrectValue => "Incorrect value.";
    }
}
