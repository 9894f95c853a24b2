/*
 * Reads lines of the form 'net' ref-pin ref-pin ... and adds each pin to the quoted net. A
 * trailing '-' joins a line with the next, and lines starting with // are comments.
 */
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class MozaixImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            input.LineContinuationCharacter = '-';
            input.SkipBlankLines = true;
            input.CommentPattern = new Regex(@"^\/\/.*");

            foreach (var line in input.ReadAllLines())
            {
                var tokens = Regex.Split(line, @"\s+");
                if (tokens.Length == 0)
                {
                    continue;
                }

                var netToken = tokens[0];
                // The first token must be at least three characters long and wrapped in single
                // quotes, so an empty name '' is rejected.
                if (netToken.Length < 3 || netToken[0] != '\'' || netToken[netToken.Length - 1] != '\'')
                {
                    throw new NetListImportException(input);
                }

                var net = GetNet(netToken.Substring(1, netToken.Length - 2));
                for (int i = 1; i < tokens.Length; i++)
                {
                    // The split happens at the last '-' in the token, so U1-3 gives U1 and pin 3.
                    var (cptRef, pinNum) = RequireMatch(tokens[i], @"^(\S+)-(\S+)");
                    CreatePin(net, cptRef, pinNum);
                }
            }
        }
    }
}
