/*
 * Maps the live entry type enum to its serializable counterpart and back, member by member. Only
 * Male and Female are handled in either direction.
 */
namespace Melnotro.Designer.SystemDesign.LogicalObjects.Serialization.V1
{
    using Rt_SystemDesign;
    using System;

    /// <summary>
    /// Converts entry types to and from their serialization-friendly form.
    /// </summary>
    internal static class EntryTypeDataConverter
    {
        internal static EntryTypeData FromObject(EntryType obj)
        {
            switch (obj)
            {
                case EntryType.Male:
                    return EntryTypeData.Male;
                case EntryType.Female:
                    return EntryTypeData.Female;
                // Any other value, such as an integer cast to the enum, throws
                // NotImplementedException with the method name as its message.
                default:
                    throw new NotImplementedException("FromObject");
            }
        }

        internal static EntryType ToObject(EntryTypeData data)
        {
            switch (data)
            {
                case EntryTypeData.Male:
                    return EntryType.Male;
                case EntryTypeData.Female:
                    return EntryType.Female;
                // The same rule holds on load: a stored value other than Male or Female throws.
                default:
                    throw new NotImplementedException("ToObject");
            }
        }
    }
}
