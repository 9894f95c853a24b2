/*
 * Declares an internal result shape holding Count and TotalCount integers.
 */
namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    internal interface IRequestResult
    {
        int Count { get; }
        int TotalCount { get; }
    }
}
