/*
 * Pairs a GUID string with a path string as a plain value type.
 */
namespace Plugins.AdvancedSearch.Wpf
{
    public struct SearchFolder
    {
        public string GUID { get; set; }
        public string Path { get; set; }
    }
}
