namespace Melnotro.BOM.Filtering
{
    /// <summary>
    /// Bool operator for criteria item list.
    /// </summary>    
    internal enum DxBoolOperator : byte
    {
        /// <summary>
        /// Stored as a byte, so these values must not change.
        /// </summary>
        And = 0,
        Or = 1
    }
}
