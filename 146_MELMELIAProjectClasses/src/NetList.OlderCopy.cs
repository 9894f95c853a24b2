/*
 * Holds one board's netlist file and its parse result. SetFile identifies the format and creates
 * the project file, then Parse runs a format-specific parser into an NCBoard and records BOM data,
 * the source path, the format description and any parse error. The nested NetListCheck turns the
 * first failing condition into an Error for attached observers. Parse always ends in Check, and
 * setting Board reruns it when the board's DoChecks is set, so the error follows the latest state.
 * Write emits the NETLIST assignment line, and DeepEquals compares file, format and arguments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using MELMELIA.NetList;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses
{
    public class NetList : IPreambleItem, IErrorAndWarningObservable
    {
        /// <summary>
        /// Created before anything else in the constructor so that Check, Attach and Detach can be
        /// used from construction on; it holds the current error.
        /// </summary>
        private readonly NetListCheck m_check;

        private NetListFormat m_format = NetListFormat.Invalid;
        private Board m_board;
        private NCBoard m_ncboard;
        private MelmeliaFile m_file;
        private Error m_parseError;
        private string m_formatDesc;
        /// <summary>
        /// Stored exactly as the parser reported it; the getter resolves it against the netlist's
        /// directory. Reset to null whenever a new file is set.
        /// </summary>
        private string m_cachedNetlistOriginalPath = null;

        /// <summary>
        /// Setting a board reruns the check when the board's DoChecks is true, so the error message
        /// gains the "Board name: " prefix.
        /// </summary>
        internal Board Board { [DebuggerStepThrough] get { return m_board; } set { m_board = value; if (m_board.DoChecks) Check(); } }

        public MelmeliaFile Filename { get { return m_file; } }


        public NetListFormat Format { get { return m_format; } }

        /// <summary>
        /// A free-form description of the netlist format
        /// </summary>
        public string FormatDescription
        {
            get { return m_formatDesc; }
        }

        /// <summary>
        /// Obtain the netlist BOM data
        /// </summary>
        public NetlistBomData BomData { get; private set; } = NetlistBomData.Null;

        /// <summary>
        /// Query whether the parsed netlist enclosed BOM information
        /// </summary>
        public bool ContainsBomInfo { get; private set; }


        internal Error NetListError { get { return m_check?.Error; } }
        internal bool IsOriginalFormat { get { return m_format.IsOriginal(); } }
        /// <summary>
        /// True when SetFile could not identify the format or the last Parse threw a
        /// ParseException; Parse clears the error before parsing.
        /// </summary>
        internal bool ParseFailed { get { return m_parseError != null; } }

        /// <summary>
        /// The source path reported by the parser, relative to the project
        /// </summary>
        public string CachedNetlistOriginalPath
        {
            get
            {
                if (m_cachedNetlistOriginalPath == null)
                {
                    return null;
                }

                // Takes the parser's path as relative to the netlist file's own directory,
                // canonicalises the joined absolute path, then re-expresses it relative to the
                // project through the IO context.
                BaseIoContext io = m_file.ProjectIoContext;
                string absolutePath = PathUtils.Canonicalise(Path.Combine(
                    Path.GetDirectoryName(io.GetFullPath(m_file.ProjectFileName)), m_cachedNetlistOriginalPath));
                return io.Relativise(absolutePath);
            }
        }

        public NetList(IIoContext ioContext)
        {
            // The check object must exist before SetFile runs in the chained constructor.
            m_check = new NetListCheck(this);
            Io = ioContext;
            m_cachedNetlistOriginalPath = null;
        }

        public NetList(IIoContext ioContext, string filename) : this(ioContext)
        {
            SetFile(filename);
        }

        //Public methods.
        public void SetFile(string filename)
        {
            m_cachedNetlistOriginalPath = null;

            try
            {
                // Identify runs even for a null or empty name. An IOException leaves the format
                // Invalid and records an error at this netlist's Location.
                m_format = Identifier.Identify(Io, filename);
            }
            catch (IOException)
            {
                m_parseError = new Error(Location, "{0}: Could not identify the netlist format", filename);
                m_format = NetListFormat.Invalid;
            }

            // An empty name clears the file, which makes the check report "No netlist specified";
            // the format found above is still kept.
            if (string.IsNullOrEmpty(filename))
            {
                m_file = null;
                return;
            }

            m_file = Io.CreateFile(filename, MelmeliaFileType.Netlist);
        }

        public void Parse(NCBoard board)
        {
            m_parseError = null;
            ContainsBomInfo = false;

            // With no file or a format that is not parseable, parsing is skipped but Check still
            // runs below.
            if (m_file != null && m_format.IsParseable())
            {
                using (INetListParser parser = m_format.CreateParser())
                {
                    // Arguments are handed over only when set, so otherwise the parser keeps its
                    // own.
                    if (Arguments != null)
                    {
                        parser.Arguments = Arguments;
                    }

                    // Recorded before parsing, so the board is remembered even if the parse
                    // throws.
                    m_ncboard = board;

                    try
                    {
                        parser.Parse(Io, m_file.FileName, board);

                        // Cache the original path reported by the parser.
                        m_cachedNetlistOriginalPath = parser.SourcePath;
                        // NetlistBomData.Null is the "no BOM" sentinel. Both BOM fields are
                        // assigned only after a successful parse, while ContainsBomInfo was
                        // already reset to false above.
                        ContainsBomInfo = parser.BomData != NetlistBomData.Null;

                        BomData = parser.BomData;
                    }
                    catch (ParseException e)
                    {
                        // Index into file is not known at this point, so use possibly empty location extracted from the
                        // exception
                        var errorlocation = Location;
                        // If the exception has no location, the netlist's own is kept. If only the
                        // netlist's location is empty, the exception's is used. Otherwise the
                        // exception's location is nested as a sub-location of the netlist's.
                        if (!e.Location.IsEmpty)
                        {
                            errorlocation = errorlocation.IsEmpty
                                ? e.Location
                                : errorlocation.WithSubLocation(e.Location);
                        }

                        m_parseError = new Error(errorlocation, e.Message);
                    }
                    finally
                    {
                        // Runs in finally, so the description is captured even when parsing fails.
                        m_formatDesc = parser.FormatDescription;
                    }
                }
            }

            Check();
        }

        public void SetFormatDesc(string formatDesc)
        {
            m_formatDesc = formatDesc;
        }

        /// <summary>
        /// Remove ourselves from the current Board so we don't throw errors on subsequent saves.
        /// </summary>
        internal void Detach()
        {
            // Clears only the error, so a detached netlist stops reporting it; the file and board
            // stay set.
            m_check.Error = null;
        }

        internal void Check()
        {
            m_check.Check();
        }

        internal void Write(WriteContext writer)
        {
            var sb = new StringBuilder();
            var project = Board.Project;

            // When the cast yields null, no line is written at all.
            string stringName = (string)m_file;
            if (stringName != null)
            {
                sb.Append("NETLIST := " + WriteContext.QuoteString(stringName));
                // An Invalid format writes just the quoted name and ";". An original format
                // appends ", " and its output name. A Dynamic format with arguments A:=1 and B:=2
                // appends " (A := 1, B := 2)" before the ";".
                if (Format != NetListFormat.Invalid)
                {
                    if (Format.IsOriginal())
                    {
                        sb.Append(", ").Append(OutputFormatAttribute.ToString(Format));
                    }

                    if (Format == NetListFormat.Dynamic && Arguments != null && Arguments.Count > 0)
                    {
                        sb.Append(" (").Append(Arguments.Select(a => $"{a.Key} := {a.Value}").StringJoin(", ")).Append(")");
                    }
                }

                sb.Append(";");
                writer.WriteLine(sb.ToString());
            }
        }

        public override string ToString()
        {
            // The parser's free-form description is preferred over the enum name.
            String formatString = m_formatDesc ?? Format.ToString();

            if (m_file != null)
            {
                return $"{formatString}: {m_file}";
            }

            return formatString;
        }

        public bool DeepEquals(NetList other)
        {
            if (other == null)
            {
                return false;
            }

            if (!PathUtils.PathsEqual((string)Filename, (string)other.Filename))
            {
                return false;
            }

            if (Format != other.Format)
            {
                return false;
            }

            // Sorting copies makes the comparison independent of argument order without reordering
            // either object's collection. If exactly one side has null arguments, the method
            // returns false.
            if (Arguments != null && other.Arguments != null)
            {
                var otherArgsSorted = new List<ArgumentPair>(other.Arguments);
                var thisArgsSorted = new List<ArgumentPair>(Arguments);

                // Sort argument pairs by key on copies of each list to allow order-insensitive comparison
                otherArgsSorted.Sort();
                thisArgsSorted.Sort();

                return otherArgsSorted.SequenceEqual(thisArgsSorted);
            }

            if (Arguments == null && other.Arguments == null)
            {
                return true;
            }

            return false;
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            return m_check.Attach(observer);
        }

        public ArgumentCollection Arguments { get; set; }
        public FileLocation Location { get; set; }
        public IIoContext Io { get; }


        private class NetListCheck : ErrorCheck
        {
            private readonly NetList m_parent;

            public NetListCheck(NetList parent)
            {
                m_parent = parent;
            }

            /// <summary>
            /// With a board named X, messages start "Board X: ". Any error found is tagged for the
            /// Netlist screen.
            /// </summary>
            public override bool Check()
            {
                string boardNamePrefix = "";
                if (m_parent.Board != null)
                    boardNamePrefix = "Board " + m_parent.Board.Name + ": ";

                Error error = GetError(boardNamePrefix);
                if (error == null)
                {
                    Error = null;
                    return true;
                }

                error.Screens = new[] { ScreenId.Netlist };
                Error = error;
                return false;
            }

            /// <summary>
            /// Conditions are tested in order and the first match wins: no file, invalid filename,
            /// file not found, invalid format, then the stored parse error. The first four are
            /// Info-category errors at the netlist's Location.
            /// </summary>
            private Error GetError(string boardNamePrefix)
            {
                MelmeliaFile file = m_parent.Filename;
                if (file == null)
                {
                    return new Error(ErrorCategory.Info, m_parent.Location, "{0}No netlist specified", boardNamePrefix);
                }
                if (!PathUtils.IsFileNameValid((string)file))
                {
                    return new Error(ErrorCategory.Info, m_parent.Location, "{0}: The filename is not valid", file);
                }
                if (!m_parent.Io.Access((string)file, AccessMode.Exists, true))
                {
                    return new Error(ErrorCategory.Info, m_parent.Location, "{0}Netlist \"{1}\" not found", boardNamePrefix, file);
                }
                if (m_parent.Format == NetListFormat.Invalid)
                {
                    return new Error(ErrorCategory.Info, m_parent.Location, "{0}Netlist \"{1}\" is invalid", boardNamePrefix, file);
                }
                if (m_parent.ParseFailed && m_parent.m_parseError != null)
                {
                    return m_parent.m_parseError;
                }

                return null;
            }
        }
    }
}
