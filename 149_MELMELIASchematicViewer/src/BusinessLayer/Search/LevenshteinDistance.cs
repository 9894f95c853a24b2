/*
 * Computes edit distance with a full table, where cell [i,j] holds the fewest single-character
 * inserts, deletes or substitutions turning the first i characters of first into the first j of
 * second.
 */
using System.Linq;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    internal static class LevenshteinDistance
    {
        public static int GetDistance(string first, string second)
        {
            int Minimum(int[] nums) => nums.Min();

            var matrix = new int[first.Length + 1, second.Length + 1];

            // Edge cells cost i or j edits against an empty prefix; [0,0] keeps its default zero.
            for (var i = 1; i < first.Length + 1; i++)
                matrix[i, 0] = i;

            for (var j = 1; j < second.Length + 1; j++)
                matrix[0, j] = j;

            for (var i = 1; i < first.Length + 1; i++)
            {
                for (var j = 1; j < second.Length + 1; j++)
                {
                    var distance = first[i - 1] == second[j - 1] ? 0 : 1;

                    matrix[i, j] = Minimum(new[] {
                        matrix[i-1, j] + 1,
                        matrix[i, j-1] + 1,
                        matrix[i-1, j-1] + distance
                    });
                }
            }

            // "cat" versus "cut" yields 1.
            return matrix[first.Length, second.Length];
        }
    }
}
