/*
 * Models a logic component on a board: it ties a reference to a device type and footprint in an
 * LDD file, resolves them, and builds one NCLogicBlock per logic gate of the chosen pin-out. The
 * constructor registers ResolveLogicBlocks as a check. ResolveDeviceAndCheck looks up the device
 * type and pin-out and clears Resolved when either is missing. Instantiate then destroys any old
 * blocks and wires new ones to netlist pins and truth tables. Every error and warning goes into
 * one observable collection that observers join through Attach. The device can also be cloned,
 * deep-compared, hashed and written out as a preamble assignment line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Logic
{
    public class LogicDevice : Device, IWarningSuppressor, IDeepEquatable<LogicDevice>, IProjectFile
    {
        public MelmeliaFile Filename { get; }
        public LDDFile LDDFile { get; private set; }
        public string DeviceTypeKey { get; }
        public string FootPrintKey { get; }
        public LDDFileNamespace Namespace { get; set; }

        /// <summary>
        /// A new LogicFootPrint is built from FootPrintKey on every read; the result is only used
        /// for display text.
        /// </summary>
        public string FootPrintToString => new LogicFootPrint(FootPrintKey).ToString();
        /// <summary>
        /// Stays false until resolution has found a device type, and goes back to false when the
        /// lookup fails.
        /// </summary>
        public bool IsMultiDeviceLogic => m_deviceType?.IsMultiDeviceLogic ?? false;

        /// <summary>
        /// Blocks owned by this device. DetachLogicBlocks destroys them before the list is cleared,
        /// so any entry removed some other way would skip Destroy.
        /// </summary>
        private readonly List<NCLogicBlock> m_ncLogicBlocks = new List<NCLogicBlock>();
        /// <summary>
        /// ClearLogicBlockWarningsAndErrors empties this whole collection, not only the entries
        /// that came from blocks.
        /// </summary>
        private readonly ObservableErrorsAndWarnings m_errorsAndWarnings = new ObservableErrorsAndWarnings();
        /// <summary>
        /// Both lookups are null until ResolveDeviceAndCheck succeeds; Instantiate reads m_pinOut
        /// only while Resolved is true.
        /// </summary>
        private LogicDeviceType m_deviceType;
        private LogicPinOut m_pinOut;

        public LogicDevice(string reference, MelmeliaFile file, LDDFile lddFile, LDDFileNamespace ns, string typeKey, string footPrintKey)
            : base(reference, NCCompType.LOGIC)
        {
            // Namespace is the one constructor argument allowed to be null. The exception carries
            // no parameter name.
            if (file == null || lddFile == null || typeKey == null || footPrintKey == null)
            {
                throw new ArgumentNullException();
            }
            Namespace = ns;
            // The file is cloned so this device holds its own MelmeliaFile.
            Filename = file.Clone();
            LDDFile = lddFile;
            DeviceTypeKey = typeKey;
            FootPrintKey = footPrintKey;
            // Logic blocks are built through this check rather than directly in
            // ResolveDeviceAndCheck.
            m_allChecks.Add(new SimpleCheck(ResolveLogicBlocks));
        }

        public override void Detach()
        {
            // Blocks are destroyed first, while NCComponent and the board circuit are still
            // attached.
            DetachLogicBlocks();
            base.Detach();
        }

        protected override bool ResolveDeviceAndCheck()
        {
            // Resolution runs only once. When the device is already resolved, this returns true
            // without looking up the type or pin-out again.
            if (!Resolved)
            {
                base.ResolveDeviceAndCheck();
                if (Resolved)
                {
                    // When the LDD file failed to parse, the device is marked unresolved here
                    // without adding an error of its own.
                    if (LDDFile.ParseError.Value == null)
                    {
                        if (LDDFile.LogicDeviceTypes.ContainsKey(Namespace, DeviceTypeKey))
                        {
                            m_deviceType = LDDFile.LogicDeviceTypes[Namespace, DeviceTypeKey];
                        }
                        else
                        {
                            m_deviceType = null;
                        }

                        if (m_deviceType != null)
                        {
                            m_pinOut = m_deviceType.FindPinOut(FootPrintKey);
                        }
                        else
                        {
                            m_pinOut = null;
                        }

                        if (m_deviceType == null)
                        {
                            Error err = new Error(
                                $"Logic \"{DeviceTypeKey}\" (device {NCComponent.ToLink()}) not found in LDDFile {LDDFile.File.ProjectFileName}")
                            {
                                Screens = new[] { ScreenId.LOGIC },
                            };
                            m_errorsAndWarnings.Add(err);
                            Resolved = false;
                        }

                        // Checking Resolved keeps a missing device type from also producing a
                        // second, footprint error.
                        if (Resolved && m_pinOut == null)
                        {
                            Error err = new Error(
                                $"Footprint \"{FootPrintToString}\" (device {NCComponent.ToLink()}) not found in LDDFile {LDDFile.File.ProjectFileName}")
                            {
                                Screens = new[] { ScreenId.LOGIC },
                            };
                            m_errorsAndWarnings.Add(err);
                            Resolved = false;
                        }
                    }
                    else
                    {
                        Resolved = false;
                    }
                    // These are copied whenever base resolution succeeded, even if the type or
                    // footprint lookup has just failed.
                    NCComponent.ComponentType = Type;
                    NCComponent.SuppressWarnings = NoWarn;
                }
            }
            return Resolved;
        }

        public void ReplaceLDDFile(LDDFile replacement)
        {
            // Detaching first destroys blocks built from the old file before the new file is used
            // to resolve again.
            Detach();
            LDDFile = replacement;
            Resolve();
        }

        public override bool NoWarn
        {
            get => base.NoWarn;
            set
            {
                base.NoWarn = value;
                // NCComponent can be null before resolution; ResolveDeviceAndCheck copies NoWarn
                // onto it once it exists.
                if (NCComponent != null)
                {
                    NCComponent.SuppressWarnings = value;
                }
            }
        }

        private bool ResolveLogicBlocks()
        {
            // Adapts Instantiate to the bool-returning form that SimpleCheck takes.
            return Instantiate();
        }

        private void DetachLogicBlocks()
        {
            ClearLogicBlockWarningsAndErrors();
            foreach (NCLogicBlock logicBlock in m_ncLogicBlocks)
            {
                logicBlock.Destroy();
            }
            m_ncLogicBlocks.Clear();
        }

        private bool Instantiate()
        {
            // An unresolved device builds nothing and reports false through the check.
            if (Resolved)
            {
                DetachLogicBlocks();

                ClearLogicBlockWarningsAndErrors();

                // keep a track of how many logic blocks we successfully create
                int blocksCreated = 0;

                // intialise flag for tracking when logic blocks are found, but a missing pin causes a logic block setup to fail.
                // (this will generate an ogic exception, so we later need to distinguish between no gates existing and the gates existing but not consuming due to errors).
                bool missingInputOrMissingOutputErrorSet = false;

                // Gates are handled in pin-out order, and each one yields a warning, an error or a
                // block.
                foreach (LogicGate lg in m_pinOut.LogicGates)
                {
                    string name = lg.TruthTableKey;
                    IEnumerable<string> nodeNames = lg.Nodes;

                    // A gate whose nodes match neither a component pin nor a resolvable pin
                    // reference is skipped with a warning and is never built.
                    bool atLeastOnePinExists = CheckAtLeastOnePinExists(nodeNames);

                    if (!atLeastOnePinExists)
                    {
                        Warning warning = new Warning(WarningId.LogicGateNotFound, NCComponent.ToLink(),
                            nodeNames.StringJoin(", "));
                        warning.SetMainWarningSuppressor(this);
                        m_errorsAndWarnings.Add(warning);
                    }
                    else
                    {
                        // The truth table is looked up in the device type's namespace, not in this
                        // device's Namespace property.
                        NCTruthTable tt = LDDFile.TruthTables[m_deviceType.Namespace, name];
                        if (tt == null)
                        {
                            // Returning here abandons the remaining gates, and blocks already
                            // created stay in m_ncLogicBlocks.
                            return false; // if truthtable is not found the logiclibrary will have created an error
                        }
                        // An invalid table is reported but still passed to CreateNCLogicBlock,
                        // which may then fail on its own checks.
                        if (!tt.IsValid())
                        {
                            Error err = new Error(
                                $"The truthtable {name} ({LDDFile.File.FileName}) for device {ToLink()} is invalid. Please check your logic description.")
                            {
                                Screens = new List<ScreenId>() { ScreenId.LOGIC },
                            };
                            m_errorsAndWarnings.Add(err);
                        }
                        // The two counters go by ref, so every gate adds to the totals used in the
                        // summary below.
                        CreateNCLogicBlock(ref blocksCreated, ref missingInputOrMissingOutputErrorSet, lg, name, nodeNames, tt);
                    }
                }

                // Reached when the loop finished without any successful block.
                if (blocksCreated == 0)
                {
                    // The multi-gate summary applies only to pin-outs with two or more gates; zero
                    // or one gate takes the else branch.
                    if (m_pinOut.LogicGates.Count > 1)
                    {
                        // When no setup exception occurred, the per-gate warnings are dropped and
                        // replaced by the single summary error below.
                        if (!missingInputOrMissingOutputErrorSet)
                        {
                            ClearLogicBlockWarningsAndErrors();
                        }

                        Error err;
                        if (missingInputOrMissingOutputErrorSet)
                        {
                            err = new Error($"None of the logic blocks specified for device {NCComponent.ToLink()} (in file {LDDFile.File.ProjectFileName}) could be created, due to an invalid truth table.");
                        }
                        else
                        {
                            err = new Error($"None of the logic blocks specified for device {NCComponent.ToLink()} (in file {LDDFile.File.ProjectFileName}) could be created, due to pin(s) on all of them being missing from the netlist.");
                            err.AddDetail(new ErrorDetail(Location, "Consider categorising this device as IGNORE or UNFITTED", SuppressWarnings));
                        }

                        err.Screens = new[] { ScreenId.LOGIC };
                        m_errorsAndWarnings.Add(err);
                    }
                    else
                    {
                        Error err = new Error($"No logic gates were found for logic device {NCComponent.ToLink()} in file {LDDFile.File.ProjectFileName}.");
                        err.AddDetail(new ErrorDetail(Location, "No gates are defined - perhaps an empty footprint is selected?", SuppressWarnings));
                        m_errorsAndWarnings.Add(err);
                    }
                }
            }
            // Returns Resolved, so a device with no working blocks still passes the check; its
            // failures are reported only through m_errorsAndWarnings.
            return Resolved;
        }


        private void CreateNCLogicBlock(ref int blocksCreated, ref bool missingInputOrMissingOutputErrorSet, LogicGate lg, string name, IEnumerable<string> nodenames, NCTruthTable tt)
        {
            // The block is created on the board's circuit before it is known whether setup will
            // succeed; every failure path below calls Destroy on it.
            NCLogicBlock logicBlock = new NCLogicBlock(Board.NCBoard.Circuit);

            List<string> missingNodeNames = new List<string>();
            foreach (string nodename in nodenames)
            {
                // The component's own pins are tried first. Only gates marked multi-device fall
                // back to a pin reference resolved across the project.
                NCPin pin = NCComponent.Pins[nodename];
                if (pin == null && lg.IsMultiDeviceLogic)
                {
                    PinRef pinRef = GetResolvedPinRefFromNode(nodename);
                    pin = pinRef?.NCPin;
                }
                if (pin == null)
                {
                    missingNodeNames.Add(nodename);

                }
                // Null pins are added as well, so node positions in the block match positions in
                // nodenames. The ElementAt lookup further down depends on this.
                logicBlock.AddNode(pin);

            }
            // For example, a table with 3 pins against a gate with 4 nodes gives 3 != 4, so an
            // error is added and the block is discarded.
            if (tt.Pins.Count != logicBlock.Nodes.Count)
            {
                Error err = new Error($"{ToLink()} - Error assigning truth table {name}: \"Truth table has different number of pins to logic block\"")
                {
                    Screens = new[] { ScreenId.LOGIC }
                };
                m_errorsAndWarnings.Add(err);
                logicBlock.Destroy();
                return;
            }
            try
            {
                // A null result means every pin was set up; otherwise the list holds indices into
                // nodenames.
                List<int> missingTableIndices = logicBlock.SetTruthTable(tt);
                if (missingTableIndices == null)
                {
                    m_ncLogicBlocks.Add(logicBlock);
                    blocksCreated++;
                }
                else
                {
                    foreach (int index in missingTableIndices)
                    {
                        // Each index is turned back into its node name, giving one warning per
                        // missing pin.
                        Warning warning = new Warning(WarningId.LogicPinNotFound, "Pin", nodenames.ElementAt(index),
                            nodenames.StringJoin(","), this.ToLink());
                        warning.SetMainWarningSuppressor(this);
                        m_errorsAndWarnings.Add(warning);
                    }
                    logicBlock.Destroy();
                }
            }
            catch (InvalidOperationException)
            {
                // This warning names the nodes that found no pin in the lookup loop above.
                Warning warning = new Warning(WarningId.LogicPinNotFound, "Output pin(s)", missingNodeNames.StringJoin(","),
                    nodenames.StringJoin(","), this.ToLink());
                warning.SetMainWarningSuppressor(this);
                m_errorsAndWarnings.Add(warning);
                logicBlock.Destroy();
            }
            catch (LogicBlockSetupException lse)
            {
                // Tells Instantiate that at least one gate failed because of its truth table
                // setup, which selects the invalid truth table summary.
                missingInputOrMissingOutputErrorSet = true;
                // missing input or missing outputs
                // create error
                Error err = new Error(
                    $"{ToLink()} - Error assigning truth table {name}: {lse.Message}")
                {
                    Screens = new List<ScreenId>() { ScreenId.LOGIC }
                };
                m_errorsAndWarnings.Add(err);
                logicBlock.Destroy();
            }
        }

        /// <summary>
        /// Unlike CreateNCLogicBlock, this tries the pin-reference fallback for every gate,
        /// multi-device or not. With nodes "A" and "B", where A has no pin and B resolves as a pin
        /// reference, the result is true.
        /// </summary>
        private bool CheckAtLeastOnePinExists(IEnumerable<string> nodenames)
        {
            bool atLeastOnePinExists = false;
            foreach (string nodename in nodenames)
            {
                NCPin ncpin = NCComponent.Pins[nodename];
                if (ncpin != null)
                {
                    atLeastOnePinExists = true;
                    break;
                }
                // Parses and resolves the node name again here, so the same node is resolved a
                // second time when the block is built.
                if (GetResolvedPinRefFromNode(nodename) != null)
                {
                    atLeastOnePinExists = true;
                    break;
                }
            }
            return atLeastOnePinExists;
        }

        private PinRef GetResolvedPinRefFromNode(string nodename)
        {
            // Names that do not parse as a pin reference, or that do not resolve in the board's
            // project, give null.
            if (PinRef.TryParse(nodename, out var pinRef))
            {
                pinRef.Resolve(Board.Project);
                if (pinRef.Resolved)
                {
                    return pinRef;
                }
            }
            return null;
        }

        private void ClearLogicBlockWarningsAndErrors()
        {
            m_errorsAndWarnings.ClearAll();
        }

        public LogicDevice Clone()
        {
            // Only configuration is copied, and the constructor clones Filename again. The new
            // instance starts with an empty block list and no looked-up type or pin-out.
            return new LogicDevice(Reference, Filename, LDDFile, Namespace, DeviceTypeKey, FootPrintKey)
            {
                NoWarn = NoWarn,
                Note = Note,
                Board = Board,
                Location = Location
            };
        }

        public override bool DeepEquals(Device device)
        {
            return DeepEquals(device as LogicDevice);
        }

        public bool DeepEquals(LogicDevice other)
        {
            // Boards are compared by name, and two null boards count as equal. Filename, Note and
            // Location are not compared.
            return other != null
                   && Reference == other.Reference
                   && (Board == null || other.Board == null ? Board == null && other.Board == null : Board.Name == other.Board.Name)
                   && Equals(LDDFile, other.LDDFile)
                   && DeviceTypeKey == other.DeviceTypeKey
                   && FootPrintKey == other.FootPrintKey
                   && NoWarn == other.NoWarn
                   && Equals(Namespace, other.Namespace);
        }

        /// <summary>
        /// Hashes the same fields DeepEquals compares; a null Board adds nothing, matching the
        /// both-null case there.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                HashCode hash = new HashCode();
                hash.Add(Reference);
                if (Board != null)
                {
                    hash.Add(Board.Name);
                }
                hash.Add(LDDFile);
                hash.Add(DeviceTypeKey);
                hash.Add(FootPrintKey);
                hash.Add(NoWarn);
                hash.Add(Namespace);
                return hash.ToHashCode();
            }
        }

        /// <summary>
        /// IWarningSuppressor is served by NoWarn, so suppressing warnings on the device covers the
        /// warnings it adds itself.
        /// </summary>
        public bool SuppressWarnings => NoWarn;

        public override void Visit(IDeviceVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override bool Attach(IErrorAndWarningObserver observer)
        {
            // The observer joins this device's own collection before the base class attaches it.
            m_errorsAndWarnings.Attach(observer);
            return base.Attach(observer);
        }

        public void Accept(ProjectFileVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Writes the current information to a stream
        /// </summary>
        internal void Write(WriteContext writer, bool writeFullInfo)
        {
            // Builds one preamble line, for example U1 := "f.ldd" NAME := "ns.T" FOOTPRINT :=
            // "fp", NOWARN; with a null Namespace the name formats as ".T".
            StringBuilder LDDFileAssignment = new StringBuilder();

            LDDFileAssignment.Append(WriteContext.QuotePreambleName(Reference));
            LDDFileAssignment.AppendFormat(" := {0}", WriteContext.QuoteString(Filename.FileName));

            string type = string.Format("{0}.{1}", Namespace, DeviceTypeKey);
            LDDFileAssignment.AppendFormat(" NAME := {0}", WriteContext.QuoteString(type));

            if (FootPrintKey.Length > 0)
            {
                LDDFileAssignment.AppendFormat(" FOOTPRINT := {0}", WriteContext.QuoteString(FootPrintKey));
            }

            if (NoWarn)
            {
                LDDFileAssignment.Append(", NOWARN");
            }

            // The note is written only in full mode, and only when it is non-empty.
            if (writeFullInfo)
            {
                if (Note.Length > 0)
                {
                    LDDFileAssignment.AppendFormat(", NOTE := {0}", WriteContext.QuoteString(Note));
                }
            }

            LDDFileAssignment.Append(";");

            writer.WriteLine(LDDFileAssignment);
        }

        public override string ToString()
        {
            // Appends the file to the base text.
            return $"{base.ToString()} {Filename}";
        }
    }
}
