/*
 * Byte-sized component kinds, valued 0 to 3 in declaration order.
 */
namespace RT_MBA.Types;

public enum TMBAComponentPCBKind : byte
{
    ckNormal,
    ckSystemConnector,
    ckFreeBody,
    ckPadHole,
}
