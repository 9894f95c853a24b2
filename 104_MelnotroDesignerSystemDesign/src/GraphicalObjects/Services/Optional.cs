/*
 * Holds a value of type T together with a flag, so an empty Optional stays distinct from one
 * holding default(T) or null. Reading Value when empty throws InvalidOperationException, and
 * converting from T always gives a filled Optional.
 */
using System;
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Commands.ToolCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Validations;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Properties;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Services
{
    public class Optional<T>
    {
        private readonly T value;

        public Optional()
        {
            HasValue = false;
        }

        public Optional(T value)
        {
            this.value = value;
            HasValue = true;
        }

        public bool HasValue { get; }

        public T Value
        {
            get
            {
                if (!HasValue)
                    throw new InvalidOperationException();

                return value;
            }
        }

        public static explicit operator T(Optional<T> optional)
        {
            return optional.Value;
        }

        public static implicit operator Optional<T>(T value)
        {
            return new Optional<T>(value);
        }

        public override bool Equals(object obj)
        {
            return obj is Optional<T> && Equals((Optional<T>)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // For Optional<int>, the empty one hashes to 0*397 ^ 0 = 0 and one holding 0
                // hashes to 0*397 ^ 1 = 1, since the empty value field stays default(T).
                return EqualityComparer<T>.Default.GetHashCode(value) * 397 ^ HasValue.GetHashCode();
            }
        }

        public bool Equals(Optional<T> other)
        {
            // Two filled instances compare their values with object.Equals; otherwise they are
            // equal only when both are empty.
            return HasValue && other.HasValue ? Equals(value, other.value) : HasValue == other.HasValue;
        }
    }
}
