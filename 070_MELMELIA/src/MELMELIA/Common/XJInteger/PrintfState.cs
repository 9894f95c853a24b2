namespace MELMELIA.Common.XJInteger
{
    /// <summary>States of the FORMAT directive parser in <see cref="IntValue.Format(string)"/>.</summary>
    internal enum PrintfState
    {
        Norm,
        Flags,
        Width,
        Base,
        Special
    }
}
