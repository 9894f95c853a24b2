using System.Reflection;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Runtime.Isolation
{
    /// <summary>
    /// Names a global variable of the compiled code by its generated name: on the circuit, or on
    /// the test device of a board when Board and Device are given.
    /// </summary>
    [Serializable]
    internal readonly struct GlobalFieldKey
    {
        public GlobalFieldKey(string name) : this(name, null, null)
        {
        }

        public GlobalFieldKey(string name, string board, string device)
        {
            Name = name;
            Board = board;
            Device = device;
        }

        public string Name { get; }
        public string Board { get; }
        public string Device { get; }

        public override string ToString() => Device == null ? Name : $"{Board}.{Device}.{Name}";
    }

    /// <summary>
    /// Reads and writes the global variables of the running compiled code. A mutable global is a
    /// builder field, a read-only one a value field; builtin globals are members of the circuit.
    /// </summary>
    internal class Globals
    {
        private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

        /// <summary>The circuit of the running code, or null when none is loaded.</summary>
        public CircuitBase Target { get; set; }

        public IntValue ReadInt(GlobalFieldKey key)
        {
            object value = GetValue(key, false);
            switch (value)
            {
                case IntValue i:
                    return i;
                case IntValueBuilder b:
                    return b;
                default:
                    throw new XJEaseException($"Global variable {key} is not an integer");
            }
        }

        public StringValue ReadString(GlobalFieldKey key)
        {
            object value = GetValue(key, false);
            switch (value)
            {
                case StringValue s:
                    return s;
                case StringValueBuilder b:
                    return b;
                default:
                    throw new XJEaseException($"Global variable {key} is not a string");
            }
        }

        /// <summary>Writes the value at the given width (0 keeps the value's own width).</summary>
        public void WriteInt(GlobalFieldKey key, IntValue value, uint width, bool isBuiltin)
        {
            if (width != 0)
                value = value.OfWidth(width);

            SetValue(key, isBuiltin, type =>
                type == typeof(IntValueBuilder) ? new IntValueBuilder(value) :
                type == typeof(IntValue) ? (object)value :
                throw new XJEaseException($"Global variable {key} is not an integer"));
        }

        public void WriteString(GlobalFieldKey key, StringValue value, bool isBuiltin)
        {
            SetValue(key, isBuiltin, type =>
                type == typeof(StringValueBuilder) ? new StringValueBuilder(value) :
                type == typeof(StringValue) ? (object)value :
                throw new XJEaseException($"Global variable {key} is not a string"));
        }

        private object GetOwner(GlobalFieldKey key, bool isBuiltin)
        {
            CircuitBase target = Target ?? throw new XJEaseException("No XJEase code is loaded");
            if (isBuiltin || key.Device == null)
                return target;
            return target.GetTestDevice(key.Board, key.Device);
        }

        private object GetValue(GlobalFieldKey key, bool isBuiltin)
        {
            object owner = GetOwner(key, isBuiltin);
            Type type = owner.GetType();
            FieldInfo field = type.GetField(key.Name, MemberFlags);
            if (field != null)
                return field.GetValue(owner);
            PropertyInfo property = type.GetProperty(key.Name, MemberFlags);
            if (property != null)
                return property.GetValue(owner);
            throw new XJEaseException($"Could not find global variable {key}");
        }

        private void SetValue(GlobalFieldKey key, bool isBuiltin, Func<Type, object> convert)
        {
            object owner = GetOwner(key, isBuiltin);
            Type type = owner.GetType();
            FieldInfo field = type.GetField(key.Name, MemberFlags);
            if (field != null)
            {
                field.SetValue(owner, convert(field.FieldType));
                return;
            }
            PropertyInfo property = type.GetProperty(key.Name, MemberFlags);
            if (property != null && property.CanWrite)
            {
                property.SetValue(owner, convert(property.PropertyType));
                return;
            }
            throw new XJEaseException($"Could not find global variable {key}");
        }
    }
}
