/*
 * Declares a contract that looks up component details for a specification component, in blocking
 * and task-based forms.
 */
using System.Threading.Tasks;

using Melnotro.Edp.Interfaces.ComponentService.Data;

namespace Melnotro.Edp.Classes.ComponentService
{
    internal interface ISpecification
    {
        ComponentDetails GetComponentDetail(SpecificationComponent specification);

        Task<ComponentDetails> GetComponentDetailAsync(SpecificationComponent specification);
    }
}
