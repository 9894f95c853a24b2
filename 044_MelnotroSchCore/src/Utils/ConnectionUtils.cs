/*
 * Two kinds of helpers: one decides whether a connection falls inside a blanket, and the others
 * turn an index into a letter or split a designator into its text prefix and trailing number.
 */
using System;
using Melnotro.Sch.Core.Design;

namespace Melnotro.Sch.Core.Utils
{
    public static class ConnectionUtils
    {
        /// <summary>
        /// Net labels are checked first and junctions second. Ids that dataProvider does not
        /// resolve to a NetLabel are skipped, and junctions without a pin never count. A connection
        /// with neither kind of object inside the blanket gives false.
        /// </summary>
        public static bool IsConnectionPartOfBlanket(Connection connection, Blanket blanket, Func<Layer2Id, CoreObject> dataProvider)
        {
            foreach (var netLabelId in connection.GetNetLabelsIds())
            {
                if (dataProvider(netLabelId) is NetLabel netLabel && blanket.IsPointPartOfBlanket(netLabel.Location))
                {
                    return true;
                }
            }

            foreach (var junction in connection.GetJunctions())
            {
                if (junction.HasPin() && blanket.IsPointPartOfBlanket(junction.Location))
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// 0 gives "A" and 1 gives "B". Values of 26 or more continue past "Z" into the following
        /// character codes.
        /// </summary>
        public static string GetIndexInAlphanumericForm(int index)
        {
            const int offset = 'A';
            var character = (char)(offset + index);
            return character.ToString();
        }

        /// <summary>
        /// Scans backwards over digits that end before the last suffixLength characters. "R12"
        /// gives ["R", "12"]. "R12A" with suffixLength 1 gives ["R", "12A"], so the suffix stays in
        /// the second part. "R" gives ["R", ""], and null or empty gives two empty strings.
        /// </summary>
        public static string[] GetDesignatorPrefixAndIndex(string designator, int suffixLength = 0)
        {
            if (string.IsNullOrEmpty(designator))
            {
                return new[] { string.Empty, string.Empty };
            }
            int i = designator.Length - suffixLength;
            while (i > 0 && char.IsDigit(designator[i - 1]))
            {
                i--;
            }
            return new[] { designator.Substring(0, i), designator.Substring(i) };
        }
    }
}
