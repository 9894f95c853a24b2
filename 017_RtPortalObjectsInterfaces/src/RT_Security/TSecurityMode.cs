/*
 * Byte-sized enum of three values: smTrial is 0, smNormal is 1 and smCorporate is 2.
 */
using RT_Security;
using Basic;

namespace RT_Security
{
    public enum TSecurityMode : byte { smTrial, smNormal, smCorporate }
}
