namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page
{
    /// <summary>
    /// Represents page sizing mode.
    /// </summary>
    public enum PageSizingMode
    {
        /// <summary>
        /// Fixed size of the page in millimeters.
        /// </summary>
        CustomSize, 

        /// <summary>
        /// Predefined standard size of the page.
        /// </summary>
        StandardSize,

        /// <summary>
        /// Equal to the size of the sheet template.
        /// </summary>
        FromTemplate
    }
}
