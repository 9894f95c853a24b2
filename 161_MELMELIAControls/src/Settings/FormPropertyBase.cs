/*
 * Stores one typed setting for a control property, serialized to XML as a "Val" element and
 * exposed untyped through ObjValue, with value equality over control, property, value and the
 * suppress flag.
 */
using System;
using System.Xml.Serialization;

namespace MELMELIA.Controls.Settings
{
    public abstract class FormPropertyBase<T> : FormProperty, IEquatable<FormPropertyBase<T>>

    {
        [XmlElement("Val")]
        public T Value { get; set; }

        [XmlIgnore]
        protected override object ObjValue => Value;

        protected FormPropertyBase()
        {
        }
        protected FormPropertyBase(string control, string property, T val, bool suppressAfterFirstSet = false)
            : base(control, property, false)
        {
            Value = val;
            SuppressAfterFirstSet = suppressAfterFirstSet;
        }

        public bool Equals(FormPropertyBase<T> other)
        {
            if (other == null)
            {
                return false;
            }

            // The static object.Equals call compares values even when either is null, so two
            // properties holding null values count as equal.
            return ControlId == other.ControlId
                && PropertyName == other.PropertyName
                && Equals(Value, other.Value)
                && SuppressAfterFirstSet == other.SuppressAfterFirstSet;

        }

        public override bool Equals(object obj)
        {
            return Equals(obj as FormPropertyBase<T>);
        }

        public override int GetHashCode()
        {
            // Leaving out SuppressAfterFirstSet is consistent with Equals, because equal instances
            // still produce equal hashes.
            return HashCode.Combine(ControlId, PropertyName, Value);
        }

    }
}
