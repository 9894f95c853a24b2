/*
 * Byte-sized part types: ptPCB is 0, ptMBA is 1 and ptSTEP is 2, followed by caller names.
 */
namespace RT_MBA.Types;

public enum TMBAPartType : byte
{
    ptPCB,
    ptMBA,
    ptSTEP,
    // Names the callers use for these members.
    Board = ptPCB,
    MBA = ptMBA,
    /// <summary>
    /// MBA_BOARD (4), MBA_PART_MBA (5), MBA_PT_MODULE (6), TMBAPT_PcbBoard (7) and the later
    /// explicit numbers are separate values. They never compare equal to ptPCB, ptMBA or ptSTEP.
    /// </summary>
    MBA_BOARD = 4,
    MBA_PART_MBA = 5,
    MBA_PART_PCB = ptPCB,
    MBA_PART_STEP = ptSTEP,
    MBA_PT_MODULE = 6,
    MBA_STEP = ptSTEP,
    STEP = ptSTEP,
    TMBAPT_PcbBoard = 7,
    TMBAPT_Stepfile = ptSTEP,
    TMBAPartTypeMBA = ptMBA,
    TMBAPartTypePCB = ptPCB,
    TMBAPartTypeSTEPModel = ptSTEP,
    Type_DocRefPart = 11,
    Type_STEPPart = ptSTEP,
    e3DPart = 12,
    ePT_Free3DSolidModel = 13,
    ePT_Panel = 14,
    mpPCBBoard = 15,
    mpstepModel = 16,
    mpt_Part = 17,
}
