/*
 * Defines the line-style and attribute-visibility enums that are sent over COM as their integer
 * values.
 */
using System.Runtime.InteropServices;

namespace ViewDraw
{
    [TypeIdentifier("4adef4e1-690a-11ce-9261-0020c5e26659", "ViewDraw.VdLineStyle")]
    public enum VdLineStyle
    {
        /// <summary>
        /// The members have no explicit values, so VDLINE_SOLID is 0 and VDLINE_MEDDASH is 7.
        /// Reordering them would change the number COM receives.
        /// </summary>
        VDLINE_SOLID,
        VDLINE_DASH,
        VDLINE_CENTER,
        VDLINE_PHANTOM,
        VDLINE_BIGDASH,
        VDLINE_DOT,
        VDLINE_DASHDOT,
        VDLINE_MEDDASH
    }

    [TypeIdentifier("4adef4e1-690a-11ce-9261-0020c5e26659", "ViewDraw.VdVisibilityFlag")]
    public enum VdVisibilityFlag
    {
        VDINVISIBLE,
        VDVISIBLE,
        VDNAMEVISIBLE,
        VDVALUEVISIBLE,
        VDSAMEVISIBLE
    }
}
