/*
 * Describes a numeric range for one search parameter, with separate inclusivity for each bound.
 * The setters are internal.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Models
{
    public struct SearchParameterRangeInfo
    {
        public string Name { get; internal set; }
        public string Type { get; internal set; }
        public double MinValue { get; internal set; }
        public double MaxValue { get; internal set; }
        public bool MinInclusive { get; internal set; }
        public bool MaxInclusive { get; internal set; }

        public override string ToString()
        {
            // For example, Name "Width", Type "double", range 1 to 5 and bounds true and false
            // give "SearchParameterRangeInfo(Name:Width, Type:double, Value:[1..5],
            // Inclusive:[True..False])".
            return $"SearchParameterRangeInfo(" +
                   $"Name:{Name}, " +
                   $"Type:{Type}," +
                   $" Value:[{MinValue}..{MaxValue}]," +
                   $" Inclusive:[{MinInclusive}..{MaxInclusive}])";
        }
    }
}
