/*
 * A shared, read-only palette for the controls: link and highlight colours, text greys, a yellow,
 * a highlight background, test-outcome fills and a schematic text colour.
 */
using System.Drawing;


namespace MELMELIA.Controls {
    public static class MelmeliaColours {

        public static readonly Color Yellow = Color.FromArgb(255, 200, 0);
        public static readonly Color Hyperlink = ColorTranslator.FromHtml("#FF7E00");
        public static readonly Color HighlightLink = ColorTranslator.FromHtml("#FFE201");
        public static readonly Color GreyText = Color.FromArgb(127, 127, 127);
        public static readonly Color DarkGreyText = ColorTranslator.FromHtml("#666666");

        /// <summary>
        /// There is one fill per test outcome: passed, failed, stopped and mixed.
        /// </summary>
        public static readonly Color TestPassedGreen = Color.FromArgb(204, 255, 153);
        public static readonly Color TestFailedRed = Color.FromArgb(255, 128, 128);
        public static readonly Color TestStoppedGrey = Color.FromArgb(201, 201, 201);
        public static readonly Color TestMixedOrange = Color.FromArgb(255, 204, 102);
        public static readonly Color SchematicTextCyan = Color.Cyan;
        public static readonly Color HighlightBackground = ColorTranslator.FromHtml("#45A2EC");

    }
}
