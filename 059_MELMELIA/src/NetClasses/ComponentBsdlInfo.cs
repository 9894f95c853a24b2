/*
 * An immutable snapshot of a component's BSDL data (ports, instruction register, boundary cells,
 * extest timing limits), serialized with protobuf-net. Instances are made through the nested
 * Builder, which holds mutable copies, can be seeded from an existing component, and passes
 * everything to the internal constructor in Build. The constructor wraps the collections
 * read-only. Setting BoundaryLength on the builder replaces the cells and the safe chain, so it
 * must come before any cells are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ProtoBuf;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.NetClasses
{
    /// <summary>
    /// SkipConstructor means deserialization fills fields directly without running the constructor,
    /// so the constructor never fills the fields marked ProtoIgnore on that path.
    /// </summary>
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllFields)]
    public class ComponentBsdlInfo
    {
        /// <summary>
        /// Only the instruction length and the IR capture are set; everything else takes the
        /// builder defaults (no instructions, zero boundary length, -1 for the extest values).
        /// </summary>
        public static ComponentBsdlInfo CreateBypass(uint instructionLen)
        {
            var lowMiddle = new IntValue(1, instructionLen);
            var highMiddle = new IntValue(3, instructionLen);

            Builder builder = new Builder
            {
                InstructionLen = instructionLen,
                IrCapture = new NCMaskedValue(lowMiddle, highMiddle)
            };
            return builder.Build();
        }

        /// <summary>
        /// One shared instance from a default Builder; its Filename is null, so ToString gives
        /// "[Null]".
        /// </summary>
        public static ComponentBsdlInfo Null { get; } = new Builder().Build();
        public readonly string Filename;
        public readonly string Type;
        public readonly bool HasSegmentedBoundaryRegister;
        public readonly uint InstructionLen;
        public readonly NCRegisterMask IdCode;
        public readonly NCMaskedValue IrCapture;
        public readonly bool HasInternalPulls;
        public readonly bool IsACComponent;
        public readonly int ExtestPulseMinPulses;
        public readonly double ExtestPulseMinTime;
        public readonly int ExtestTrainNumPulses;
        public readonly double ExtestTrainMaxTime;
        public readonly string PortTdi;
        public readonly string PortTdo;
        public readonly string PortTck;
        public readonly string PortTms;
        public readonly string PortTrst;
        public readonly Frequency MaxFrequency;
        public readonly InstructionCollection Instructions;
        public readonly uint BoundaryLength;
        [ProtoIgnore] public readonly ReadOnlyStringKeyCollection<NCCellType> CellTypes;
        [ProtoIgnore] public readonly ReadOnlyStringKeyCollection<NCCellType> UserCellTypes;
        [ProtoIgnore] public readonly IList<NCCell> Cells;
        /// <summary>
        /// Holds one byte per boundary cell; the builder fills it with 1s whenever BoundaryLength
        /// is set.
        /// </summary>
        public readonly IList<byte> SafeChain;

        internal ComponentBsdlInfo(
            [NotNull] InstructionCollection instructions,
            uint boundaryLength,
            [NotNull] StringKeyCollection<NCCellType> cellTypes,
            [NotNull] StringKeyCollection<NCCellType> userCellTypes,
            [NotNull] CellList cells,
            byte[] safeChain,
            [NotNull] string filename,
            [NotNull] string type,
            bool hasSegmentedBoundaryRegister,
            uint instructionLen,
            NCRegisterMask idCode,
            NCMaskedValue irCapture,
            bool hasInternalPulls,
            bool isACComponent,
            int extestPulseMinPulses,
            double extestPulseMinTime,
            int extestTrainNumPulses,
            double extestTrainMaxTime,
            string tdi,
            string tdo,
            string tck,
            string tms,
            string trst,
            Frequency maxFrequency)
        {
            Instructions = instructions;
            BoundaryLength = boundaryLength;
            CellTypes = cellTypes.AsReadOnly();
            UserCellTypes = userCellTypes.AsReadOnly();
            // Copying into a new List means later changes to the builder's CellList do not show
            // through; a null list, as a default builder gives, becomes empty.
            Cells = new List<NCCell>(cells ?? Enumerable.Empty<NCCell>()).AsReadOnly();
            // The same applies to the safe chain: the array is copied, and null becomes an empty
            // list.
            SafeChain = new List<byte>(safeChain ?? Enumerable.Empty<byte>()).AsReadOnly();
            Filename = filename;
            Type = type;
            HasSegmentedBoundaryRegister = hasSegmentedBoundaryRegister;
            InstructionLen = instructionLen;
            IdCode = idCode;
            IrCapture = irCapture;
            HasInternalPulls = hasInternalPulls;
            IsACComponent = isACComponent;
            ExtestPulseMinPulses = extestPulseMinPulses;
            ExtestPulseMinTime = extestPulseMinTime;
            ExtestTrainNumPulses = extestTrainNumPulses;
            ExtestTrainMaxTime = extestTrainMaxTime;
            PortTdi = tdi;
            PortTdo = tdo;
            PortTck = tck;
            PortTms = tms;
            PortTrst = trst;
            MaxFrequency = maxFrequency;
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Filename)) return "[Null]";

            return Filename;
        }

        public class Builder
        {
            private uint m_boundaryLength;

            public string Filename;
            public string Type;
            public bool HasSegmentedBoundaryRegister;
            public uint InstructionLen;
            public NCRegisterMask IdCode;
            public NCMaskedValue IrCapture;
            public bool HasInternalPulls;
            public bool IsACComponent;
            public int ExtestPulseMinPulses;
            public double ExtestPulseMinTime;
            public int ExtestTrainNumPulses;
            public double ExtestTrainMaxTime;
            public string PortTdi;
            public string PortTdo;
            public string PortTck;
            public string PortTms;
            public string PortTrst;
            public Frequency MaxFrequency;

            /// <summary>
            /// Cells and SafeChain stay null here because the BoundaryLength setter is not run;
            /// Build still works because the constructor turns null into empty lists. The four
            /// extest values start at -1 and keep it unless set.
            /// </summary>
            public Builder()
            {
                CellTypes = new CaselessStringKeyCollection<NCCellType>();
                UserCellTypes = new CaselessStringKeyCollection<NCCellType>();
                Instructions = new InstructionCollection.Builder();
                IdCode = new NCRegisterMask();
                IrCapture = new NCMaskedValue();

                ExtestPulseMinPulses = -1;
                ExtestPulseMinTime = -1;
                ExtestTrainNumPulses = -1;
                ExtestTrainMaxTime = -1;
            }

            /// <summary>
            /// Order matters: assigning BoundaryLength allocates a fresh cell list and safe chain,
            /// and the next two lines overwrite those with copies of the component's own.
            /// </summary>
            public Builder(NCComponent cpt)
                : this()
            {
                var b = cpt.Bsdl;
                // The builder copies through Dictionary.Add, so the names must be unique ignoring
                // case; the source collection already enforces this.
                Instructions = new InstructionCollection.Builder(b.Instructions);
                BoundaryLength = b.BoundaryLength;
                CellTypes.AddRange(b.CellTypes);
                UserCellTypes.AddRange(b.UserCellTypes);
                Cells = new CellList(b.Cells);
                SafeChain = b.SafeChain.ToArray();

                Filename = b.Filename;
                Type = b.Type;
                HasSegmentedBoundaryRegister = b.HasSegmentedBoundaryRegister;
                InstructionLen = b.InstructionLen;
                IdCode = b.IdCode;
                IrCapture = b.IrCapture;
                HasInternalPulls = b.HasInternalPulls;
                IsACComponent = b.IsACComponent;
                ExtestPulseMinPulses = b.ExtestPulseMinPulses;
                ExtestPulseMinTime = b.ExtestPulseMinTime;
                ExtestTrainNumPulses = b.ExtestTrainNumPulses;
                ExtestTrainMaxTime = b.ExtestTrainMaxTime;
                PortTdi = b.PortTdi;
                PortTdo = b.PortTdo;
                PortTck = b.PortTck;
                PortTms = b.PortTms;
                PortTrst = b.PortTrst;
                MaxFrequency = b.MaxFrequency;
            }

            public InstructionCollection.Builder Instructions { get; private set; }

            /// <summary>
            /// Setting the length discards any added cells; e.g. setting 4 gives an empty CellList
            /// built with 4 and SafeChain {1,1,1,1}.
            /// </summary>
            public uint BoundaryLength
            {
                get => m_boundaryLength;
                set
                {
                    m_boundaryLength = value;
                    Cells = new CellList(value);
                    SafeChain = new byte[value];
                    for (int i = 0; i < value; i++) SafeChain[i] = 1;
                }
            }

            public StringKeyCollection<NCCellType> CellTypes { get; private set; }
            public StringKeyCollection<NCCellType> UserCellTypes { get; private set; }
            public CellList Cells { get; private set; }
            public byte[] SafeChain { get; private set; }

            /// <summary>
            /// Duplicates are skipped by the collection's Contains check, so adding the same type
            /// twice keeps one entry.
            /// </summary>
            public void AddCellType(NCCellType c)
            {
                if (!CellTypes.Contains(c)) CellTypes.Add(c);
            }

            public void AddCellTypes(IEnumerable<NCCellType> cellTypes)
            {
                foreach (NCCellType t in cellTypes) AddCellType(t);
            }

            /// <summary>
            /// A new user type is also added to CellTypes, so when types go through these methods
            /// every user type is in CellTypes as well; a type already in UserCellTypes is ignored
            /// entirely.
            /// </summary>
            public void AddUserCellType(NCCellType c)
            {
                if (!UserCellTypes.Contains(c))
                {
                    UserCellTypes.Add(c);
                    AddCellType(c);
                }
            }

            /// <summary>
            /// Cells is null until BoundaryLength is set or the builder is seeded from a component,
            /// so one of those must happen before this call.
            /// </summary>
            public void AddCell(NCCell cell)
            {
                Cells.Add(cell);
            }

            public void RemoveAllCells()
            {
                Cells.Clear();
            }

            /// <summary>
            /// Instructions.Build copies the entries into a plain InstructionCollection, so later
            /// changes to the builder's instructions do not reach the built info.
            /// </summary>
            public ComponentBsdlInfo Build()
            {
                return new ComponentBsdlInfo(Instructions.Build(), BoundaryLength, CellTypes, UserCellTypes, Cells,
                    SafeChain, Filename, Type, HasSegmentedBoundaryRegister, InstructionLen, IdCode, IrCapture,
                    HasInternalPulls, IsACComponent, ExtestPulseMinPulses, ExtestPulseMinTime, ExtestTrainNumPulses,
                    ExtestTrainMaxTime, PortTdi, PortTdo, PortTck, PortTms, PortTrst, MaxFrequency);
            }
        }
    }
}
