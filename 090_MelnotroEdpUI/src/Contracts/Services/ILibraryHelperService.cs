using System.Threading.Tasks;
using Melnotro.Edp.UI.Wrappers.SCH;

namespace Melnotro.Edp.UI.Contracts.Services
{
    public interface ILibraryHelperService
    {
        /// <summary>
        /// Function which returns preview model by Library component data
        /// </summary>
        /// <param name="componentData">Library component</param>
        /// <param name="forceLoad">If <see langword="false"/> cached result may be used</param>
        /// <returns>Preview model</returns>
        Task<ComponentPreviewModel> GetPreviewModelForComponent(ISchComponentData componentData, bool forceLoad);
    }
}
