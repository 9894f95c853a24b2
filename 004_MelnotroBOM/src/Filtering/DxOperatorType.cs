namespace Melnotro.BOM.Filtering
{
    /// <summary>
    /// Available operators for criteria items.
    /// </summary>    
    internal enum DxOperatorType : byte
    {
        /// <summary>
        /// Stored as a byte in serialized filters; renumbering breaks existing filter strings.
        /// </summary>
        IsNull = 0,
        Equal = 1,
        Contains = 2,
        Greater = 3,
        Less = 4,
        GreaterEqual = 5,
        LessEqual = 6,
        Like = 7
    }
}
