/*
 * Writes a project's circuit description file. The file holds a comment header, a "CIRCUIT NAME"
 * block of preamble sections and the project code, and the writer also produces the side files the
 * project refers to. PreambleSectionGenerators lazily yields one writer delegate per section in a
 * fixed order, and the result is handed to WriteContext.WriteSections. Writing a board section
 * also writes that board's own file, and may give the board a new unique file name and add it to
 * the project's file list. An IOException from the JTAG chain section is stored in a field and
 * rethrown only after the code and the additional files have been written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.ConnectionTest;
using MELMELIA.IO;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.ProjectClasses.Writing
{
    /// <summary>
    /// Writes the circuit file for the project passed to the constructor; each private section
    /// method reads from that project and writes into the given WriteContext.
    /// </summary>
    internal class CircuitFileWriter
    {
        private readonly Project m_project;
        /// <summary>
        /// Set by WriteJtagChain when chain writing fails, so the remaining sections, code and side
        /// files are still produced before Write rethrows it.
        /// </summary>
        private IOException m_pinmapFileWriteException;

        public CircuitFileWriter(Project project)
        {
            m_project = project;
        }
        
        /// <summary>
        /// Ensures the target directory exists, then passes the private Write overload as a
        /// callback to WriteContext.WriteProjectFile; trimTrailingWhitespace is used only by
        /// WriteCode.
        /// </summary>
        public void Write(string directory, string filename, bool trimTrailingWhitespace = false)
        {
            // Directory.CreateDirectory also creates any missing parent directories, and the call
            // is wrapped by IoHelpers.WrapIoExceptions with a null second argument.
            IoHelpers.WrapIoExceptions(() =>
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }, null);

            WriteContext.WriteProjectFile(directory, filename, writer => Write(writer, trimTrailingWhitespace));
        }
        
        /// <summary>
        /// The steps run in a fixed order: header comment, circuit name, indented preamble sections
        /// closed by "END;", project code, then MCD and external-board files, and finally any
        /// deferred chain exception.
        /// </summary>
        private void Write(WriteContext writer, bool trimTrailingWhitespace)
        {
            writer.WriteCommentHeader(m_project.Note);

            writer.WriteLine("CIRCUIT NAME := {0}", WriteContext.QuoteString(m_project.Name));
            writer.BlankLine();

            // Sections are indented one level inside the CIRCUIT block; the indent must be
            // decreased before the closing "END;" so the code that follows starts at the outer
            // level.
            writer.IncreaseIndent();

            writer.WriteSections(PreambleSectionGenerators());
            writer.DecreaseIndent();
            writer.WriteLine("END;");
            writer.WriteCode(m_project, trimTrailingWhitespace);
            WriteAdditionalFiles(writer);

            // The stored exception is raised only here, after everything else has been written, so
            // a chain failure still leaves a complete circuit file on disk.
            if (m_pinmapFileWriteException != null)
            {
                m_pinmapFileWriteException.Rethrow();
            }
        }

        /// <summary>
        /// The compatibility version is written as its unsigned numeric value, with the enum's name
        /// in a trailing comment; the AUTHOR line is omitted when Author is null.
        /// </summary>
        private void WriteHeader(WriteContext writer)
        {
            writer.WriteLine("COMPAT_VERSION := {0}; // {1}", (uint)m_project.CircuitCompatVersion,
                m_project.CircuitCompatVersion);

            if (m_project.Author != null)
            {
                writer.WriteLine("AUTHOR := {0};", WriteContext.QuoteString(m_project.Author));
            }
        }

        private void WriteConnections(WriteContext writer)
        {
            writer.WriteLine("// Inter-board connections");
            ConnectionListWriter connectionListWriter = new ConnectionListWriter(m_project);
            connectionListWriter.Write(writer);
        }

        /// <summary>
        /// Only IOException is caught and deferred; any other exception from ChainWriter propagates
        /// out of the section loop at once.
        /// </summary>
        private void WriteJtagChain(WriteContext writer)
        {
            try
            {
                ChainWriter chainWriter = new ChainWriter(m_project.Chain);
                chainWriter.Write(writer);
            }
            catch (IOException e)
            {
                m_pinmapFileWriteException = e;
            }
        }

        /// <summary>
        /// ConnTest takes priority over NetTest; when both are null, this always-yielded section
        /// writes nothing.
        /// </summary>
        private void WriteConnTest(WriteContext writer)
        {
            if (m_project.ConnectionTest.ConnTest != null)
            {
                WriteConnTestParams(writer);
            }
            else if (m_project.ConnectionTest.NetTest != null)
            {
                WriteNetTestParams(writer);
            }
        }

        /// <summary>
        /// MAX_NETS, INDIRECT and ONE_WAY are always written, while the remaining keys appear only
        /// when a setting differs from the default the reader assumes. For DOT6, disabled writes
        /// FALSE, while enabled with a positive override time writes TRUE plus DOT6TIME. When
        /// enabled with a time of zero or less, no DOT6 line is written.
        /// </summary>
        private void WriteConnTestParams(WriteContext writer)
        {
            ConnTestConfig cfg = m_project.ConnectionTest.ConnTest;

            writer.WriteLine("// Normal Connection Test");
            writer.WriteLine("CONNTEST");
            writer.IncreaseIndent();
            writer.WriteLine("TEST := CONNTEST;");

            writer.WriteLine($"MAX_NETS := {cfg.MaxNets};");
            writer.WriteLine("INDIRECT := " + (cfg.CheckAllNets ? "ALL" : "CONNECTION") + ";");
            writer.WriteLine("ONE_WAY := " + (cfg.OneWayShorts ? "TRUE" : "FALSE") + ";");
            if (!cfg.EnableDot6)
            {
                writer.WriteLine("DOT6ENABLE := FALSE;");
            }

            if (cfg.EnableDot6 && cfg.Dot6OverrideTime > 0)
            {
                writer.WriteLine("DOT6ENABLE := TRUE;");
                writer.WriteLine($"DOT6TIME := {cfg.Dot6OverrideTime};");
            }

            if (!cfg.EnableLogicTesting)
            {
                writer.WriteLine("LOGICENABLE := FALSE;");
            }

            if (cfg.InterScanDelayTcks != 0)
            {
                writer.WriteLine($"INTERSCAN_DELAY := {cfg.InterScanDelayTcks};");
            }

            if (!cfg.EnableExternalPinLogicTesting)
            {
                writer.WriteLine("EXTERNAL_LOGICTEST := FALSE;");
            }

            if (cfg.EnableIctAccessOnlyLogicTesting)
            {
                writer.WriteLine("ALL_EXTERNAL_LOGICTEST := TRUE;");
            }

            if (!cfg.CheckInterboardShorts)
            {
                writer.WriteLine("CHECK_INTERBOARD_SHORTS := FALSE;");
            }

            // FULL_OUTPUT is written as the enum's integer value, and only when the decision is
            // not Default.
            if (cfg.OutputFullData != ConditionalDecision.Default)
            {
                writer.WriteLine($"FULL_OUTPUT := {(int)cfg.OutputFullData};");
            }

            if (cfg.ForceComCtrlDifferentialSignals)
            {
                writer.WriteLine("COMCTRL_DIFF_FORCED := TRUE;");
            }

            if (cfg.IgnoreShortsOnUnconnectedPins)
            {
                writer.WriteLine("IGNORE_SINGLE_PIN_SHORT := TRUE;");
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        /// <summary>
        /// Writes the debug net test block; for example BeginState HiZ and EndState High give
        /// "FORMAT := DISABLE TO HIGH;". SEED is written only when Random is set.
        /// </summary>
        private void WriteNetTestParams(WriteContext writer)
        {
            NetTestConfig cfg = m_project.ConnectionTest.NetTest;

            writer.WriteLine("// Debug Connection Test");
            writer.WriteLine("CONNTEST");
            writer.IncreaseIndent();
            writer.WriteLine("TEST := NET_TEST;");
            writer.WriteLine("FORMAT := " + GetStateString(cfg.BeginState) + " TO " +
                             GetStateString(cfg.EndState) + ";");
            writer.WriteLine("DIRECTION := " + (cfg.Forwards ? "FORWARDS" : "BACKWARDS") + ";");
            writer.WriteLine("WAIT := " + (cfg.Wait ? "TRUE" : "FALSE") + ";");
            writer.WriteLine("RANDOM := " + (cfg.Random ? "TRUE" : "FALSE") + ";");

            if (cfg.Random)
            {
                writer.WriteLine($"SEED := {cfg.Seed};");
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        /// <summary>
        /// HiZ maps to DISABLE; any value other than HiZ, Low or High falls back to LOW, the same
        /// as Low.
        /// </summary>
        private static string GetStateString(DriveValue state)
        {
            switch (state)
            {
                case DriveValue.HiZ:
                    return "DISABLE";
                case DriveValue.Low:
                    return "LOW";
                case DriveValue.High:
                    return "HIGH";
                default:
                    return "LOW";
            }
        }

        private void WriteTestList(WriteContext writer)
        {
            TestListWriter writerTestList = new TestListWriter(m_project.TestList);
            writerTestList.Write(writer);
        }

        /// <summary>
        /// Reuses a TestListWriter over the project's test list to emit just the single
        /// BoardInitialisationTest group inside the BOARD_INIT_LIST block.
        /// </summary>
        private void WriteBoardInitialisation(WriteContext writer)
        {
            writer.WriteLine("BOARD_INIT_LIST");
            writer.IncreaseIndent();
            TestListWriter writerTestList = new TestListWriter(m_project.TestList);
            writerTestList.WriteTestGroup(writer, m_project.BoardInitialisationTest);
            writer.DecreaseIndent();
            writer.WriteLine("END;"); //BOARD_INIT_LIST
        }
        
        private void WriteIncludeFiles(WriteContext writer)
        {
            writer.WriteLine("// Additional files");
            writer.WriteLine("FILES");
            writer.IncreaseIndent();
            // Each include file name is quoted and written on its own line ending in a semicolon.
            foreach (MelmeliaFile file in m_project.IncludeFiles)
            {
                writer.WriteLine("{0};", WriteContext.QuoteString(file.FileName));
            }

            writer.DecreaseIndent();
            writer.WriteLine("END;");
        }

        private void WriteLibraryFiles(WriteContext writer)
        {
            writer.WriteLibraryFiles(m_project.LibraryFiles);
        }

        /// <summary>
        /// Writes the board's reference block in the circuit file and then the board's own file
        /// into the circuit writer's directory. A board without a file name first gets a generated
        /// unique one, which is added to the project's Files before the FILENAME line uses it.
        /// </summary>
        private void WriteBoard(WriteContext circuitWriter, Board board)
        {
            circuitWriter.WriteLine("BOARD NAME := {0}", WriteContext.QuoteString(board.Name));
            circuitWriter.IncreaseIndent();
            if (board.Filename == null)
            {
                GenerateUniqueBoardFileName(circuitWriter, board);

                m_project.Files.Add(board.Filename);
            }

            circuitWriter.WriteLine("FILENAME := {0};", WriteContext.QuoteString((string)board.Filename));

            circuitWriter.DecreaseIndent();
            circuitWriter.WriteLine("END; // End of board {0}", board.Name);
            
            BoardFileWriter boardWriter = new BoardFileWriter(board);

            boardWriter.Write(circuitWriter.DirectoryName, board.Filename.FileName);
        }

        /// <summary>
        /// Builds "Board-" plus the board name, replaces invalid path characters with '_', and
        /// appends ".xje". It then adds a numeric suffix until no file exists at the location the
        /// board will be written to, and stores the result as an XjeBoard file created through the
        /// writer's context.
        /// </summary>
        private void GenerateUniqueBoardFileName(WriteContext circuitWriter, Board board)
        {
            string boardFilename = ("Board-" + board.Name);
            boardFilename = PathUtils.ReplaceInvalidChars(boardFilename, '_');
            string relativeBoardFilename = boardFilename + ".xje";

            // A board without its own Io uses the project's Io. Its Io counts as inside the
            // project when it is the same Io or when the candidate file's full path lies under the
            // project's base directory.
            var boardIo = board.Io ?? m_project.Io;
            var isBoardIoWithinProjectIo = boardIo.Equals(m_project.Io) ||
                                           PathUtils.IsContainedWithin(m_project.Io.BaseDir, boardIo.GetFullPath(relativeBoardFilename));

            bool FileExistsInWritingLocation(string filename) => File.Exists(GetFullPathToWriteLocation(filename));

            // For boards inside the project, the path relative to the project is re-rooted under
            // the circuit writer's directory, so the existence check looks where the file will
            // actually be written. Otherwise the board Io's own full path is used.
            string GetFullPathToWriteLocation(string filename)
            {
                var fullyQualifiedPath = boardIo.GetFullPath(filename);
                if (isBoardIoWithinProjectIo)
                {
                    return Path.Combine(circuitWriter.DirectoryName, boardIo.GetPathRelativeToProject(fullyQualifiedPath));
                }
                
                return boardIo.GetFullPath(filename);
            }

            // Suffixes start at 1: if "Board-Main.xje" exists the next try is "Board-Main_1.xje",
            // then "Board-Main_2.xje", and so on until a free name is found.
            int appendix = 1;
            while (FileExistsInWritingLocation(relativeBoardFilename))
            {
                relativeBoardFilename = $"{boardFilename}_{appendix}.xje";
                appendix++;
            }

            // The chosen full path is made relative to the circuit writer before being registered
            // with the context as a board file.
            var fullnameBoardFile = circuitWriter.Relativise(GetFullPathToWriteLocation(relativeBoardFilename));
            board.Filename = circuitWriter.Context.CreateFile(fullnameBoardFile, MelmeliaFileType.XjeBoard);
        }
        
        /// <summary>
        /// BOARD_TYPE is always written from the type's ToString(). FILENAME is written only for a
        /// non-empty config file name, and the flags only when they differ from their defaults.
        /// </summary>
        private void WriteExternalBoard(WriteContext writer, ExternalBoard board)
        {
            writer.WriteLine("EXTERNAL_BOARD NAME := " + WriteContext.QuoteString(board.Name));
            writer.IncreaseIndent();

            writer.WriteLine("BOARD_TYPE := " + WriteContext.QuoteString(board.Type.ToString()) + ";");
            if (!string.IsNullOrEmpty(board.ConfigFileName))
            {
                writer.WriteLine("FILENAME := " + WriteContext.QuoteString(board.ConfigFileName) + ";");
            }

            if (!board.Enabled)
            {
                writer.WriteLine("USE_IN_XJEASE := FALSE;");
            }

            if (!board.UseInConnTest)
            {
                writer.WriteLine("USE_IN_CONNTEST := FALSE;");
            }

            if (board.AllowSettingsOverride)
            {
                writer.WriteLine("ALLOW_SETTINGS_OVERRIDE := TRUE;");
            }

            if (board.ShowDebugOutput)
            {
                writer.WriteLine("SHOW_DEBUG_OUTPUT := TRUE;");
            }

            writer.DecreaseIndent();
            writer.WriteLine("END; // End of board {0}", board.Name);
        }

        /// <summary>
        /// MCD files are written first, then each external board writes its own extra files into
        /// the circuit file's directory.
        /// </summary>
        private void WriteAdditionalFiles(WriteContext writer)
        {
            WriteMcdFiles(writer);
            foreach (ExternalBoard board in m_project.ExternalBoards)
            {
                board.WriteAdditionalFiles(writer.DirectoryName);
            }
        }

        private void WriteMcdFiles(WriteContext projectContext)
        {
            // Gathers the root and variant MCD files of every board; Distinct removes equal
            // entries shared by several boards, so each is written once.
            IEnumerable<McdFile> mcdFiles = m_project.Boards.SelectMany(b => MELMELIA.ProjectClasses.Variants.BoardExtensions.GetRootAndVariantMcdFiles(b)).Distinct();
            foreach (McdFile file in mcdFiles)
            {
                McdFileWriter writer = new McdFileWriter(file);
                writer.Write(projectContext.DirectoryName);
            }
        }

        private void WriteDeselectedRootProfiles(WriteContext projectContext)
        {
            projectContext.WriteLine("//Deselected root profiles");
            projectContext.WriteLine("DESELECTED_ROOT_PROFILES LIST");
            projectContext.IncreaseIndent();
            // Profiles are sorted case-insensitively with the invariant culture, so the output
            // order does not depend on the order in which they are stored.
            foreach (string root in m_project.DeselectedRootProfiles.OrderBy(d => d, StringComparer.InvariantCultureIgnoreCase))
            {
                projectContext.WriteLine(WriteContext.QuoteString(root) + ";");
            }
            projectContext.DecreaseIndent();
            projectContext.WriteLine("END;");
        }

        /// <summary>
        /// Each variant's block nests a SELECTED_PROFILES list inside it. Every IncreaseIndent is
        /// paired with a DecreaseIndent before its matching "END;", so the indentation returns to
        /// the outer level after the list.
        /// </summary>
        private void WriteVariants(WriteContext projectContext)
        {
            projectContext.WriteLine("// project variants");
            projectContext.WriteLine("VARIANTS LIST");
            projectContext.IncreaseIndent();
            foreach (Variant variant in m_project.Variants.OrderBy(v => v.Name, StringComparer.InvariantCultureIgnoreCase))
            {
                projectContext.WriteLine("VARIANT NAME := " + WriteContext.QuoteString(variant.Name));
                projectContext.BlankLine();
                projectContext.IncreaseIndent();
                projectContext.WriteLine("SELECTED_PROFILES");
                projectContext.IncreaseIndent();
                foreach (string profile in variant.Profiles.OrderBy(p => p, StringComparer.InvariantCultureIgnoreCase))
                {
                    projectContext.WriteLine(WriteContext.QuoteString(profile));
                }

                projectContext.DecreaseIndent();
                projectContext.WriteLine("END;");

                // A variant's connection overrides are written only when it has at least one,
                // using the same ConnectionListWriter format as the project-wide connections.
                if (variant.InterboardConnectionVariations.Any())
                {
                    projectContext.BlankLine();
                    ConnectionListWriter writer =
                        new ConnectionListWriter(variant.InterboardConnectionVariations.Select(v => v.Connection));
                    writer.Write(projectContext);
                }
                projectContext.DecreaseIndent();
                projectContext.WriteLine("END;");
            }
            projectContext.DecreaseIndent();
            projectContext.WriteLine("END;");
        }
        
        /// <summary>
        /// An iterator, so each condition is checked only when WriteSections reaches it during
        /// enumeration. Header, JTAG chain and connection test sections are always yielded; the
        /// others appear only when the project has content for them.
        /// </summary>
        private IEnumerable<PreambleSectionWriter> PreambleSectionGenerators()
        {
            yield return WriteHeader;

            foreach (Board board in m_project.Boards)
            {
                // A foreach loop variable is a fresh variable on each iteration, so each lambda
                // writes its own board rather than the last one.
                yield return w => WriteBoard(w, board);
            }

            foreach (ExternalBoard board in m_project.ExternalBoards)
            {
                yield return w => WriteExternalBoard(w, board);
            }

            if (m_project.InterBoardConnections.Any())
            {
                yield return WriteConnections;
            }

            yield return WriteJtagChain;
            yield return WriteConnTest;

            if (m_project.TestList.Count > 0)
            {
                yield return WriteTestList;
            }

            if (m_project.BoardInitialisationTest != null)
            {
                yield return WriteBoardInitialisation;
            }

            if (m_project.IncludeFiles.Count > 0)
            {
                yield return WriteIncludeFiles;
            }

            if (m_project.LibraryFiles.Any())
            {
                yield return WriteLibraryFiles;
            }

            if (m_project.Variants.Any())
            {
                yield return WriteVariants;
            }

            if (m_project.DeselectedRootProfiles.Any())
            {
                yield return WriteDeselectedRootProfiles;
            }
        }
    }
}
