/*
 * Symbol visibility kinds, stored as a byte from None (0) to Undefined (6).
 */
namespace MELMELIA.XJEase.Symbols
{
    public enum Visibility : byte
    {
        None,
        Global,
        Internal,
        Local,
        Function,
        External,
        Undefined
    }
}
