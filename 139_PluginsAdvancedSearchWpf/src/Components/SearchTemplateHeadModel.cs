namespace Plugins.AdvancedSearch.Wpf.Components
{
    /// <summary>
    /// The head (format settings) of a saved search template.
    /// </summary>
    public class SearchTemplateHeadModel
    {
        private readonly bool isDynamicParametersSupported;

        public SearchTemplateHeadModel()
        {
        }

        public SearchTemplateHeadModel(IEDMS_SearchTemplateHead head)
        {
            isDynamicParametersSupported = head != null && head.GetIsDynamicParametersSupported();
        }

        private SearchTemplateHeadModel(bool isDynamicParametersSupported)
        {
            this.isDynamicParametersSupported = isDynamicParametersSupported;
        }

        public bool GetIsDynamicParametersSupported() => isDynamicParametersSupported;

        public SearchTemplateHeadModel Clone() => new SearchTemplateHeadModel(isDynamicParametersSupported);
    }
}
