/*
 * Named unit direction vectors, in which Up is (0, 1) and Down is (0, -1); the properties are
 * settable, so a change made by any caller is seen everywhere.
 */
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Implementation.Extensions
{
    public static class Vectors
    {
        public static Vector Down { get; set; } = new Vector(0, -1);

        public static Vector Empty { get; set; } = new Vector(0, 0);

        public static Vector Left { get; set; } = new Vector(-1, 0);

        public static Vector Right { get; set; } = new Vector(1, 0);

        public static Vector Up { get; set; } = new Vector(0, 1);
    }
}
