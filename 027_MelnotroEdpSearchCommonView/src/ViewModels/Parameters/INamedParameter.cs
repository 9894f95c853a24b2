/*
 * Gives a parameter a read-only name.
 */
namespace Melnotro.Edp.Search.Common.View.ViewModels.Parameters
{
    public interface INamedParameter
    {
        string Name { get; }
    }
}
