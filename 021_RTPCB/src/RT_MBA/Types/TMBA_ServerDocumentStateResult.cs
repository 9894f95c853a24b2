/*
 * Byte-sized results in declaration order, from MSDR_None at 0 to MSDR_Denied at 4.
 */
namespace RT_MBA.Types;

public enum TMBA_ServerDocumentStateResult : byte
{
    MSDR_None,
    MSDR_Yes,
    MSDR_No,
    MSDR_Allowed,
    MSDR_Denied,
}
