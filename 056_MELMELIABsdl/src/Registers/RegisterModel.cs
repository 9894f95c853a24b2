using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl.Parser;

// Imported by AssembledRegisterBuilder; none of its types are used.
namespace CommonCS { }

namespace MELMELIA.Bsdl.Registers
{
    /// <summary>A member of an assembled register: an instance, an inline field or an excludable segment.</summary>
    internal interface IAssemblyMember
    {
        /// <summary>The length with every excludable segment left out.</summary>
        uint MinLength { get; }

        /// <summary>The length with every excludable segment included.</summary>
        uint MaxLength { get; }
    }

    /// <summary>
    /// A named instance in a register assembly (a nested register, a field set or a boundary
    /// segment). The options given with the instance statement are kept for the fields below it.
    /// </summary>
    internal abstract class InstanceBase : IAssemblyMember
    {
        protected InstanceBase(RegisterElement.Instance instance, string instanceName)
        {
            Instance = instance;
            InstanceName = instanceName ?? instance?.Name;
            LineNo = instance?.LineNo ?? 0;
        }

        /// <summary>The instance statement this was made from; null for a top-level register.</summary>
        public RegisterElement.Instance Instance { get; }

        public string InstanceName { get; }

        public int LineNo { get; protected set; }

        /// <summary>True for one element of an instance array, whose name carries its index.</summary>
        public bool IsArrayMember { get; init; }

        /// <summary>The options of the instance statement, by the field they name.</summary>
        public OptionsCollection FieldOptions => Instance?.AllOptions ?? OptionsCollection.Empty;

        public abstract uint MinLength { get; }

        public abstract uint MaxLength { get; }
    }

    /// <summary>An instance statement with a range: one element for each index.</summary>
    internal class InstanceArray : InstanceBase, IEnumerable<InstanceBase>
    {
        /// <summary>Makes the instance for one name; <paramref name="isArrayMember"/> is true for an array element.</summary>
        public delegate InstanceBase InstanceFactory(string name, bool isArrayMember);

        private readonly SortedDictionary<int, InstanceBase> m_elements = new SortedDictionary<int, InstanceBase>();

        public InstanceArray(RegisterElement.Instance instance, InstanceFactory factory)
            : base(instance, instance.Name)
        {
            Range = instance.Range ?? throw new ArgumentException("An instance array needs a range.", nameof(instance));
            foreach (int index in Range)
            {
                m_elements[index] = factory(ElementName(instance.Name, index), true);
            }
        }

        public IntegerRange Range { get; }

        public static string ElementName(string name, int index) => $"{name}({index})";

        public bool IsValidIndex(int index) => m_elements.ContainsKey(index);

        public InstanceBase this[int index] => m_elements[index];

        public override uint MinLength => (uint)m_elements.Values.Sum(e => e.MinLength);

        public override uint MaxLength => (uint)m_elements.Values.Sum(e => e.MaxLength);

        /// <summary>Elements in the order of the range (downto ranges enumerate high to low).</summary>
        public IEnumerator<InstanceBase> GetEnumerator() => Range.Select(i => m_elements[i]).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public override string ToString() => $"{InstanceName}({Range}) [{m_elements.Count}]";
    }

    /// <summary>
    /// The options that follow an instance statement. Options naming a field (FieldOptions.Field
    /// set) apply to that field below the instance; the others apply to the instance itself.
    /// Immutable: Append returns a new collection.
    /// </summary>
    internal sealed class OptionsCollection
    {
        public static OptionsCollection Empty { get; } = new OptionsCollection(Array.Empty<FieldOptions>());

        private readonly IReadOnlyList<FieldOptions> m_options;

        private OptionsCollection(IReadOnlyList<FieldOptions> options) => m_options = options;

        public OptionsCollection Append(IEnumerable<FieldOptions> options) =>
            new OptionsCollection(m_options.Concat(options ?? Enumerable.Empty<FieldOptions>()).ToList());

        /// <summary>The distinct fields named by the options, in order of first appearance.</summary>
        public IEnumerable<FieldIdent> NamedFields =>
            m_options.Where(o => o.Field != null).Select(o => o.Field).Distinct();

        /// <summary>All options naming <paramref name="field"/>, combined in order.</summary>
        public FieldOptions Get(FieldIdent field) => Combine(m_options.Where(o => o.Field != null && o.Field.Equals(field)));

        /// <summary>All options naming no field (given for the instance itself), combined in order.</summary>
        public FieldOptions Default => Combine(m_options.Where(o => o.Field == null));

        private static FieldOptions Combine(IEnumerable<FieldOptions> options) =>
            options.Aggregate(FieldOptions.Null, (total, next) => total + next);

        public int Count => m_options.Count;
    }

    /// <summary>A field instance together with the assembled register it was found in (default: none found).</summary>
    internal readonly struct FieldsInstanceRef : IEquatable<FieldsInstanceRef>
    {
        public FieldsInstanceRef(AssembledRegister register, FieldsInstance field)
        {
            Register = register;
            Field = field;
        }

        public AssembledRegister Register { get; }

        public FieldsInstance Field { get; }

        public bool Equals(FieldsInstanceRef other) => ReferenceEquals(Register, other.Register) && ReferenceEquals(Field, other.Field);

        public override bool Equals(object obj) => obj is FieldsInstanceRef other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Register, Field);

        public override string ToString() => Field == null ? "(none)" : $"{Register?.Name}.{Field}";
    }

    /// <summary>A field declared directly in a register assembly statement.</summary>
    internal class InlineField : FieldBase
    {
        public InlineField(RegisterElement.Field field, FieldOptions options)
            : base(field.Name)
        {
            Length = field.DefinedLength;
            Options = options;
            LineNo = field.LineNo;
        }

        protected override uint Length { get; }

        public override string ToString() => $"{Name} [{Length}]";
    }

    internal static class AssemblyMemberExtensions
    {
        /// <summary>Every member at any depth below the register, parents before children.</summary>
        public static IEnumerable<IAssemblyMember> EnumerateAllMembers(this AssembledRegister register) =>
            EnumerateAll(register.Members);

        /// <summary>Every member at any depth below the segment, parents before children.</summary>
        public static IEnumerable<IAssemblyMember> EnumerateAllMembers(this ExcludableSegment segment) =>
            EnumerateAll(segment.Members);

        private static IEnumerable<IAssemblyMember> EnumerateAll(IEnumerable<IAssemblyMember> members)
        {
            foreach (IAssemblyMember member in members)
            {
                yield return member;
                IEnumerable<IAssemblyMember> children = member switch
                {
                    AssembledRegister reg => reg.Members,
                    ExcludableSegment seg => seg.Members,
                    InstanceArray array => array,
                    FieldsInstance fields => fields.Fields,
                    _ => null
                };
                if (children != null)
                {
                    foreach (IAssemblyMember child in EnumerateAll(children))
                    {
                        yield return child;
                    }
                }
            }
        }
    }
}
