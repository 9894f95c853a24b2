/*
 * Byte-sized object kinds, from okUnknown at 0 to okFace at 19 by position.
 */
namespace RT_MBA.Types;

public enum TMBAObjectKind : byte
{
    okUnknown,
    okDocument,
    okSceneObject,
    okMesh,
    okPart,
    okComponent,
    okFootprint,
    okBoard,
    okBoardLayer,
    okBody3D,
    okNet,
    okNetClass,
    okConnection,
    okPhysicalConnection,
    okPin,
    okPad,
    okPinMapping,
    okMate,
    okMatingItem,
    okFace,
    // Names the callers use for these members.
    Group = 20,
    MBAOK_FOOTPRINT = okFootprint,
    Part = okPart,
    _MBA_ObjectKind_Undefined_ = 21,
    ePart = okPart,
    kObject2Document = 22,
}
