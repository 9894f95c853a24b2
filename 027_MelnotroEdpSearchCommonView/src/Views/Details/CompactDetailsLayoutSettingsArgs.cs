/*
 * Carries the view and module names that pick a settings manager, plus an element name and a
 * default height of 400 that callers may change after construction.
 */
namespace Melnotro.Edp.Search.Common.View.Views.Details
{
    /// <summary> Stores Datasheets Compact Details Layout specific settings. </summary>
    public class CompactDetailsLayoutSettingsArgs
    {
        public double DefaultHeight { get; set; } = 400d;        

        public string ViewName { get; }

        public string ModuleName { get; }

        public string ElementName { get; }

        public CompactDetailsLayoutSettingsArgs(string viewName, string moduleName, string elementName)
        {            
            this.ViewName = viewName;
            this.ModuleName = moduleName;
            this.ElementName = elementName;            
        }        
    }
}
