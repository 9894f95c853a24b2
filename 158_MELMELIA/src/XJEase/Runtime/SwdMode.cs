/*
 * Whether SWD is off, driven through a pinmap, or in a block.
 */
namespace MELMELIA.XJEase.Runtime
{
    public enum SwdMode
    {
        None = 0,
        Pinmap = 1,
        Block = 2,
    }
}
