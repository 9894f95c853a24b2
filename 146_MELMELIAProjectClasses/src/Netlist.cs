/*
 * Represents a board's netlist file and its parse results. The format is identified at
 * construction. Parse resets earlier results, runs the format's parser into the given board, keeps
 * its warnings, BOM data, auxiliary files and source file, and records any parse failure. The
 * nested check then reports the first problem found as the single error observers see, checking in
 * this order: missing file, invalid path, unreadable file, invalid format, then parse failure.
 */
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetList;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    public class Netlist : IPreambleItem, IErrorAndWarningObservable, IProjectFile
    {
        public MelmeliaFile Filename { get; }

        public NetListFormat Format { get; }
        public string FormatDescription { get; private set; }
        public bool IsGenerated { get; set; }

        public bool ContainsBomInfo { get; private set; }

        public System.Collections.Generic.IEnumerable<MelmeliaFile> AuxiliaryFiles { get; private set; } = System.Linq.Enumerable.Empty<MelmeliaFile>();
        public NetlistBomData BomData { get; private set; } = NetlistBomData.Null;
        public ArgumentCollection Arguments { get; set; }
        public FileLocation Location { get; set; }

        private Board m_board;
        private readonly Netlist.NetListCheck m_check;
        private readonly MultipleWarningContainer m_warnings = new MultipleWarningContainer();
        /// <summary>
        /// Set when identification or parsing fails; Parse clears it before each attempt.
        /// </summary>
        private MELMELIA.Errors.Error m_parseError;

        internal Board Board
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => m_board;
            set
            {
                m_board = value;
                // The value must not be null; the check runs at once only when the board asks for
                // checks.
                if (m_board.DoChecks)
                    Check();
            }
        }
        internal MELMELIA.Errors.Error NetListError => m_check?.Error;
        internal bool IsOriginalFormat => Format.IsOriginal();
        public MelmeliaFile OriginalFilename { get; private set; }
        internal bool ParseFailed => m_parseError != null;

        /// <summary>
        /// Each access creates a new instance with no file, whose check reports that no netlist is
        /// specified.
        /// </summary>
        public static Netlist Null => new Netlist(null);

        public Netlist(MelmeliaFile filename)
        {
            m_check = new NetListCheck(this);
            Filename = filename;

            // Without a file the format stays at its default and is never identified.
            if (filename == null)
                return;

            Format = IdentifyFormat();
        }

        private NetListFormat IdentifyFormat()
        {
            try
            {
                // Only IOException is caught, giving the Invalid format and a stored error; other
                // exceptions propagate.
                return Identifier.Identify(Filename);
            }
            catch (System.IO.IOException)
            {
                m_parseError = new MELMELIA.Errors.Error(Location, $"{Filename}: Could not identify the netlist format");
                return NetListFormat.Invalid;
            }
        }

        public void Parse(NCBoard board)
        {
            // The error, warnings, BOM flag and auxiliary files from an earlier parse are cleared
            // before parsing again.
            m_parseError = null;
            m_warnings.Clear();
            ContainsBomInfo = false;
            AuxiliaryFiles = System.Linq.Enumerable.Empty<MelmeliaFile>();

            // With no file or an unparseable format the parser is skipped and only the check runs.
            if (Filename == null || !Format.IsParseable())
            {
                Check();
                return;
            }

            using (var parser = Format.CreateParser())
            {
                if (Arguments != null)
                    parser.Arguments = Arguments;

                try
                {
                    parser.Parse(Filename.ProjectIoContext, Filename.ProjectFileName, board);

                    m_warnings.AddRange(parser.ProjectWarnings);
                    // The BOM flag is true whenever the parser returns anything other than
                    // NetlistBomData.Null.
                    ContainsBomInfo = !(parser.BomData == NetlistBomData.Null);
                    BomData = parser.BomData;
                    AuxiliaryFiles = parser.AuxiliaryFiles;

                    if (parser.SourcePath != null)
                    {
                        // A source path reported by the parser becomes a source file relative to
                        // the netlist's own IO context.
                        OriginalFilename = GetOriginalFilename(parser.SourcePath);
                    }
                }
                catch (ParseException err)
                {
                    // Must copy err.Location to preserve FileName and LineNumber, because err is a ref
                    var location = Location;
                    // Locations combine: if the parse error has none, this netlist's location is
                    // used; if this netlist has none, the error's is used; otherwise the error's
                    // location becomes a sub-location of this one.
                    if (!err.Location.IsEmpty)
                    {
                        if (location.IsEmpty)
                            location = err.Location;
                        else
                            location = location.WithSubLocation(err.Location);
                    }
                    m_parseError = new MELMELIA.Errors.Error(location, $"{err.Message}");
                }
                finally
                {
                    // The description is taken from the parser even when parsing threw.
                    FormatDescription = parser.FormatDescription;
                }
            }

            Check();
        }

        private MelmeliaFile GetOriginalFilename(string relativeSourcePath)
        {
            var netlistFilename = Filename;
            var fileContext = netlistFilename.IoContext;
            var fileDir = fileContext.GetIoContext(netlistFilename.FileName);
            var fullSourcePath = fileDir.GetFullPath(relativeSourcePath);
            var relativeToRoot = fileContext.Relativise(fullSourcePath);

            return fileContext.CreateFile(relativeToRoot, MelmeliaFileType.Source);
        }

        public void SetFormatDesc(string formatDesc)
        {
            FormatDescription = formatDesc;
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            var result = m_check.Attach(observer);
            // The non-short-circuit &= still attaches the warnings when attaching the check
            // returned false.
            result &= m_warnings.Attach(observer);

            return result;
        }

        internal void Detach()
        {
            // Only the check's error and the warnings are cleared; a stored parse error survives
            // until the next Parse and is reported again by the next Check.
            m_check.Error = null;
            m_warnings.Clear();
        }

        internal void Check() => m_check.Check();

        public override string ToString()
        {
            // Falls back to the format name, giving for example "desc: file" when a file is set.
            var description = FormatDescription ?? Format.ToString();

            if (Filename == null)
                return description;

            return $"{description}: {Filename}";
        }

        public bool DeepEquals(Netlist other)
        {
            if (other == null)
                return false;

            if (Filename != other.Filename)
                return false;

            if (Format != other.Format)
                return false;

            // Arguments are compared after sorting copies, so order does not matter; one side null
            // and the other set counts as unequal.
            if (Arguments != null && other.Arguments != null)
            {
                var lhs = new System.Collections.Generic.List<ArgumentPair>(Arguments);
                var rhs = new System.Collections.Generic.List<ArgumentPair>(other.Arguments);

                lhs.Sort();
                rhs.Sort();

                return System.Linq.Enumerable.SequenceEqual(lhs, rhs);
            }
            else if (Arguments == null && other.Arguments == null)
            {
                return true;
            }

            return false;
        }

        public void Accept(ProjectFileVisitor visitor)
        {
            visitor.Visit(this);
        }

        private class NetListCheck : ErrorCheck
        {
            private readonly Netlist m_parent;

            public NetListCheck(Netlist parent)
            {
                m_parent = parent;
            }

            public override bool Check()
            {
                // Most messages carry a "Board name: " prefix once a board is set; the
                // invalid-path message starts with the filename instead.
                var boardNamePrefix = "";
                if (m_parent.Board != null)
                    boardNamePrefix = "Board " + m_parent.Board.Name + ": ";

                var newError = GetError(boardNamePrefix);

                if (newError == null)
                {
                    Error = null;
                    return true;
                }

                // Errors are tagged for the netlist screen.
                newError.Screens = new[] { ScreenId.NetListScreen };
                Error = newError;

                return false;
            }

            private MELMELIA.Errors.Error GetError(string boardNamePrefix)
            {
                var filename = m_parent.Filename;

                if (filename == null)
                {
                    return new MELMELIA.Errors.Error(ErrorCategory.FatalError, m_parent.Location, $"{boardNamePrefix}No netlist specified");
                }

                if (!PathUtils.IsPathValid(filename))
                {
                    return new MELMELIA.Errors.Error(ErrorCategory.FatalError, m_parent.Location, $"{filename}: The filename is not valid");
                }

                // The file must be readable through its own IO context.
                if (!filename.IoContext.Access(filename, AccessMode.ReadFlags, true))
                {
                    return new MELMELIA.Errors.Error(ErrorCategory.FatalError, m_parent.Location, $"{boardNamePrefix}Netlist \"{filename}\" not found");
                } 

                if (m_parent.Format == NetListFormat.Invalid)
                {
                    return new MELMELIA.Errors.Error(ErrorCategory.FatalError, m_parent.Location, $"{boardNamePrefix}Netlist \"{filename}\" is invalid");
                }

                // A parse failure is reported only when every file check before it passed.
                if (m_parent.ParseFailed && m_parent.m_parseError != null)
                {
                    return m_parent.m_parseError;
                }

                return null;
            }
        }
    }
}
