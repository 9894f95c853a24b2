/*
 * Marker for fields usable with XJ-Link 2; it carries no data, and at most one is allowed per
 * field.
 */
using System;
using ProtoBuf;

namespace MELMELIA.PinMap
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true, ImplicitFields = ImplicitFields.AllFields)]
    public sealed class SupportsXJLink2Attribute : Attribute
    {
        public SupportsXJLink2Attribute()
        {
        }
    }
}
