/*
 * COM-visible enums with implicit values from zero: ZDG_ARC_CCW is 0, ZDG_ARC_CW 1, ZDG_BLOCK_NOT
 * 0.
 */
using System.Runtime.InteropServices;

namespace Lordalia.DE;

[Guid("A1A2130F-85F9-421C-BF9C-3AC5D04594BD")]
public enum ZDG_ARC_DIRECTION
{
    ZDG_ARC_CCW,
    ZDG_ARC_CW,
}

[Guid("B9EF1106-4497-4854-91D3-5DBF4AC5F86F")]
public enum ZDG_BLOCK_TYPE
{
    ZDG_BLOCK_NOT,
    ZDG_BLOCK_LINK,
    ZDG_BLOCK_SHARE,
    ZDG_BLOCK_COPY,
    ZDG_BLOCK_EMBED,
}
