namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// The CSS class that styles a status value in HTML output (e.g. "passed"). Written from its
    /// uses on CompletedItemStatus and TestStatus; the original was not in the source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CssClassAttribute : Attribute
    {
        public CssClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
