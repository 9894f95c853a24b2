/*
 * Turns a board file into a Board object. Parse first registers the project's LDD files, then
 * pushes a START_BOARD token so that the base parser's ParseCore reads the stream as a board. It
 * then copies the collected errors onto the resulting board. Connections stays empty until Parse
 * succeeds.
 */
using System.Collections.Generic;
using System.Diagnostics;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Logic;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Preamble.Parser;

namespace MELMELIA.XJEase.Preamble
{
internal class BoardFileParser : CircuitFileParser
{
    private readonly List<IConnectionListItem> m_connections = new List<IConnectionListItem>();


    public IEnumerable<IConnectionListItem> Connections => m_connections;


    public BoardFileParser(
        CircuitFileState fileState,
        string filename,
        System.IO.Stream stream)
        : base(fileState, filename, stream, LexerMode.Board)
    {
    }


    public Board Parse()
    {
        foreach (var ldd in Project.LDDFiles)
        {
            LddFiles.Add(ldd.File, ldd);
        }

        // The start token is pushed before ParseCore runs, so it is the first token read and makes
        // the parser take the board branch.
        m_lexer.PushToken(new LexVal { Value = PreambleToken.START_BOARD });
        ParseCore(true);

        Trace.Assert(CurrentBoard != null);
        // Errors whose Failure flag is set become hard errors and all others become soft errors,
        // so a board's ParseFailed state follows from what gets added here.
        foreach (var error in Errors)
        {
            if (error.Failure)
            {
                CurrentBoard.AddHardError(error.Error);
            }
            else
            {
                CurrentBoard.AddSoftError(error.Error);
            }
        }

        // When parsing failed, no connections are kept for the board, and Connections yields
        // nothing.
        if (!CurrentBoard.ParseFailed)
        {
            m_connections.AddRange(BoardConnections[CurrentBoard]);
        }

        return CurrentBoard;
    }
}
}
