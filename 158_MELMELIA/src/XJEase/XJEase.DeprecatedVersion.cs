/*
 * Three named versions that this enum marks as deprecated.
 */
namespace MELMELIA.XJEase
{
    internal enum DeprecatedVersion
    {
        v1_2,
        v3_9,
        v3_13
    }
}
