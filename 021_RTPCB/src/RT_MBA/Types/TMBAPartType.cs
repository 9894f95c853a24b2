namespace RT_MBA.Types;

/// <summary>
/// Byte-sized, with values fixed by declaration order.
/// </summary>
public enum TMBAPartType : byte
{
    ptPCB,
    ptMBA,
    ptSTEP,
}
