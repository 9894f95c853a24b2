/*
 * One component parameter as read from the repository: its name, value, type and source.
 */
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Repository
{
    public interface IBomRepositoryParameter
    {
        string Name { get; }
        string Value { get; }
        BomParameterType Type { get; }
        BomParameterSource Source { get; }
    }
}
