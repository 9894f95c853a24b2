/*
 * Single-member byte enum. MSDS_Compare is 0, which is also the default value of the type.
 */
namespace RT_MBA.Types;

public enum TMBA_ServerDocumentStates : byte
{
    MSDS_Compare,
}
