/*
 * Marker attribute for fields that carries no data and may be applied at most once per field.
 */
using System;

namespace MELMELIA.NetClasses {

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class DefaultInstructionAttribute : Attribute {}

}
