/*
 * Byte-sized enum with two values: atPrimaryServer is 0 and atSecondaryServer is 1.
 */
using RT_Security;
using Basic;

namespace RT_Security
{
    public enum TActivationType : byte { atPrimaryServer, atSecondaryServer }
}
