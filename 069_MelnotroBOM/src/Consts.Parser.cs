using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM
{
    // Character classes of the BOM expression (filter) language.
    public static partial class Consts
    {
        /// <summary>Characters that make up symbolic operators such as "=", "!=", ">=".</summary>
        public static readonly ISet<char> OperatorCharSet = new HashSet<char>("=!<>");

        /// <summary>Characters that open and close a quoted constant.</summary>
        public static readonly ISet<char> QuoteCharSet = new HashSet<char>("'\"");

        /// <summary>Characters that make up word operators such as "Not".</summary>
        public static readonly ISet<char> AlphaOperatorCharSet = new HashSet<char>(Letters);

        /// <summary>Characters of unquoted constants and function names.</summary>
        public static readonly ISet<char> IdentifierCharSet = new HashSet<char>(Letters + Digits + "_.-");

        /// <summary>Characters allowed in a property name between '[' and ']'.</summary>
        public static readonly ISet<char> PropertyCharSet =
            new HashSet<char>(Enumerable.Range(' ', '~' - ' ' + 1).Select(c => (char)c).Where(c => c != '[' && c != ']'));

        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        private const string Digits = "0123456789";
    }
}
