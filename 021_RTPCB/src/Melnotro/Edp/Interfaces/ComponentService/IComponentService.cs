/*
 * Looks up ComponentDetails for a SpecificationComponent, with a blocking call and a
 * Task-returning one.
 */
using System.Threading.Tasks;
using Melnotro.Edp.Interfaces.ComponentService.Data;

namespace Melnotro.Edp.Interfaces.ComponentService
{
    public interface IComponentService
    {
        ComponentDetails GetComponentDetail(SpecificationComponent specification);
        Task<ComponentDetails> GetComponentDetailAsync(SpecificationComponent specification);
    }
}
