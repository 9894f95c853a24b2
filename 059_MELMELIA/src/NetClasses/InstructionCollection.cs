/*
 * A set of JTAG instructions keyed by name, ignoring case, with a nested Builder subclass that
 * adds instructions and copies them into a new plain collection on Build. Lookup by string falls
 * back to the names of NCInstruction enum values, and lookup by enum goes through the string name.
 * This way an enum value whose ToString gives an alias still finds the stored instruction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// IgnoreListHandling stops protobuf-net from treating the class as a list because of
    /// IEnumerable, so its fields are serialized instead.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields,IgnoreListHandling = true)]
    public class InstructionCollection : IEnumerable<NCJtagInstruction>
    {
        public class Builder : InstructionCollection
        {
            public Builder() { }

            public Builder(IEnumerable<NCJtagInstruction> instructions)
                : this()
            {
                AddRange(instructions);
            }

            /// <summary>
            /// Dictionary.Add throws on a name that is already present, compared ignoring case.
            /// </summary>
            public void Add(NCJtagInstruction instruction) => m_instructions.Add(instruction.Name, instruction);

            public void AddRange(IEnumerable<NCJtagInstruction> instructions)
            {
                foreach(var i in instructions)
                    m_instructions.Add(i.Name, i);
            }

            public InstructionCollection Build() => new InstructionCollection(this);
        }

        private readonly Dictionary<string, NCJtagInstruction> m_instructions;


        public InstructionCollection() : this(Enumerable.Empty<NCJtagInstruction>()) { }

        public InstructionCollection(IEnumerable<NCJtagInstruction> instructions)
        {
            // Count() enumerates the input once more just to size the dictionary; duplicate names,
            // ignoring case, throw.
            m_instructions = new Dictionary<string, NCJtagInstruction>(instructions.Count(), StringComparer.InvariantCultureIgnoreCase);
            foreach(var i in instructions)
                m_instructions.Add(i.Name, i);

        }

        /// <summary>
        /// Returns null when neither the exact name nor any enum alias is stored.
        /// </summary>
        public NCJtagInstruction this[string name] => m_instructions.TryGetValue(name, out var ins) ? ins : FindByAliasName(name);

        /// <summary>
        /// NCInstruction has alias members (e.g. SAMPLE/PRELOAD), so NCInstruction.ToString() may give
        /// an alias name; try the other names of the same enum value.
        /// </summary>
        private NCJtagInstruction FindByAliasName(string name)
        {
            // Enum.TryParse ignores case here and also accepts numeric strings.
            if (name == null || !Enum.TryParse<NCInstruction>(name, true, out var value))
                return null;
            // HOLD is resolved by recursive lookups of PRELOAD first and then SAMPLE.
            if (value == NCInstruction.HOLD)
                return this["PRELOAD"] ?? this["SAMPLE"];
            foreach (var other in Enum.GetNames(typeof(NCInstruction)))
            {
                // Each enum name with the same underlying value is tried, and the first one stored
                // is returned.
                if ((NCInstruction)Enum.Parse(typeof(NCInstruction), other) == value && m_instructions.TryGetValue(other, out var ins))
                    return ins;
            }
            return null;
        }

        public NCJtagInstruction this [NCInstruction instr] => this[instr.ToString()];

        public int Count => m_instructions.Count;

        /// <summary>
        /// Goes through alias lookup, unlike the overload below, which checks only the exact stored
        /// name.
        /// </summary>
        public bool Contains(string insName) => this[insName] != null;

        public bool Contains(NCJtagInstruction ins) => m_instructions.ContainsKey(ins.Name);

        public IEnumerator<NCJtagInstruction> GetEnumerator()
        {
            return m_instructions.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
