/*
 * Lists the four kinds of source the lexer can be set to read.
 */
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Preamble
{
    internal enum LexerMode
    {
        Project,
        Board,
        DeviceFile,
        Mcd
    }
}
