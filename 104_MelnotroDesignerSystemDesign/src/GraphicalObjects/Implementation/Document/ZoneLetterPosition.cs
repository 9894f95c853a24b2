namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document
{
    /// <summary>
    /// Represents the method of determining the position of zone letters.
    /// </summary>
    public enum ZoneLetterPosition
    {
        /// <summary>
        /// Zone letters are defined for columns.
        /// </summary>
        Columns,

        /// <summary>
        /// Zone letters are defined for rows.
        /// </summary>
        Rows
    }
}
