/*
 * Process-wide static holder of template info. InitTemplates replaces the list, which starts
 * empty, so reads made before initialization find no templates.
 */
using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
using System.Collections.Generic;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentTypesSettings
{
    public class TemplatesProvider
    {
        public static IList<TemplateInfo> AllTemplatesInfo { get; private set; } = new List<TemplateInfo>();

        public static void InitTemplates(IList<TemplateInfo> allTemplates)
        {
            AllTemplatesInfo = allTemplates;
        }
    }
}
