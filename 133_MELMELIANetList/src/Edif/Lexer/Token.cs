/*
 * Immutable lexer token pairing its name string with an EdifToken code.
 */
namespace MELMELIA.NetList.Edif.Lexer
{
    internal readonly struct Token
    {
        public Token(string name, EdifToken code)
        {
            Name = name;
            Code = code;
        }

        public string Name { get; }
        public EdifToken Code { get; }
    }
}
