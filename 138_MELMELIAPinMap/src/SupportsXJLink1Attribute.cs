/*
 * Marker for enum fields usable with XJ-Link 1, read by PinUsage's SupportsXJLink1 extension; it
 * carries no data.
 */
using System;
using ProtoBuf;

namespace MELMELIA.PinMap
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true, ImplicitFields = ImplicitFields.AllFields)]
    public sealed class SupportsXJLink1Attribute : Attribute
    {
        public SupportsXJLink1Attribute()
        {
        }
    }
}
