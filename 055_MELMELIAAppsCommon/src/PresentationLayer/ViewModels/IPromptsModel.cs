/*
 * Supplies prompts grouped into PromptsCategory entries for a view model.
 */
using System.Collections.Generic;

namespace MELMELIA.AppsCommon.PresentationLayer.ViewModels
{
    public interface IPromptsModel
    {
        IEnumerable<PromptsCategory> GetCategories();
    }
}
