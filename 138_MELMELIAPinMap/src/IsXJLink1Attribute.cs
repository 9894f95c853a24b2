/*
 * Declares an empty marker attribute, allowed at most once per field, that protobuf-net can
 * serialize.
 */
using System;
using ProtoBuf;

#nullable enable

namespace MELMELIA.PinMap;

/// <summary>
/// SkipConstructor lets protobuf-net deserialize instances without running a constructor.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true, AsReferenceDefault = true)]
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class IsXJLink1Attribute : Attribute {

}
