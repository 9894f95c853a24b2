/*
 * Binds one BSDL file, plus any package files, to a board component and keeps the parse result and
 * its errors in step with that component. Settings such as the default and AC instructions,
 * warning suppression and stuck handling are stored locally and pushed to the component once one
 * is attached. Assigning Component runs ApplyBsdlData, which parses through BsdlParser and
 * collects errors and warnings. Assigning null or calling Detach clears that state and releases
 * the component. Observers given to Attach receive the BSDL errors and the missing cell type
 * check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using MELMELIA.Bsdl;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;

using static MELMELIA.Errors.ToLinkExtensions;

#nullable enable

namespace MELMELIA.ProjectClasses
{
    public class JtagCore : IErrorAndWarningObservable
    {
        #region Constructors

        /// <summary>
        /// A field initializer cannot reference the instance method CheckMissingCellTypes, so that
        /// check is created here.
        /// </summary>
        public JtagCore(string name, bool withinMcd, MelmeliaFile bsdlFile, IIoContext boardIoContext)
        {
            Name = Guard.AgainstNull(name, nameof(name));
            WithinMcd = withinMcd;
            Filename = Guard.AgainstNull(bsdlFile, nameof(bsdlFile));
            m_ioContext = Guard.AgainstNull(boardIoContext, nameof(boardIoContext));

            m_checkMissingCellTypes = new SimpleErrorCheck(CheckMissingCellTypes);
        }

        /// <summary>
        /// Copies the settings and package list from other but not its component, so the copy stays
        /// unparsed until a component is assigned. A non-null name replaces the copied one.
        /// </summary>
        public JtagCore(JtagCore other, string? name = null)
            : this(name ?? other.Name, other.WithinMcd, other.Filename, other.m_ioContext)
        {
            m_defaultInstr = other.m_defaultInstr;
            InternalPulls = other.InternalPulls;
            ConnectPorts = other.ConnectPorts;
            AcInstruction = other.AcInstruction;
            AcMinTime = other.AcMinTime;
            AcMinPulses = other.AcMinPulses;
            Packages.AddRange(other.Packages);
        }

        /// <summary>
        /// Compares configuration only, not parse state or the attached component. Packages are
        /// compared with IsSameSet rather than position by position.
        /// </summary>
        public bool DeepEquals(JtagCore other)
        {
            if (other == null) return false;
            if (Name != other.Name)
                return false;
            if (!Filename.Equals(other.Filename))
                return false;
            if (InternalPulls != other.InternalPulls)
                return false;
            if (ConnectPorts != other.ConnectPorts)
                return false;
            if (m_defaultInstr != other.m_defaultInstr)
                return false;
            if (AcInstruction != other.AcInstruction)
                return false;
            if (IgnoreDot6Stuck != other.IgnoreDot6Stuck)
                return false;
            if (AcMinTime != other.AcMinTime)
                return false;
            if (AcMinPulses != other.AcMinPulses)
                return false;
            if (!Packages.IsSameSet(other.Packages))
                return false;
            return true;
        }

        #endregion

        private readonly SimpleErrorCheck m_bsdlParseCheck = new SimpleErrorCheck();
        private readonly ObservableErrorsAndWarnings m_bsdlErrorsAndWarnings = new ObservableErrorsAndWarnings();
        private readonly IIoContext m_ioContext;
        private bool m_noWarn;
        private NCComponent? m_component;
        private NCInstruction m_defaultInstr;
        private NCInstruction m_defaultAcInstr;
        private bool m_ignoreStuck;
        /// <summary>
        /// Evaluated through CheckMissingCellTypes; its Error is what observers see for missing
        /// cell types.
        /// </summary>
        private readonly SimpleErrorCheck m_checkMissingCellTypes;
        /// <summary>
        /// Filled from the parser only when a parse fails, and reset to empty on success.
        /// </summary>
        private string[] m_missingCellTypes = Array.Empty<string>();

        public readonly string Name;
        public MelmeliaFile Filename { get; }
        public bool BsdlFileParsed { get; private set; }
        public string AbsolutePath { get; private set; } = "";
        /// <summary>
        /// Yields the main file first, then each package in list order.
        /// </summary>
        public IEnumerable<MelmeliaFile> AllBsdlFiles
        {
            get
            {
                yield return Filename;
                foreach (var p in Packages)
                    yield return p;
            }
        }
        public List<MelmeliaFile> Packages { get; } = new List<MelmeliaFile>(0);
        /// <summary>
        /// This setter and the instruction and stuck setters below store the value and also update
        /// an attached component. With none attached, the stored value is applied when a component
        /// is assigned.
        /// </summary>
        public bool NoWarn
        {
            get => m_noWarn;
            set
            {
                m_noWarn = value;
                if (m_component != null)
                    m_component.SuppressWarnings = value;
            }
        }
        public bool InternalPulls { get; set; }
        public bool ConnectPorts { get; set; }
        public NCInstruction DefaultInstruction
        {
            get => m_defaultInstr;
            set
            {
                m_defaultInstr = value;
                if (m_component != null)
                    m_component.PreferredInstruction = value;
            }
        }
        /// <summary>
        /// Null while no component is attached.
        /// </summary>
        public uint? IdCode => m_component?.Bsdl.IdCode.Value;
        public uint? IdCodeMask => m_component?.Bsdl.IdCode.Mask;
        public bool IsAcComponent => m_component != null && m_component.Bsdl.IsACComponent;
        public NCInstruction AcInstruction
        {
            get => m_defaultAcInstr;
            set
            {
                m_defaultAcInstr = value;
                if (m_component != null)
                    m_component.Dot6TestInstruction = value;
            }
        }
        public bool IgnoreDot6Stuck
        {
            get => m_ignoreStuck;
            set
            {
                m_ignoreStuck = value;
                if (m_component != null)
                    m_component.IgnoreDot6Stuck = value;
            }
        }
        public uint AcMinTime { get; set; }
        public int AcMinPulses { get; set; }
        /// <summary>
        /// Setting a component binds it and reparses the BSDL file at once. Setting null clears the
        /// BSDL data from the old component before releasing it.
        /// </summary>
        public NCComponent? Component
        {
            get => m_component;
            internal set
            {
                if (value == null)
                {
                    ClearBsdlData();
                    m_component = null;
                }
                else
                {
                    m_component = value;
                    m_component.SuppressWarnings = NoWarn;
                    ApplyBsdlData();
                }
            }
        }
        internal bool WithinMcd { get; }

        internal void Detach() => ClearBsdlData();

        #region File parsing

        /// <summary>
        /// Requires an attached component, which the assert checks. Pushes the stored instruction
        /// and AC settings to the component, then parses.
        /// </summary>
        internal void ApplyBsdlData()
        {
            Trace.Assert(m_component != null);
            m_component.PreferredInstruction = m_defaultInstr;
            m_component.Dot6TestInstruction = AcInstruction;
            m_component.UserSpecifiedNumPulses = AcMinPulses;
            m_component.UserSpecifiedTestTime = AcMinTime;

            // Reset first, so the flag reads false during the whole parse and stays false if
            // parsing throws.
            BsdlFileParsed = false;
            BsdlFileParsed = ParseBsdl();
            // Applied only when set, and only after parsing, so a false value leaves the
            // component's own stuck setting untouched.
            if (IgnoreDot6Stuck)
                m_component.IgnoreDot6Stuck = true;
            // On a failed parse, the partial BSDL info is removed from the component.
            if (!BsdlFileParsed)
                m_component.ClearBSDLInfo();
        }

        /// <summary>
        /// Does nothing without a component. Otherwise it wipes the errors, the BSDL info and the
        /// boundary component flag, drops the component and clears the missing cell type error.
        /// </summary>
        private void ClearBsdlData()
        {
            if (m_component == null) return;
            m_bsdlErrorsAndWarnings.ClearAll();
            m_component.ClearBSDLInfo();
            m_component.ComponentType &= ~NCCompType.BoundaryComponent;
            m_component = null;
            m_checkMissingCellTypes.Error = null;
            BsdlFileParsed = false;
        }

        /// <summary>
        /// Check function for m_checkMissingCellTypes. With a component and at least one missing
        /// type, it sets an error listing the types separated by spaces (types A and B give "...:
        /// Missing cell types: A B") and returns false. Otherwise it clears the error.
        /// </summary>
        private bool CheckMissingCellTypes()
        {
            if (m_component != null && m_missingCellTypes.Length > 0)
            {
                m_checkMissingCellTypes.Error = new Error(ErrorCategory.MissingReferences,
                    $"{m_component.ToLink():c}: Missing cell types: {m_missingCellTypes.StringJoin(" ")}") { Screens = new[] { ScreenId.Cell } };
                return false;
            }
            m_checkMissingCellTypes.Error = null;
            return true;
        }

        /// <summary>
        /// Uses m_component unchecked, so it relies on ApplyBsdlData's assert. Returns true when
        /// the parser reported no errors.
        /// </summary>
        private bool ParseBsdl()
        {
            m_bsdlErrorsAndWarnings.ClearAll();
            m_component.ClearBSDLInfo();

            // An invalid project file name stops here, with one error and no parse attempt.
            if (!PathUtils.IsPathValid(Filename.ProjectFileName))
            {
                var error = new Error($"{Filename.ProjectFileName}: The filename is not valid") { Screens = new[] { ScreenId.Cell } };
                m_bsdlErrorsAndWarnings.Add(error);
                return false;
            }

            // The name is resolved against the IO root, then made relative to the context for the
            // parser. Cores within an MCD use the internal-only missing pin mode.
            var fullFilename = m_ioContext.Root.GetFullPath(Filename.ProjectFileName);
            var relFilename = m_ioContext.Relativise(fullFilename);
            var missingPinsOption = WithinMcd ? MissingPinsMode.CreateInternalOnly : MissingPinsMode.CreateIfNamed;
            var bsdlParser = new BsdlParser(m_ioContext, relFilename)
            {
                CreateMissingPins = missingPinsOption,
                Packages = CreatePackageList(),
                ErrorOptions = BsdlErrorOptions.ClearRegisters | BsdlErrorOptions.SetFadPinsToIn,
            };
            var res = bsdlParser.Parse(m_component);

            // AbsolutePath comes from a separate search by bare file name and is empty when that
            // search fails, whatever the parse result.
            if (BsdlSearch.Search(m_ioContext, Filename.FileName, out var foundDir))
                AbsolutePath = m_ioContext.GetFullPath(Path.Combine(foundDir, Filename.FileName));
            else
                AbsolutePath = "";

            if (res == false)
                m_missingCellTypes = bsdlParser.MissingCellTypes.ToArray();
            else
                m_missingCellTypes = Array.Empty<string>();

            // Runs after the list is updated, so the check reports the current parse.
            m_checkMissingCellTypes.Check();

            // Parser warnings are queued before its errors.
            foreach (var warning in bsdlParser.Warnings)
                m_bsdlErrorsAndWarnings.Add(warning);
            foreach (var error in bsdlParser.Errors)
                m_bsdlErrorsAndWarnings.Add(error);

            if (m_component.Bsdl.HasSegmentedBoundaryRegister)
            {
                // 8.10. The extended register lengths attribute
                // There shall be at most one contiguous range of cells that are members of the boundary register
                // for the default instruction specified for this device.
                m_bsdlErrorsAndWarnings.Add(new Error(new FileLocation(Filename.ProjectFileName),
                            $"The BSDL file is an 1149.1-2013 file that contains multiple boundary register segments, which is not supported by this version of MELMELIA."));
                res = false;
            }

            // A false result, including a segmented register, skips the default instruction
            // checks.
            if (res)
                CheckDefaultInstructions();

            // InternalPulls is pushed after parsing, whatever the outcome.
            m_component.InternalPulls = InternalPulls;

            return !bsdlParser.Errors.Any();
        }

        /// <summary>
        /// Each package is looked up by file name. When found, its full path is used; otherwise the
        /// bare name is passed as it is.
        /// </summary>
        private List<Package> CreatePackageList()
        {
            var packages = new List<Package>();
            foreach (var pkg in Packages)
            {
                if (BsdlSearch.Search(m_ioContext, pkg.FileName, out var dir))
                    packages.Add(new Package(Path.Combine(dir, pkg.FileName)));
                else
                    packages.Add(new Package(pkg.FileName));
            }
            return packages;
        }
        /// <summary>
        /// SampleAndPreload and Extest are exempt. Any other default instruction gets two separate
        /// checks: by name against the BSDL instruction list and by IsDefaultInstruction. It can
        /// therefore raise both errors.
        /// </summary>
        private void CheckDefaultInstructions()
        {
            if (DefaultInstruction != NCInstruction.SampleAndPreload && DefaultInstruction != NCInstruction.Extest)
            {
                if (!m_component.Bsdl.Instructions.Contains(DefaultInstruction.ToString()))
                {
                    var error = new Error($"Default Instruction {DefaultInstruction} for device {m_component.ToLink():c} is not defined in the BSDL file.")
                        { Screens = new[] { ScreenId.Cell } };
                    m_bsdlErrorsAndWarnings.Add(error);
                }
                if (!DefaultInstruction.IsDefaultInstruction())
                {
                    var error = new Error($"JTAG Instruction {DefaultInstruction} for device {m_component.ToLink():c} is not valid as a Default Instruction.")
                        { Screens = new[] { ScreenId.Cell } };
                    m_bsdlErrorsAndWarnings.Add(error);
                }
            }
        }
        #endregion

        #region Misc

        /// <summary>
        /// Shows "?" in place of the component name while none is attached.
        /// </summary>
        public override string ToString() => $"{Filename} ({(m_component == null ? "?" : m_component.DisplayName)})";

        /// <summary>
        /// Package files are resolved relative to the main BSDL file's path and share its IO
        /// context. Nothing is reparsed here; ParseBsdl reads the list on its next run.
        /// </summary>
        public void AddPackage(string filename)
            => Packages.Add(new MelmeliaFile(filename, Filename.FilePath, MelmeliaFileType.Package, Filename.IoContext));

        public void AddPackages(IEnumerable<string> packages)
        {
            foreach (var pkg in packages)
                AddPackage(pkg);
        }

        public void ClearPackages() => Packages.Clear();

        #endregion

        /// <summary>
        /// Hooks the observer to all three error sources. The returned value is that of the BSDL
        /// error collection alone.
        /// </summary>
        public bool Attach(IErrorAndWarningObserver observer)
        {
            m_checkMissingCellTypes.Attach(observer);
            m_bsdlParseCheck.Attach(observer);
            return m_bsdlErrorsAndWarnings.Attach(observer);
        }
    }
}
