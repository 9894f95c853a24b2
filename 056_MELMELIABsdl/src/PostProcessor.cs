/*
 * Validates a parsed BSDL description against rules of the 1149.1, 1149.6 and 1149.7 standards,
 * and fills in derived data on the same ParsedData object: instruction entries, their data
 * register lengths, port usage flags, grouped-port links and AC pin properties. Process runs a
 * fixed sequence of steps, and later steps read the flags and counters that earlier ones write,
 * such as the Grouped flag read by the compliance checks and the AC pin records read by the
 * EXTEST_PULSE and EXTEST_TRAIN checks. Each problem goes to the shared ErrorCollection as an
 * error or a warning, tagged with a standard clause string or null. Strict gates most conformance
 * checks, while some defaults, such as adding missing EXTEST and BYPASS entries, happen in either
 * mode.
 */
using System.Diagnostics;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.Bsdl
{
    internal partial class PostProcessor
    {
        /// <summary>
        /// Parsed BSDL content. It is read throughout and also updated in place: the instruction
        /// table, the data register lengths, the port flags and the select cell safe values.
        /// </summary>
        private readonly ParsedData m_data;
        /// <summary>
        /// Shared sink for every error and warning raised by the checks. Reporting a problem never
        /// aborts the whole pass; at most a single step returns early.
        /// </summary>
        private readonly ErrorCollection m_errors;
        // All types accessible by this processor.
        private readonly StringKeyCollection<NCCellType> m_cellTypes;
        // Types supplied by the user.
        private readonly StringKeyCollection<NCCellType> m_userCellTypes;
        /// <summary>
        /// Incremented once per SetPortDot6Properties call, so a port listed twice in an 1149.6 pin
        /// list counts twice. CheckDot6Instructions only tests whether it is above zero.
        /// </summary>
        private int m_acPinCount;
        /// <summary>
        /// Set by ProcessDot6Pins when any port's output cell has a defined type whose name starts
        /// with "AC".
        /// </summary>
        private bool m_havePinsWithAcType;
        /// <summary>
        /// Set by CheckTapPort when a required TAP pin is not named at all.
        /// </summary>
        private bool m_tapPinsMissing;

        /// <summary>
        /// When false, most conformance checks are skipped and only structural problems and
        /// defaults are handled. Each step reads the value at the moment it runs.
        /// </summary>
        public bool Strict;

        /// <summary>
        /// The name of the package the user has selected. If this is null or empty then the
        /// default is assumed.
        /// </summary>
        public string UserSelectedFootprint;

        #region Construction / Destruction

        /// <summary>
        /// The Spec and Dot6 values of data must already be set, because SelectCellTypes reads them
        /// during construction to fill the standard cell type set.
        /// </summary>
        public PostProcessor(ParsedData data, ErrorCollection errors)
        {
            m_data = data;
            m_errors = errors;
            // Both collections compare names case-insensitively, so "Abc" and "ABC" name the same
            // cell type.
            m_cellTypes = new StringKeyCollection<NCCellType>(System.StringComparer.OrdinalIgnoreCase);
            m_userCellTypes = new StringKeyCollection<NCCellType>(System.StringComparer.OrdinalIgnoreCase);
            SelectCellTypes();
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Provides access to the cell types.
        /// </summary>
        public IEnumerable<NCCellType> CellTypes
        {
            // Exposes the standard set chosen by SelectCellTypes; user types are held separately
            // in UserCellTypes.
            get { return m_cellTypes; }
        }

        public IEnumerable<NCCellType> UserCellTypes
        {
            get { return m_userCellTypes; }
            set
            {
                // Setting the property replaces the whole user set. Earlier user types are dropped
                // first, so FindCellType below only sees the standard types plus the entries
                // already accepted from this value.
                m_userCellTypes.Clear();
                foreach (NCCellType type in value)
                {
                    // A name that is already known, either as a standard type or as an earlier
                    // entry in value, keeps its first definition and is reported. For example,
                    // value {X, x} adds X and warns about x.
                    if (FindCellType(type.Name) == null)
                    {
                        m_userCellTypes.Add(type);
                    }
                    else
                    {
                        // The duplicate is not added; the warning carries no clause code.
                        m_errors.AddWarning(null, "Cell type {0} defined more than once", type.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Runs every step in an order that later steps depend on. ProcessOpcodes builds the
        /// instruction table before ProcessRegisters sets and checks data register lengths.
        /// ProcessPortGroups sets the Grouped flag before ProcessCompliance reads it.
        /// ProcessDot6Pins records AC pins before CheckDot6Instructions and CheckPortUsage test
        /// them. CheckPortUsage runs near the end, so it sees the usage flags set by all the steps
        /// before it.
        /// </summary>
        public void Process()
        {
            CheckUseStatements();
            ProcessOpcodes();
            ProcessRegisters();
            ProcessIdcode();
            ProcessPinMaps();
            ProcessBoundaryRegister();
            ProcessTapPorts();
            ProcessPortGroups();
            ProcessCompliance();
            ProcessDot6Pins();
            CheckDot6InputCells();
            CheckDot6Instructions();
            CheckPortUsage();
            CheckDot7ConfigRegisters();
        }

        #endregion

        /// <summary>
        /// Picks which standard cell type set to load. An unspecified spec, or non-strict mode,
        /// falls back to the 2001 set so that the full 1149.1 cell list is available. A file using
        /// 1149.6 gets the 2003 1149.6 set whatever spec it names, because the Dot6 test overrides
        /// the version chosen above it.
        /// </summary>
        private void SelectCellTypes()
        {
            SpecVersion version = m_data.Spec;
            // Older versions of the spec can not accept the extensions introduced later.
            // We need the 1149.1 cells if we are not in strict mode.
            if (version == SpecVersion.NotSpecified || Strict == false)
            {
                version = SpecVersion.BSDL_1149_2001;
            }
            version = m_data.Dot6 ? SpecVersion.BSDL_1149_6_2003 : version;
            // The set returned for the chosen version is appended. The constructor calls this
            // once, so m_cellTypes is empty at that point.
            m_cellTypes.AddRange(MELMELIA.Bsdl.CellTypes.GetStandardCellTypes(version));
        }

        /// <summary>
        /// Acts only in strict mode and only for 1149.7 files. The file must name the 1149.1
        /// package, and that package may not be the 1990 or 1994 edition. At most one of these
        /// errors is raised, because the branches are exclusive.
        /// </summary>
        private void CheckUseStatements()
        {
            ParsedData data = m_data;
            if (data.Dot7 && Strict)
            {
                if (!data.SeenSpec)
                {
                    m_errors.AddError(
                        "1149.7-2009 30.10.2.2",
                        "The 1149.1 BSDL VHDL package must be specified.",
                        new object[0]
                    );
                }
                else if (m_data.Spec == SpecVersion.BSDL_1149_1990)
                {
                    m_errors.AddError(
                        null,
                        "The 1149.7-2009 BSDL VHDL package can not be included in a 1149.1-1990 file.",
                        new object[0]
                    );
                }
                else if (m_data.Spec == SpecVersion.BSDL_1149_1994)
                {
                    m_errors.AddError(
                        null,
                        "The 1149.7-2009 BSDL VHDL package can not be included in a 1149.1-1994 file.",
                        new object[0]
                    );
                }
            }
        }

        /// <summary>
        /// Turns the parsed opcode table into NCJtagInstruction entries and checks each opcode
        /// pattern against the instruction register length. It adds CLAMP, HIGHZ, EXTEST, BYPASS
        /// and PRELOAD entries where the file implies or omits them, and assigns data register
        /// lengths to the standard instructions. In strict mode it also checks instruction capture
        /// patterns and the private instruction list.
        /// </summary>
        private void ProcessOpcodes()
        {
            ParsedData data = m_data;

            int insnLength = data.InstructionLength;
            // Without an instruction length no opcode can be sized. The method returns before any
            // instruction entry is created, including the default EXTEST and BYPASS entries
            // further down.
            if (insnLength == 0)
            {
                if (Strict == false)
                {
                    m_errors.AddError(
                        "1149.1-2001 B.8.1.1",
                        "The INSTRUCTION_LENGTH attribute is missing.",
                        new object[0]
                    );
                }
                return;
            }
            // Same early return when there is no opcode table, so none of the defaults below are
            // added either.
            if (data.Opcodes == null)
            {
                if (Strict == false)
                {
                    m_errors.AddError(
                        "1149.1-2001 B.8.1.1",
                        "The INSTRUCTION_OPCODE attribute is missing.",
                        new object[0]
                    );
                }
                return;
            }
            // Reference values of instruction register width. They are used for the all-zeroes and
            // all-ones opcode rules, and as the default opcodes for EXTEST and BYPASS.
            IntValue allZeroes = new IntValue(0, (uint)insnLength);
            IntValue allOnes = new IntValue(0, (uint)m_data.InstructionLength);

            insnLength = m_data.InstructionLength;
            // For a register of 64 bits or fewer, the value comes from ulong.MaxValue, which has
            // all 64 bits set, with the width taken from insnLength. Wider registers get each bit
            // set through the builder instead.
            if (insnLength <= 64)
            {
                IntValue tmp = new IntValue(ulong.MaxValue, (uint)insnLength);
                allOnes = tmp;
            }
            else
            {
                // The builder starts from an empty IntValue sized to insnLength, and each bit
                // index from 0 to insnLength - 1 is set to true.
                IntValue startValue = new IntValue();
                IntValueBuilder bld = new IntValueBuilder(startValue, (uint)insnLength);
                for (int i = 0; i < m_data.InstructionLength; ++i)
                {
                    bld[i] = true;
                }
                allOnes = bld;
            }

            // Create the list of instructions.
            Opcode mergedSample = null;
            // SAMPLE and PRELOAD may each appear in several opcode rows. The first row of each
            // becomes the accumulator, and later rows are passed to its Merge method. The
            // PRELOAD-against-SAMPLE check further down works on these first rows after merging.
            Opcode mergedPreload = null;
            foreach (Opcode opcode in m_data.Opcodes)
            {
                if (opcode.Instruction.Type == NCInstruction.Sample)
                {
                    if (mergedSample == null)
                    {
                        mergedSample = opcode;
                    }
                    else
                    {
                        mergedSample.Merge(opcode);
                    }
                }
                if (opcode.Instruction.Type == NCInstruction.Preload)
                {
                    if (mergedPreload == null)
                    {
                        mergedPreload = opcode;
                    }
                    else
                    {
                        mergedPreload.Merge(opcode);
                    }
                }

                // Check some things!
                for (int j = 0; j < opcode.Patterns.Count; ++j)
                {
                    // The && operator binds tighter than ||. The error fires when Strict is set
                    // and the pattern length differs from the register length, or, in either mode,
                    // when the first pattern of a non-user instruction is longer than the
                    // register. For a 4-bit register, a 5-bit BYPASS opcode is rejected in both
                    // modes, while a 3-bit one is rejected only in strict mode. A rejected pattern
                    // skips the all-ones and all-zeroes tests.
                    if (
                        Strict && opcode.Patterns[j].Length != m_data.InstructionLength
                        || (
                            j == 0 && opcode.Instruction.Type != NCInstruction.User
                            && opcode.Patterns[0].Length > m_data.InstructionLength
                        )
                    )
                    {
                        m_errors.AddError(
                            "1149.1-2001 B.8.11.3b",
                            opcode.LineNo,
                            "Length of opcode for instruction {0} does not match the instruction register length.",
                            opcode.Instruction
                        );
                        continue;
                    }
                    // Only BYPASS may use an all-ones opcode. Each pattern of every other
                    // instruction is matched against allOnes in strict mode.
                    if (Strict && opcode.Instruction.Type != NCInstruction.Bypass && opcode.Patterns[j].Match(allOnes))
                    {
                        m_errors.AddError(
                            "1149.1-2001 B.8.11.3c",
                            opcode.LineNo,
                            "The opcode for instruction {0} is all ones - this is only valid for the BYPASS instruction.",
                            opcode.Instruction
                        );
                    }
                    NCInstruction type = opcode.Instruction.Type;
                    if (type != NCInstruction.Extest)
                    {
                        // The all-zeroes rule yields only a warning, and only for files claiming
                        // 1990 or 1993 conformance. EXTEST is exempt, and user instructions are
                        // exempt unless Strict is set.
                        ConformanceVersion conformance = m_data.Conformance;
                        if (
                            (
                                conformance == ConformanceVersion.STD_1149_1_1990
                                || conformance == ConformanceVersion.STD_1149_1_1993
                            )
                            && (Strict || type != NCInstruction.User)
                            && opcode.Patterns[j].Match(allZeroes)
                        )
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.11.3e",
                                opcode.LineNo,
                                "The opcode for instruction {0} is all zeroes - this is only valid for the EXTEST instruction.",
                                opcode.Instruction
                            );
                        }
                    }
                }

                JtagInstruction insn = opcode.Instruction;
                NCInstruction insnType = insn.Type;
                NCJtagInstruction ncInstr;

                // User instructions are identified by their text name, standard ones by their
                // type. Only the value of the first pattern becomes the opcode, so extra patterns
                // for an instruction are checked but not stored.
                if (insnType == NCInstruction.User)
                {
                    ncInstr = new NCJtagInstruction(insn.ToString());
                }
                else
                {
                    ncInstr = new NCJtagInstruction(insnType);
                }
                ncInstr.Opcode = opcode.Patterns[0].Value;
                // An entry the table already contains is not added a second time.
                if (m_data.Instructions.Contains(ncInstr) == false)
                {
                    m_data.Instructions.Add(ncInstr);
                }
            }

            // The guard instruction named by the file is looked up by that name. If no CLAMP entry
            // exists, one is created with the guard's opcode. A guard name missing from the opcode
            // table is reported only in strict mode.
            if (m_data.ClampInstruction != null)
            {
                data = m_data;
                NCJtagInstruction guardInsn = data.Instructions[data.ClampInstruction];
                if (guardInsn != null)
                {
                    if (m_data.Instructions["CLAMP"] == null)
                    {
                        NCJtagInstruction clampInsn = new NCJtagInstruction(NCInstruction.Clamp);
                        IntValue intValue = guardInsn.Opcode;
                        clampInsn.Opcode = intValue;
                        m_data.Instructions.Add(clampInsn);
                    }
                    // The guard instruction itself gets a 1-bit data register, whether or not a
                    // CLAMP entry was added.
                    guardInsn.DrLength = 1;
                }
                else if (Strict)
                {
                    m_errors.AddError(
                        null,
                        "Guard instruction {0} is not defined in the opcode table.",
                        m_data.ClampInstruction
                    );
                }
            }
            // Mirrors the guard handling above, for the disable instruction and HIGHZ.
            if (m_data.HighzInstruction != null)
            {
                data = m_data;
                NCJtagInstruction disableInsn = data.Instructions[data.HighzInstruction];
                if (disableInsn != null)
                {
                    if (m_data.Instructions["HIGHZ"] == null)
                    {
                        NCJtagInstruction highzInsn = new NCJtagInstruction(NCInstruction.Highz);
                        IntValue intValue2 = disableInsn.Opcode;
                        highzInsn.Opcode = intValue2;
                        m_data.Instructions.Add(highzInsn);
                    }
                    disableInsn.DrLength = 1;
                }
                else if (Strict)
                {
                    m_errors.AddError(
                        null,
                        "Disable instruction {0} is not defined in the opcode table.",
                        m_data.HighzInstruction
                    );
                }
            }
            // From this point on an EXTEST entry exists. A missing one is added with the
            // all-zeroes opcode, and the absence is reported only for strict 2001 files. The
            // boundary length is assigned only to an EXTEST that came from the file; the added
            // entry gets no length here.
            if (m_data.Instructions["EXTEST"] == null)
            {
                if (Strict && m_data.Conformance == ConformanceVersion.STD_1149_1_2001)
                {
                    m_errors.AddError(
                        "1149.1-2001 B.8.11.3d",
                        "No EXTEST instruction defined.",
                        new object[0]
                    );
                }
                NCJtagInstruction extestInsn = new NCJtagInstruction(NCInstruction.Extest);
                extestInsn.Opcode = allZeroes;
                m_data.Instructions.Add(extestInsn);
            }
            else
            {
                data = m_data;
                data.Instructions["EXTEST"].DrLength = (uint)data.BoundaryLength;

            }
            // Likewise, BYPASS is added with the all-ones opcode when absent, without any report.
            // An existing BYPASS gets a 1-bit register.
            if (m_data.Instructions["BYPASS"] == null)
            {
                NCJtagInstruction bypassInsn = new NCJtagInstruction(NCInstruction.Bypass);
                bypassInsn.Opcode = allOnes;
                m_data.Instructions.Add(bypassInsn);
            }
            else
            {
                m_data.Instructions["BYPASS"].DrLength = 1;
            }
            // A missing SAMPLE is reported in either mode, and nothing is added for it. As a
            // result, no PRELOAD is synthesized further down either.
            if (m_data.Instructions["SAMPLE"] == null)
            {
                m_errors.AddError(
                    "1149.1-2001 B.8.11.3f",
                    "No SAMPLE instruction defined.",
                    new object[0]
                );
            }
            else
            {
                data = m_data;
                data.Instructions["SAMPLE"].DrLength = (uint)data.BoundaryLength;
            }
            // IDCODE and USERCODE select 32-bit registers. A missing IDCODE is only a warning, and
            // only when Strict is set and the file still supplies an Idcode or a Usercode value. A
            // missing USERCODE is only a warning, and only when Strict is set and a Usercode value
            // is given.
            if (m_data.Instructions["IDCODE"] == null)
            {
                if (Strict)
                {
                    data = m_data;
                    if (data.Idcode != null || data.Usercode != null)
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.12.3b",
                            "No IDCODE instruction defined.",
                            new object[0]
                        );
                    }
                }
            }
            else
            {
                m_data.Instructions["IDCODE"].DrLength = 32;
            }
            if (m_data.Instructions["USERCODE"] == null)
            {
                if (Strict && m_data.Usercode != null)
                {
                    m_errors.AddWarning(
                        "1149.1-2001 B.8.12.3c",
                        "No USERCODE instruction defined.",
                        new object[0]
                    );
                }
            }
            else
            {
                m_data.Instructions["USERCODE"].DrLength = 32;
            }
            // The remaining standard instructions, when present, get fixed lengths: the boundary
            // length for INTEST and PRELOAD, and one bit for HIGHZ and CLAMP. This also covers
            // CLAMP and HIGHZ entries created from a guard or disable instruction above.
            NCJtagInstruction stdInsn = m_data.Instructions["INTEST"];
            if (stdInsn != null)
            {
                stdInsn.DrLength = (uint)m_data.BoundaryLength;
            }
            stdInsn = m_data.Instructions["HIGHZ"];
            if (stdInsn != null)
            {
                stdInsn.DrLength = 1;
            }
            stdInsn = m_data.Instructions["CLAMP"];
            if (stdInsn != null)
            {
                stdInsn.DrLength = 1;
            }
            stdInsn = m_data.Instructions["PRELOAD"];
            if (stdInsn != null)
            {
                stdInsn.DrLength = (uint)m_data.BoundaryLength;
            }

            // For 1990 and 1993 files, every PRELOAD pattern must match at least one SAMPLE
            // opcode, and each unmatched pattern yields one warning. For 2001 files, PRELOAD must
            // exist. This block runs before the fallback below, so a synthesized PRELOAD cannot
            // hide a missing one.
            if (Strict)
            {
                data = m_data;
                switch (data.Conformance)
                {
                    case ConformanceVersion.STD_1149_1_1990:
                    case ConformanceVersion.STD_1149_1_1993:
                    {
                        if (mergedPreload != null && mergedSample != null)
                        {
                            for (int preloadIndex = 0; preloadIndex < mergedPreload.Patterns.Count; preloadIndex++)
                            {
                                bool matched = false;
                                for (int sampleIndex = 0; sampleIndex < mergedSample.Patterns.Count; sampleIndex++)
                                {
                                    if (mergedPreload.Patterns[preloadIndex].Match(mergedSample.Patterns[sampleIndex].Value))
                                    {
                                        matched = true;
                                    }
                                }
                                if (matched == false)
                                {
                                    m_errors.AddWarning(
                                        "1149.1-2001 B.8.11.3h",
                                        mergedPreload.LineNo,
                                        "Opcode {0} for PRELOAD does not match any opcode defined for SAMPLE.",
                                        mergedPreload.Patterns[preloadIndex].ToString()
                                    );
                                }
                            }
                        }
                        break;
                    }
                    case ConformanceVersion.STD_1149_1_2001:
                    {
                        if (m_data.Instructions["PRELOAD"] == null)
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.11.3g",
                                "No PRELOAD instruction defined.",
                                new object[0]
                            );
                        }
                        break;
                    }
                }
            }

            // When the file has SAMPLE but no PRELOAD, a PRELOAD entry is created that copies
            // SAMPLE's opcode and data register length, so both names resolve to the same opcode.
            if (m_data.Instructions["PRELOAD"] == null && m_data.Instructions["SAMPLE"] != null)
            {
                NCJtagInstruction sampleInsn = m_data.Instructions["SAMPLE"];
                NCJtagInstruction preloadInsn = new NCJtagInstruction(NCInstruction.Preload);
                preloadInsn.DrLength = sampleInsn.DrLength;

                IntValue intValue3 = sampleInsn.Opcode;
                preloadInsn.Opcode = intValue3;

                m_data.Instructions.Add(preloadInsn);
            }

            if (Strict)
            {
                // Each instruction capture pattern must be exactly the register length. A pattern
                // of the wrong length skips the bit test below.
                List<Pattern> insnCapture = m_data.InstructionCapture;
                if (insnCapture != null)
                {
                    foreach (Pattern pattern in insnCapture)
                    {
                        int length = pattern.Length;
                        if (length != m_data.InstructionLength)
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.11.3k",
                                pattern.LineNo,
                                "Length of instruction capture pattern {0} does not match the instruction register length.",
                                pattern.ToString()
                            );
                            continue;
                        }
                        // Bit 0 must be 1 and bit 1 must be 0, with the mask bit set at both
                        // positions. A value bit at the wrong level, or a cleared mask bit at
                        // either position, raises the warning. Patterns shorter than 2 bits skip
                        // this test.
                        if (
                            length >= 2
                            && (
                                !pattern.Value.GetBit(0)
                                || pattern.Value.GetBit(1)
                                || !pattern.Mask.GetBit(0)
                                || !pattern.Mask.GetBit(1)
                            )
                        )
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.11.3k",
                                pattern.LineNo,
                                "Least significant bits of capture pattern {0} should be '01'.",
                                pattern.ToString()
                            );
                        }
                    }
                }
            }
            if (Strict)
            {
                // Each private instruction must be of a user-defined or unspecified type, and must
                // appear in the opcode table. Duplicates are found by comparing with every earlier
                // list entry, so a name listed three times yields three warnings: one at its
                // second occurrence and two at its third.
                List<JtagInstruction> privInstructions = m_data.PrivateInstructions;
                if (privInstructions != null)
                {
                    for (int i = 0; i < m_data.PrivateInstructions.Count; ++i)
                    {
                        JtagInstruction ins = m_data.PrivateInstructions[i];
                        NCInstruction privateType = ins.Type;
                        if (privateType != NCInstruction.User && privateType != NCInstruction.NotSpecified)
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.11.3l",
                                "Instruction {0} is not a user-defined instruction but has been marked as private.",
                                ins
                            );
                        }
                        // The lookup uses the same text form that user entries were named with
                        // when they were added above.
                        NCJtagInstruction njins = m_data.Instructions[ins.ToString()];
                        if (njins == null)
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.11.3m",
                                "Private instruction {0} is not defined in the opcode table.",
                                ins
                            );
                        }
                        for (int j = 0; j < i; ++j)
                        {
                            if (m_data.PrivateInstructions[j].Equals(ins))
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.11.3m",
                                    "Private instruction {0} defined twice.",
                                    ins
                                );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works through the REGISTER_ACCESS associations. It records design-specific register
        /// widths, sets each user instruction's data register length to the length of its register,
        /// and, in strict mode, checks that standard instructions are tied to the register type
        /// they require. Afterwards, in strict mode, it warns about public user instructions that
        /// still have no length. Nothing happens when the file has no register list.
        /// </summary>
        private void ProcessRegisters()
        {
            if (m_data.Registers != null)
            {
                // Holds user registers by key, to spot a design-specific register defined more
                // than once.
                StringKeyCollection<RegisterDef> udefRegisters = new StringKeyCollection<RegisterDef>();
                // Names of user instructions already tied to a register, compared
                // case-insensitively across all associations.
                UniqueCaselessStrings regInsns = new UniqueCaselessStrings(System.StringComparer.OrdinalIgnoreCase);
                foreach (RegisterAssociation association in m_data.Registers)
                {
                    RegisterDef register = association.Register;
                    // The first definition of a user register is kept in udefRegisters. A later
                    // definition with a non-zero width that differs from the kept one is reported
                    // as a redefinition. A first definition with width 0 is reported but still
                    // recorded.
                    if (Strict && register.RegisterType == RegisterDefType.User)
                    {
                        if (udefRegisters.Contains(register))
                        {
                            if (register.Width != 0 && register.Width != udefRegisters[register.Key].Width)
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.13.3c", association.LineNo,
                                    "Width of design specific register {0} has been redefined.", register
                                );
                            }
                        }
                        else
                        {
                            if (register.Width == 0)
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.13.3c", association.LineNo,
                                    "Design specific register {0} does not have a width specified.", register
                                );
                            }
                            udefRegisters.Add(register);
                        }
                    }
                    // Standard registers use fixed lengths: the boundary length, 1 bit for bypass
                    // and 32 bits for device identification. Design-specific registers use the
                    // width written in this association.
                    int regLength;
                    switch (register.RegisterType)
                    {
                        case RegisterDefType.Boundary:
                        {
                            regLength = m_data.BoundaryLength;
                            break;
                        }
                        case RegisterDefType.Bypass:
                        {
                            regLength = 1;
                            break;
                        }
                        case RegisterDefType.DeviceId:
                        {
                            regLength = 32;
                            break;
                        }
                        default:
                        {
                            regLength = register.Width;
                            break;
                        }
                    }

                    foreach (RegisterInstrCapture capturePair in association.Instructions)
                    {
                        JtagInstruction insn = capturePair.Instruction;
                        NCInstruction insnType = insn.Type;
                        NCJtagInstruction jtagInstruction;
                        // Standard instructions are never given a length here. In non-strict mode
                        // they are skipped completely. In strict mode, any capture pattern on them
                        // is reported and dropped, so the width check below ignores it.
                        if (insnType != NCInstruction.User && insnType != NCInstruction.Undefined)
                        {
                            if (!Strict)
                            {
                                continue;
                            }
                            if (capturePair.Capture != null)
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.13.3a", association.LineNo,
                                    "Capture pattern is invalid for a standard instruction ({0}).", insn
                                );
                                capturePair.Capture = null;
                            }
                        }
                        switch (insnType)
                        {
                            case NCInstruction.User:
                            case NCInstruction.Undefined:
                            {
                                // Only user or undefined instructions receive a data register
                                // length. One that is not in the opcode table is skipped, so its
                                // length is left as it was.
                                jtagInstruction = m_data.Instructions[insn.ToString()];
                                if (jtagInstruction == null)
                                {
                                    if (Strict)
                                    {
                                        m_errors.AddWarning(
                                            "1149.1-2001 B.8.13.3c", association.LineNo,
                                            "Instruction {0} is not defined.", capturePair.Instruction
                                        );
                                    }
                                    break;
                                }
                                if (Strict)
                                {
                                    // Because regInsns spans every association, an instruction
                                    // tied to two registers is reported on its second appearance.
                                    // The later association still overwrites its length below.
                                    if (regInsns.Contains(jtagInstruction.Name))
                                    {
                                        m_errors.AddWarning(
                                            "1149.1-2001 B.8.13.3e", association.LineNo,
                                            "Instruction {0} appears twice in the REGISTER_ACCESS section.",
                                            capturePair.Instruction
                                        );
                                    }
                                    else
                                    {
                                        regInsns.Add(jtagInstruction.Name);
                                    }
                                }
                                // A standard register ignores any written width, so a bypass
                                // association yields a length of 1 even if a different width was
                                // written.
                                jtagInstruction.DrLength = (uint)regLength;
                                break;
                            }
                            case NCInstruction.Extest:
                            case NCInstruction.Sample:
                            case NCInstruction.Intest:
                            case NCInstruction.Preload:
                            {
                                // Reached only in strict mode. EXTEST, SAMPLE, INTEST and PRELOAD
                                // must sit on the boundary register; BYPASS, HIGHZ and CLAMP on
                                // the bypass register; IDCODE and USERCODE on the device
                                // identification register.
                                if (register.RegisterType == RegisterDefType.Boundary)
                                {
                                    break;
                                }
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.13.3a", association.LineNo,
                                    "The {0} instruction must be associated with the boundary register.", insn
                                );
                                break;
                            }
                            case NCInstruction.Bypass:
                            case NCInstruction.Highz:
                            case NCInstruction.Clamp:
                            {
                                if (register.RegisterType == RegisterDefType.Bypass)
                                {
                                    break;
                                }
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.13.3a", association.LineNo,
                                    "The {0} instruction must be associated with the bypass register.", insn
                                );
                                break;
                            }
                            case NCInstruction.Idcode:
                            case NCInstruction.Usercode:
                            {
                                if (register.RegisterType == RegisterDefType.DeviceId)
                                {
                                    break;
                                }
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.13.3a", association.LineNo,
                                    "The {0} instruction must be associated with the device identification register.", insn
                                );
                                break;
                            }
                            default:
                            {
                                break;
                            }
                        }
                        if (Strict)
                        {
                            // The capture width is compared with the declared width of the
                            // register. For standard instructions the capture was already cleared
                            // above, so only user instructions reach this comparison.
                            Pattern pattern = capturePair.Capture;
                            if (pattern != null && pattern.Length != register.Width)
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.13.3f", association.LineNo,
                                    "Capture pattern for instruction {0} is not the same width as the register {1}.",
                                    capturePair.Instruction, register
                                );
                            }
                        }
                    }
                }
                // A public user instruction whose length is still 0 was not given a length by any
                // association above. Private instructions, matched by name ignoring case, are
                // exempt. On 1532 files, the names in JtagInstruction.Instructions1532 are exempt
                // as well.
                if (Strict)
                {
                    UniqueCaselessStrings dot1Insns = new UniqueCaselessStrings(System.StringComparer.OrdinalIgnoreCase);
                    if (m_data.Spec == SpecVersion.BSDL_1532_2001)
                    {
                        string[] insns = JtagInstruction.Instructions1532;
                        for (int i = 0; i < insns.Length; ++i)
                        {
                            string insnName = insns[i];
                            dot1Insns.Add(insnName);
                        }
                    }

                    foreach (NCJtagInstruction opcode in m_data.Instructions)
                    {
                        if (opcode.Instr != NCInstruction.User)
                        {
                            continue;
                        }
                        if (opcode.DrLength != 0)
                        {
                            continue;
                        }
                        bool isPrivate = false;
                        if (m_data.PrivateInstructions != null)
                        {
                            foreach (JtagInstruction pi in m_data.PrivateInstructions)
                            {
                                if (string.Equals(pi.ToString(), opcode.Name, System.StringComparison.OrdinalIgnoreCase))
                                {
                                    isPrivate = true;
                                    break;
                                }
                            }
                        }
                        if (isPrivate)
                        {
                            continue;
                        }
                        if (dot1Insns.Contains(opcode.Name))
                        {
                            continue;
                        }

                        m_errors.AddWarning(
                            "1149.1-2001 B.8.13.3b", "Public instruction {0} does not have a register associated with it.",
                            opcode.Name
                        );
                    }
                }
            }
        }

        /// <summary>
        /// 1149.7 files must carry an IDCODE register value; this is reported in either mode.
        /// </summary>
        private void ProcessIdcode()
        {
            ParsedData data = m_data;
            if (data.Dot7 && data.Idcode == null)
            {
                m_errors.AddError(
                    "1149.7-2009 30.10.7.1.1",
                    "The IDCODE_REGISTER attribute is missing.",
                    new object[0]
                );
            }
        }

        /// <summary>
        /// Resolves each pair in the grouped port list. Each port that is found gets the Grouped
        /// flag, the minus port is marked IsGroupedMinus, and when both ports exist each records
        /// the other in GroupedPort. Strict mode adds checks on scan port use, boundary cells,
        /// self-grouping and matching port types.
        /// </summary>
        private void ProcessPortGroups()
        {
            List<PortGroup> groups = m_data.GroupedPorts;
            if (groups != null)
            {
                foreach (PortGroup group in groups)
                {
                    // Each side is looked up by its port id. A missing port is reported in either
                    // mode, and the rest of that side's handling is skipped.
                    Port posPort = m_data.Ports[group.PortPlus.Id];
                    if (posPort == null)
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.8.3a", group.PortPlus.LineNo,
                            "Grouped port {0} not found in the port list.", group.PortPlus
                        );
                    }
                    else
                    {
                        if (Strict)
                        {
                            if (posPort.Usage.HasFlag(PortUsage.ScanPort))
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.9.3e", group.PortPlus.LineNo,
                                    "Grouped port {0} is already assigned as a scan port.", group.PortPlus
                                );
                            }
                            // The plus port is expected to carry the Boundary flag. The minus
                            // port, below, may only carry an observe-only cell: if it carries the
                            // Boundary flag and has any AC select, control, input, output or
                            // selected AC input cell, a warning is raised.
                            if (!posPort.Usage.HasFlag(PortUsage.Boundary))
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.9.3c", group.PortPlus.LineNo,
                                    "The positive pin of the grouped port {0} should appear in the boundary register.",
                                    group.PortPlus
                                );
                            }
                        }
                        // Grouped is set whatever the strict checks found, so ProcessCompliance
                        // and the later steps see it.
                        posPort.Usage |= PortUsage.Grouped;
                    }
                    Port negPort = m_data.Ports[group.PortMinus.Id];
                    if (negPort == null)
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.8.3a", group.PortMinus.LineNo,
                            "Grouped port {0} not found in the port list.", group.PortMinus
                        );
                    }
                    else
                    {
                        if (Strict)
                        {
                            if (negPort.Usage.HasFlag(PortUsage.ScanPort))
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.9.3e", group.PortMinus.LineNo,
                                    "Grouped port {0} is already assigned as a scan port.", group.PortMinus
                                );
                            }
                            if (negPort.Usage.HasFlag(PortUsage.Boundary))
                            {
                                if (
                                    negPort.ACSelectCell != null
                                    || negPort.ControlCell != null
                                    || negPort.InputCell != null
                                    || negPort.OutputCell != null
                                    || negPort.SelectedACInputCell != null
                                )
                                {
                                    m_errors.AddWarning(
                                        "1149.1-2001 B.8.9.3d", group.PortPlus.LineNo,
                                        "The negative pin of the grouped port {0} may only be attached to an OBSERVE_ONLY cell.",
                                        group.PortMinus
                                    );
                                }
                            }
                        }
                        // The minus flags are set even when the plus port is missing. The two-way
                        // link is made only when both ports exist.
                        negPort.Usage |= PortUsage.Grouped;
                        negPort.IsGroupedMinus = true;
                        if (posPort != null)
                        {
                            posPort.GroupedPort = negPort;
                            negPort.GroupedPort = posPort;
                        }
                    }
                    // A pair naming the same port is reported once, as self-grouping; only a pair
                    // of distinct ports is compared by port type.
                    if (Strict && posPort != null && negPort != null)
                    {
                        if (posPort.Equals(negPort))
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.8.3", group.PortPlus.LineNo,
                                "Cannot group a port with itself.", group.PortPlus
                            );
                        }
                        else if (posPort.Spec.Type != negPort.Spec.Type)
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.8.3e", group.PortPlus.LineNo,
                                "Grouped ports {0} and {1} have different types.", group.PortPlus, group.PortMinus
                            );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the compliance-enable ports, which must be declared 'in' ports and may not also
        /// be scan, grouped or boundary register ports. The Compliance flag is set only in strict
        /// mode, which is also the only mode in which the later steps read it. The grouped-port
        /// test relies on ProcessPortGroups having run first.
        /// </summary>
        private void ProcessCompliance()
        {
            List<PortRef> ports = m_data.Compliance.Ports;
            if (ports != null)
            {
                foreach (PortRef portRef in ports)
                {
                    // The lookup happens in either mode, but only strict mode acts on the result.
                    Port port = m_data.Ports[portRef.Id];
                    if (Strict)
                    {
                        if (port == null)
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.10.3d", portRef.LineNo,
                                "Compliance port {0} not found in the port list.", portRef
                            );
                        }
                        else
                        {
                            port.Usage |= PortUsage.Compliance;
                            if (port.Spec.Type != NCPinType.In)
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.10.3d", portRef.LineNo,
                                    "Compliance port {0} should be an 'in' port in the port list.", portRef
                                );
                            }
                            if (port.Usage.HasFlag(PortUsage.ScanPort))
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.10.3c", portRef.LineNo,
                                    "Compliance port {0} is already assigned as a scan port.", portRef
                                );
                            }
                            if (port.Usage.HasFlag(PortUsage.Grouped))
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.10.3g", portRef.LineNo,
                                    "Compliance port {0} is already assigned as a grouped port.", portRef
                                );
                            }
                            if (port.Usage.HasFlag(PortUsage.Boundary))
                            {
                                m_errors.AddWarning(
                                    "1149.1-2001 B.8.10.3e", portRef.LineNo,
                                    "Compliance port {0} is already assigned as a boundary register port.", portRef
                                );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A final strict-only sweep over all ports, using the flags and cell assignments collected
        /// by the earlier steps. A non-linkage port with no usage flag is reported as unused. An
        /// inout port needs an input or observe cell next to an output cell, and an output cell
        /// next to an input cell. A port whose output cell type name begins with "AC" must have
        /// IsACCell set, which only SetPortDot6Properties does.
        /// </summary>
        private void CheckPortUsage()
        {
            if (Strict)
            {
                foreach (Port port in m_data.Ports)
                {
                    if (port.Spec.Type != NCPinType.Linkage && port.Usage == PortUsage.None)
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.14.4s", port.Spec.LineNo,
                            "Port {0} is unused.", port.ToString()
                        );
                    }
                    if (port.Spec.Type == NCPinType.InOut)
                    {
                        if (port.InputCell == null && port.ObserveCells == null && port.OutputCell != null)
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.14.4u", port.OutputCell.LineNo,
                                "Port {0} of type {1} should have an input cell assigned as well as an output cell.",
                                port, port.Spec.Type
                            );
                        }
                        if (port.InputCell != null && port.OutputCell == null)
                        {
                            m_errors.AddWarning(
                                "1149.1-2001 B.8.14.4u", port.InputCell.LineNo,
                                "Port {0} of type {1} should have an output cell assigned as well as an input cell.",
                                port, port.Spec.Type
                            );
                        }
                    }
                    var cellType = port.OutputCell;
                    if (
                        cellType != null && cellType.CellType.Type == NCCellTypeStatus.Defined
                        && port.OutputCell.CellTypeName.StartsWith("AC")
                        && port.IsACCell == false
                    )
                    {
                        m_errors.AddWarning(
                            "1149.6-2003 7.5.4", port.Spec.LineNo,
                            "Port {0} has an 1149.6 cell assigned to it but is not listed in the AIO_PIN_BEHAVIOR attribute.",
                            port.ToString()
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Checks one pin mapping. Every port it names must exist, a vector port must map to a pin
        /// list of matching size, a scalar port must map to a single pin, and no physical pin may
        /// be used twice. In strict mode, every non-linkage port must appear in the mapping.
        /// </summary>
        private void CheckPinMap(PinMapping mapping)
        {
            UniqueCollection<string> mappedPins = new UniqueCollection<string>();

            // Starts with every port spec and removes each one the mapping names; whatever remains
            // at the end was never mapped.
            StringKeyCollection<PortSpec> unmappedPins = new StringKeyCollection<PortSpec>();
            foreach (PortSpec spec in m_data.Ports.Specs)
            {
                unmappedPins.Add(spec);
            }

            foreach (PortMap port in mapping.PortMaps)
            {
                // The port is looked up by name as a spec. An unknown name is reported only in
                // strict mode, but it is skipped in either mode, which leaves its pins unchecked.
                PortSpec spec = m_data.Ports[port.PortName];
                if (spec == null)
                {
                    if (Strict)
                    {
                        m_errors.AddError(
                            "1149.1-2001 B.8.7.3f", port.LineNo,
                            "Port {0} not found in the port list.", port.PortName
                        );
                    }
                    continue;
                }
                // Links the map entry to its spec; the strict checks below read the spec through
                // port.Port.
                port.Port = spec;
                unmappedPins.RemoveKey(spec.Name);
                if (Strict)
                {
                    // IsVector reflects how the map entry was written, while VectorRange reflects
                    // the port declaration; the two must agree.
                    if (port.IsVector && port.Port.VectorRange == null)
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.7.3d", port.LineNo,
                            "Single bit port {0} cannot be assigned to a list of pins.", port.PortName
                        );
                    }
                    else if (!port.IsVector && port.Port.VectorRange != null)
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.7.3d", port.LineNo,
                            "Port {0} defined as a bit_vector cannot be assigned to a single pin.", port.PortName
                        );
                    }
                    // For example, a list of seven pins for a port whose PinCount is 8 is reported
                    // with both counts.
                    if (port.Pins.Count != port.Port.PinCount)
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.7.3c", port.LineNo,
                            "Number of pins in the pin list ({0}) does not match the vector size ({1}) in the port description for port {2}.",
                            port.Pins.Count, spec.PinCount, port.PortName
                        );
                    }
                }
                foreach (string pin in port.Pins)
                {
                    // mappedPins covers the whole mapping, so a pin reused by two different ports
                    // is caught, not only a repeat within one list. Duplicates are reported in
                    // either mode.
                    if (mappedPins.Contains(pin))
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.7.3a", port.LineNo,
                            "Pin {0} used more than once in the pinmap.", pin
                        );
                    }
                    else
                    {
                        mappedPins.Add(pin);
                    }
                }
            }

            if (Strict)
            {
                foreach (PortSpec port in unmappedPins)
                {
                    if (port.Type != NCPinType.Linkage)
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.7.3b", "Port {0} not used in pinmapping {1}.",
                            port, mapping.Name
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Applies only to a boundary cell whose type is not undefined and which is merged with an
        /// input cell. For the normal and SAMPLE cases, and in strict mode also for INTEST and
        /// RUNBIST when the file defines them, the data source the type table gives for the cell's
        /// own function must equal the one for NCCellContext.Active. Each differing instruction
        /// adds one warning.
        /// </summary>
        private void ValidateMergedCellType(CellEntry cell)
        {
            if (cell.CellType.Type != NCCellTypeStatus.Undefined && cell.MergedInputCell != null)
            {
                NCCellType type = cell.CellType;
                List<NCCellInstr> instrsToCheck = new List<NCCellInstr>();
                instrsToCheck.Add(NCCellInstr.Normal);
                instrsToCheck.Add(NCCellInstr.Sample);
                if (Strict)
                {
                    if (m_data.Instructions.Contains("INTEST"))
                    {
                        instrsToCheck.Add(NCCellInstr.Intest);
                    }
                    if (m_data.Instructions.Contains("RUNBIST"))
                    {
                        instrsToCheck.Add(NCCellInstr.Runbist);
                    }
                }
                foreach (NCCellInstr instr in instrsToCheck)
                {
                    if (type[cell.Function, instr] != type[NCCellContext.Active, instr])
                    {
                        m_errors.AddWarning(
                            "1149.1-2001 B.8.14.4d", cell.LineNo,
                            "Merged cell {0} of type {1} has different data source values for the instruction {2}",
                            cell.Index, cell.CellTypeName, instr
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Returns the port's existing input cell only when the cell is merged and the port already
        /// has an input cell. In every other case, the given cell is returned.
        /// </summary>
        private CellEntry SelectInputCell(Port port, CellEntry cell, bool isMerged)
        {
            if (port.InputCell != null)
            {
                return isMerged ? port.InputCell : cell;
            }
            return cell;
        }

        /// <summary>
        /// The four 1149.1 TAP pins are required with fixed directions: TDO must be out, and the
        /// others in. The optional TRST is checked only in strict mode, and only when the file
        /// names one.
        /// </summary>
        private void CheckDot1TapPorts()
        {
            CheckTapPort(NCPinType.Tck, NCPinType.In);
            CheckTapPort(NCPinType.Tdo, NCPinType.Out);
            CheckTapPort(NCPinType.Tdi, NCPinType.In);
            CheckTapPort(NCPinType.Tms, NCPinType.In);
            if (Strict && m_data.TapPorts.ContainsKey(NCPinType.Trst))
            {
                CheckTapPort(NCPinType.Trst, NCPinType.In);
            }
        }

        /// <summary>
        /// Applies the pin set of the declared 1149.7 TAP class. Each case lists which pins must be
        /// present, with which direction, and which must be absent. A class value with no case
        /// here, such as T0, skips these per-class checks and only gets the optional reset checks
        /// and the pairing checks at the end.
        /// </summary>
        private void CheckDot7TapPorts()
        {
            switch (m_data.TapClass)
            {
                case Dot7Class.T1:
                case Dot7Class.T2:
                case Dot7Class.T3:
                {
                    CheckTapPort(NCPinType.Tck, NCPinType.In);
                    CheckTapPort(NCPinType.Tdo, NCPinType.Out);
                    CheckTapPort(NCPinType.Tdi, NCPinType.In);
                    CheckTapPort(NCPinType.Tms, NCPinType.In);
                    CheckTapPortAbsent(NCPinType.Ctcki);
                    CheckTapPortAbsent(NCPinType.Cdo);
                    CheckTapPortAbsent(NCPinType.Cdi);
                    CheckTapPortAbsent(NCPinType.Ctcko);
                    break;
                }
                case Dot7Class.T4:
                {
                    CheckTapPort(NCPinType.Tck, NCPinType.In);
                    CheckTapPort(NCPinType.Tdo, NCPinType.Out);
                    CheckTapPort(NCPinType.Tdi, NCPinType.In);
                    CheckTapPort(NCPinType.Tms, NCPinType.In);
                    CheckTapPort(NCPinType.Ctcki, NCPinType.In);
                    CheckTapPort(NCPinType.Cdo, NCPinType.Out);
                    CheckTapPortAbsent(NCPinType.Cdi);
                    CheckTapPortAbsent(NCPinType.Ctcko);
                    break;
                }
                case Dot7Class.T5:
                case Dot7Class.T7:
                {
                    CheckTapPortAbsent(NCPinType.Tck);
                    CheckTapPortAbsent(NCPinType.Tdo);
                    CheckTapPort(NCPinType.Tdi, NCPinType.InOut);
                    CheckTapPort(NCPinType.Tms, NCPinType.In);
                    CheckTapPortAbsent(NCPinType.Ctcki);
                    CheckTapPortAbsent(NCPinType.Cdo);
                    CheckTapPort(NCPinType.Cdi, NCPinType.InOut);
                    CheckTapPort(NCPinType.Ctcko, NCPinType.In);
                    break;
                }
                case Dot7Class.T6:
                case Dot7Class.T8:
                {
                    CheckTapPort(NCPinType.Tck, NCPinType.InOut);
                    CheckTapPort(NCPinType.Tdo, NCPinType.InOut);
                    CheckTapPort(NCPinType.Tdi, NCPinType.InOut);
                    CheckTapPort(NCPinType.Tms, NCPinType.In);
                    CheckTapPort(NCPinType.Ctcki, NCPinType.InOut);
                    CheckTapPort(NCPinType.Cdo, NCPinType.InOut);
                    CheckTapPort(NCPinType.Cdi, NCPinType.InOut);
                    CheckTapPort(NCPinType.Ctcko, NCPinType.In);
                    break;
                }
            }
            // Both optional reset pins are checked only in strict mode, and only if the file names
            // them.
            if (Strict && m_data.TapPorts.ContainsKey(NCPinType.Trst))
            {
                CheckTapPort(NCPinType.Trst, NCPinType.In);
            }
            if (Strict && m_data.TapPorts.ContainsKey(NCPinType.Ctrst))
            {
                CheckTapPort(NCPinType.Ctrst, NCPinType.In);
            }
            // Where a file names both an 1149.1 pin and its 1149.7 counterpart, the two references
            // must be equal. For example, a Tck entry and a Ctcki entry naming different ports is
            // an error.
            CheckPairedTapPorts(NCPinType.Tck, NCPinType.Ctcki);
            CheckPairedTapPorts(NCPinType.Tdo, NCPinType.Cdo);
            CheckPairedTapPorts(NCPinType.Tdi, NCPinType.Cdi);
            CheckPairedTapPorts(NCPinType.Tms, NCPinType.Ctcko);
        }

        /// <summary>
        /// Checks one TAP pin. An unnamed pin is an error and sets m_tapPinsMissing, and a named
        /// port that is absent from the port list is also an error. In strict mode, the port's
        /// direction must equal expectedType, and the port must not also be a boundary register
        /// port.
        /// </summary>
        private void CheckTapPort(NCPinType type, NCPinType expectedType)
        {
            // IsDot7 only decides which standard's clause codes go into the reports; the checks
            // themselves are the same.
            bool isDot7 = type.IsDot7();
            PortRef tckPort = m_data.GetTapPin(type);
            if (tckPort == null)
            {
                string code;
                if (isDot7)
                {
                    code = "1149.7-2009 30.10.5.3.2";
                }
                else
                {
                    code = "1149.1-2001 B.8.9.1";
                }
                m_errors.AddError(
                    code, "No {0} port defined.", type
                );
                m_tapPinsMissing = true;
            }
            else
            {
                // The reference must resolve to a declared port, because the direction and
                // boundary checks need that port.
                Port port = m_data.Ports[tckPort.Id];
                if (port == null)
                {
                    string code;
                    if (isDot7)
                    {
                        code = "1149.7-2009 30.10.5.3.2d";
                    }
                    else
                    {
                        code = "1149.1-2001 B.8.9.3a";
                    }
                    m_errors.AddError(
                        code, tckPort.LineNo, "{0} port {1} not found in the port list.", type, tckPort
                    );
                }
                else if (Strict)
                {
                    if (port.Spec.Type != expectedType)
                    {
                        string code;
                        if (isDot7)
                        {
                            code = "1149.7-2009 30.10.5.3.2d";
                        }
                        else
                        {
                            code = "1149.1-2001 B.8.9.3a";
                        }
                        // The expected direction is printed in lower case, so NCPinType.InOut
                        // appears as "inout".
                        m_errors.AddWarning(
                            code, tckPort.LineNo, "{0} port {1} must be an '{2}' port.",
                            type, tckPort, expectedType.ToString().ToLowerInvariant()
                        );
                    }
                    // This reads the Boundary flag, so it only sees ports that were already marked
                    // by the time it runs.
                    if (port.Usage.HasFlag(PortUsage.Boundary))
                    {
                        string code;
                        if (isDot7)
                        {
                            code = "1149.7-2009 30.10.5.3.2e";
                        }
                        else
                        {
                            code = "1149.1-2001 B.8.9.3b";
                        }
                        m_errors.AddWarning(
                            code, tckPort.LineNo,
                            "Scan port {0} is already assigned as a boundary register port.", port
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Strict-only check that a pin excluded by the TAP class is not named; naming it is an
        /// error.
        /// </summary>
        private void CheckTapPortAbsent(NCPinType type)
        {
            if (Strict)
            {
                PortRef port = m_data.GetTapPin(type);
                if (port != null)
                {
                    m_errors.AddError(
                        "1149.7-2009 30.10.5.3.2", port.LineNo,
                        "{0} pin should not be specified in scan port TAP class {1}",
                        type, m_data.TapClass
                    );
                }
            }
        }

        private void CheckPairedTapPorts(NCPinType dot1Type, NCPinType dot7Type)
        {
            PortRef dot1Port = m_data.GetTapPin(dot1Type);
            PortRef dot7Port = m_data.GetTapPin(dot7Type);
            if (dot1Port != null && dot7Port != null)
            {
                if (dot1Port.Equals(dot7Port) == false)
                {
                    m_errors.AddError(
                        "1149.7-2009 30.10.5.3.2f", dot7Port.LineNo,
                        "{0} port should be the same as the {1} port", dot7Type, dot1Type
                    );
                }
            }
        }

        /// <summary>
        /// First scans all ports, in any file, for an output cell of a defined type whose name
        /// starts with "AC", and records the result in m_havePinsWithAcType. For 1149.6 files, it
        /// then walks each pin behaviour list and resolves each entry either to a single port or to
        /// every bit of a vector port. It passes each resolved port, with its receiver cell number,
        /// to SetPortDot6Properties.
        /// </summary>
        private void ProcessDot6Pins()
        {
            foreach (Port port in m_data.Ports)
            {
                CellEntry entry = port.OutputCell;
                if (
                    entry != null && entry.CellType.Type == NCCellTypeStatus.Defined
                    && port.OutputCell.CellTypeName.StartsWith("AC")
                )
                {
                    // The scan stops at the first such port, since only the yes/no result is kept.
                    m_havePinsWithAcType = true;
                    break;
                }
            }
            ParsedData data = m_data;
            if (data.Dot6)
            {
                // Each list pairs a set of shared properties (select cell, time constants, on-chip
                // setting) with the ports they apply to.
                List<Dot6PortList> portLists = data.Dot6PinInfoList;
                if (portLists != null)
                {
                    foreach (Dot6PortList portList in portLists)
                    {
                        foreach (Dot6PortItem item in portList.Ports)
                        {
                            // An entry whose id resolves directly to a port is treated as a single
                            // bit. Only its first receiver cell is used, and having more than one
                            // is reported. A value of -1 means no receiver cell.
                            Port port = m_data.Ports[item.Port.Id];
                            if (port != null)
                            {
                                if (item.TestReceiverCellNos.Count > 1)
                                {
                                    m_errors.AddWarning(
                                        "1149.6-2003 7.5.4.2q", item.LineNo,
                                        "Port {0} has multiple input cells defined but it is not a vector port.",
                                        item.Port.Id.Name
                                    );
                                }
                                int receiverCell;
                                if (item.TestReceiverCellNos.Count == 0)
                                {
                                    receiverCell = -1;
                                }
                                else
                                {
                                    receiverCell = item.TestReceiverCellNos[0];
                                }
                                SetPortDot6Properties(port, portList, item, receiverCell);
                            }
                            else
                            {
                                // When the id is not a single port, the name is looked up as a
                                // whole port spec, which covers an unsubscripted vector. A scalar
                                // spec found here leaves nothing to do.
                                PortSpec spec = m_data.Ports[item.Port.Id.Name];
                                if (spec == null)
                                {
                                    if (Strict)
                                    {
                                        m_errors.AddError(
                                            "1149.6-2003 7.5.4.2d", item.LineNo,
                                            "Port {0} not found.", item.Port.Id.Name
                                        );
                                    }
                                    continue;
                                }
                                if (spec.VectorRange != null)
                                {
                                    Range vectorRange = spec.VectorRange.Value;
                                    // An empty receiver list is allowed; otherwise its size must
                                    // equal the vector width. Processing continues after a
                                    // mismatch. With From 0, width 4 and receivers {10, 11}, bits
                                    // 0 and 1 get cells 10 and 11, and bits 2 and 3 get -1.
                                    if (item.TestReceiverCellNos.Count > 0 && item.TestReceiverCellNos.Count != spec.PinCount)
                                    {
                                        m_errors.AddError(
                                            "1149.6-2003 7.5.4.2r", item.LineNo,
                                            "Port vector {0} has a mismatch between the number of ports and the number of input cells defined",
                                            item.Port.Id.Name
                                        );
                                    }
                                    for (int i = 0; i < spec.PinCount; ++i)
                                    {
                                        SubscriptedPortId id = new SubscriptedPortId(spec.Name, vectorRange.From + i);
                                        port = m_data.Ports[id];
                                        if (port != null)
                                        {
                                            int receiverCell;
                                            if (i < item.TestReceiverCellNos.Count)
                                            {
                                                receiverCell = item.TestReceiverCellNos[i];
                                            }
                                            else
                                            {
                                                receiverCell = -1;
                                            }
                                            SetPortDot6Properties(port, portList, item, receiverCell);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one 1149.6 pin behaviour entry to a port. It marks the port as an AC pin,
        /// resolves the AC/DC select cell and the receiver cell by number, and copies the time
        /// constants and on-chip setting. In strict mode it also checks the port's role, pin type
        /// and time constants. The properties are applied even after an error has been reported.
        /// </summary>
        private void SetPortDot6Properties(Port port, Dot6PortList portList, Dot6PortItem portItem, int receiverCellNo)
        {
            // A scan port is reported on its own; the conditions below form a separate chain.
            if (Strict && port.Usage.HasFlag(PortUsage.ScanPort))
            {
                m_errors.AddError(
                    "1149.6-2003 7.5.4.2e", portItem.LineNo,
                    "Port {0} is a scan port", port.Id
                );
            }
            // Only the first matching condition of this chain is reported. The repeat-listing
            // warning, which also runs outside strict mode, is skipped when one of the strict
            // errors above it fires.
            if (Strict && port.Usage.HasFlag(PortUsage.Compliance))
            {
                m_errors.AddError(
                    "1149.6-2003 7.5.4.2e", portItem.LineNo,
                    "Port {0} is a compliance port", port.Id
                );
            }
            else if (Strict && port.Spec.Type == NCPinType.Linkage)
            {
                m_errors.AddError(
                    "1149.6-2003 7.5.4.2e", portItem.LineNo,
                    "Port {0} is a linkage port", port.Id
                );
            }
            else if (Strict && port.IsGroupedMinus)
            {
                m_errors.AddError(
                    "1149.6-2003 7.5.4.2j", portItem.LineNo,
                    "Port {0} is a grouped port and cannot appear in the AIO_Pin_Behaviour attribute", port.Id
                );
            }
            else if (port.IsACCell)
            {
                m_errors.AddWarning(
                    "1149.6-2003 7.5.4.2f", portItem.LineNo,
                    "Port {0} appears in the AIO_Pin_Behaviour attribute more than once", port.Id
                );
            }
            NCPinType pinType = port.Spec.Type;
            // The flag and the counter are updated unconditionally, so a second listing of the
            // same port finds IsACCell already true.
            port.IsACCell = true;
            ++m_acPinCount;
            // A negative number means no select cell. The cell that is found, or null, is stored
            // on the port before it is checked.
            int selectCell = portList.Properties.ACSelect;
            if (selectCell >= 0)
            {
                var cell = m_data.Cells[selectCell];
                port.ACSelectCell = cell;
                if (cell == null)
                {
                    m_errors.AddError(
                        "1149.6-2003 7.5.4.2h", portItem.LineNo,
                        "Port {0} has AC/DC select cell {1} that does not exist",
                        port.Id, portList.Properties.ACSelect
                    );
                }
                else if (cell.Function != NCCellFunction.InternalSelect)
                {
                    m_errors.AddError(
                        "1149.6-2003 7.5.4.2h", portItem.LineNo,
                        "Port {0} has AC/DC select cell of type {1}",
                        port.Id, port.ACSelectCell.Function
                    );
                }
                else
                {
                    // The select cell's safe value must be 0. A value of -1 is replaced by 0 on
                    // the cell entry itself. Any other value is an error, but only in strict mode.
                    switch (cell.SafeValue)
                    {
                        case 0:
                        {
                            break;
                        }
                        case -1:
                        {
                            cell.SafeValue = 0;
                            break;
                        }
                        default:
                        {
                            if (Strict)
                            {
                                m_errors.AddError(
                                    "1149.6-2003 7.5.4.2i", portItem.LineNo,
                                    "Port {0} has a AC/DC select cell but the cell has a safe bit value of {1}",
                                    port.Id, port.ACSelectCell.SafeValue
                                );
                            }
                            break;
                        }
                    }
                }
                // A select cell is accepted only on out, inout or buffer pins.
                if (
                    Strict
                    && pinType != NCPinType.Out
                    && pinType != NCPinType.InOut
                    && pinType != NCPinType.Buffer
                )
                {
                    m_errors.AddError(
                        "1149.6-2003 7.5.4.2g", portItem.LineNo,
                        "Port {0} has a AC/DC select cell but has a pin type of {1}",
                        port.Id, pinType
                    );
                }
            }
            if (Strict)
            {
                Dot6PortProperties props = portList.Properties;
                double? lp = props.LPConstant;
                double? hp = props.HPConstant;
                // A time constant that is present but equal to 0 is an error. Input and inout pins
                // need at least one of LP and HP, and every other pin type must have neither.
                if (lp != null && lp == 0)
                {
                    m_errors.AddError(
                        "1149.6-2003 7.5.4.2k", portItem.LineNo,
                        "Port {0} has an LP time constant of zero", port.Id
                    );
                }
                if (hp != null && hp == 0)
                {
                    m_errors.AddError(
                        "1149.6-2003 7.5.4.2k", portItem.LineNo,
                        "Port {0} has an HP time constant of zero", port.Id
                    );
                }
                switch (pinType)
                {
                    case NCPinType.In:
                    case NCPinType.InOut:
                    {
                        if (lp == null && hp == null)
                        {
                            m_errors.AddError(
                                "1149.6-2003 7.5.4.2l", portItem.LineNo,
                                "Port {0} is of type {1} but has neither an LP or HP time constant specified",
                                port.Id, pinType
                            );
                        }
                        break;
                    }
                    default:
                    {
                        if (lp != null || hp != null)
                        {
                            m_errors.AddError(
                                "1149.6-2003 7.5.4.2l", portItem.LineNo,
                                "Port {0} is of type {1} but has either an LP or HP time constant specified",
                                port.Id, pinType
                            );
                        }
                        break;
                    }
                }
            }
            // Missing time constants are stored as 0.
            port.LPtime = portList.Properties.LPConstant ?? 0;
            port.HPtime = portList.Properties.HPConstant ?? 0;
            port.OnChip = portList.Properties.OnChip;

            // A receiver number of -1 leaves SelectedACInputCell unchanged. Any other number is
            // looked up and stored, null included, before a missing cell is reported.
            if (receiverCellNo >= 0)
            {
                var cell = m_data.Cells[receiverCellNo];
                port.SelectedACInputCell = cell;
                if (cell == null)
                {
                    m_errors.AddError(
                        "1149.6-2003 7.5.4.2p", portItem.LineNo,
                        "Port {0} has an input cell {1} that does not exist",
                        port.Id, receiverCellNo
                    );
                }
            }
        }

        /// <summary>
        /// For 1149.6 files, EXTEST_PULSE and EXTEST_TRAIN get the boundary register length when
        /// present. When either is absent, a warning appears only if the file shows AC content: an
        /// "AC" output cell type, an entry in a pin behaviour list, or a positive pulse or train
        /// attribute. It relies on ProcessDot6Pins having run first.
        /// </summary>
        private void CheckDot6Instructions()
        {
            ParsedData data = m_data;
            if (data.Dot6)
            {
                NCJtagInstruction extestPulseInsn = data.Instructions["EXTEST_PULSE"];
                if (extestPulseInsn == null)
                {
                    if (m_havePinsWithAcType || m_acPinCount > 0 || m_data.ExtestPulseMinTime > 0 || m_data.ExtestPulseNumPulses > 0)
                    {
                        m_errors.AddWarning(
                            "1149.6-2003 5.3.1a", "No EXTEST_PULSE instruction defined.",
                            new object[0]
                        );
                    }
                }
                else
                {
                    data = m_data;
                    extestPulseInsn.DrLength = (uint)data.BoundaryLength;
                }

                NCJtagInstruction extestTrainInsn = m_data.Instructions["EXTEST_TRAIN"];
                if (extestTrainInsn == null)
                {
                    if (m_havePinsWithAcType || m_acPinCount > 0 || m_data.ExtestTrainMaxTime > 0 || m_data.ExtestTrainNumPulses > 0)
                    {
                        m_errors.AddWarning(
                            "1149.6-2003 5.4.1a", "No EXTEST_TRAIN instruction defined.",
                            new object[0]
                        );
                    }
                }
                else
                {
                    data = m_data;
                    extestTrainInsn.DrLength = (uint)data.BoundaryLength;
                }
            }

        }

        /// <summary>
        /// Checks the 1149.7 configuration register patterns. regs is read at indices 0 to 3, so it
        /// must hold at least four entries. CNFG0 is required. When CNFG0 has at least 9 bits, bit
        /// 8 and bits 9 to 11 decide what else must or must not be present.
        /// </summary>
        private void CheckDot7ConfigRegisters()
        {
            ParsedData data = m_data;
            if (data.Dot7 && data.Dot7ConfigRegisters != null)
            {
                // T0 is warned about, but the remaining checks still run.
                if (data.TapClass == Dot7Class.T0)
                {
                    m_errors.AddWarning(
                        "1149.7-2009 30.10.8.1.2a",
                        "The 1149.7 configuration register attributes are not valid in TAP class T0.",
                        new object[0]
                    );
                }
                Pattern[] regs = m_data.Dot7ConfigRegisters;
                Pattern configReg0 = regs[0];
                if (configReg0 == null)
                {
                    m_errors.AddError(
                        "1149.7-2009 30.10.8.1.2", "The CNFG0_REGISTER attribute is missing.",
                        new object[0]
                    );
                }
                else
                {
                    // Below 9 bits, bit 8 does not exist, and none of the bit checks run.
                    if (configReg0.Length >= 9)
                    {
                        if (PatternHelpers.IsMatchAt(configReg0, 8, false))
                        {
                            // The loop stops at the first bit from 12 upward that is not a fixed
                            // zero. Reaching 32 means all of bits 12 to 31 passed.
                            int i = 12;
                            while (i < 32 && PatternHelpers.IsMatchAt(regs[0], i, false))
                            {
                                i++;
                            }

                            if (i < 32)
                            {
                                m_errors.AddWarning(
                                    "1149.7-2009 30.10.8.1.2b", regs[0].LineNo,
                                    "If bit 8 of CNFG0_REGISTER is zero, then bits 12 to 32 must also be zero."
                                );
                            }
                        }
                        // Index 1 to 3 maps to bit 8 + index. For example, a set bit 10 makes
                        // CNFG2 required, while a clear bit 9 with CNFG1 present is an error
                        // reported on CNFG1's line.
                        for (int index = 1; index < 4; ++index)
                        {
                            int bitNo = index + 8;
                            if (PatternHelpers.IsMatchAt(regs[0], bitNo, true))
                            {
                                if (regs[index] == null)
                                {
                                    m_errors.AddError(
                                        "1149.7-2009 30.10.8.3.2", regs[0].LineNo,
                                        "The CNFG{0}_REGISTER attribute is missing.",
                                        index
                                    );
                                }
                            }
                            else if (regs[index] != null)
                            {
                                m_errors.AddError(
                                    "1149.7-2009 30.10.8.3.2", regs[index].LineNo,
                                    "The CNFG{0}_REGISTER attribute should only appear if bit {1} of CNFG0_REGISTER is set.",
                                    index, bitNo
                                );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Standard types take precedence over user types with the same name, compared
        /// case-insensitively. Returns null when neither set has the name.
        /// </summary>
        private NCCellType FindCellType(string name)
        {
            NCCellType type = m_cellTypes[name];
            if (type == null)
            {
                type = m_userCellTypes[name];
            }
            return type;
        }
    }
}
