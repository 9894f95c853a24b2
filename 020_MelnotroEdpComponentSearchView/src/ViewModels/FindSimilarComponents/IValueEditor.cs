/*
 * Tags an editor with how its value is edited: text, combobox or custom.
 */
namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    public enum ValueEditType
    {
        Text,
        Combobox,
        Custom
    }

    public interface IValueEditor
    {
        ValueEditType ValueEditType { get; }
    }
}
