/*
 * Holds the specification of one managed font, its native family handle and its export flag. Size
 * and rotation of -1, a null name and IntPtr.Zero mark unset values.
 */
using System;

namespace Melnotro.Sch.DataModel.FontManager.Types
{
    public class SchDataFontInfo
    {
        public SchDataFontInfo()
        {
            Name = null;
            Rotation = -1;
            Size = -1;
            Italic = false;
            Bold = false;
            UnderLine = false;
            StrikeOut = false;
            GPFontFamily = IntPtr.Zero;
            SaveFlag = false;
        }

        public string Name { get; set; }
        public int Rotation { get; set; }
        public int Size { get; set; }
        public bool Italic { get; set; }
        public bool Bold { get; set; }
        public bool UnderLine { get; set; }
        public bool StrikeOut { get; set; }
        public IntPtr GPFontFamily { get; set; }
        /// <summary>
        /// Set by SetSaveFlag and cleared by ResetSaveFlags. Only flagged fonts get numbered
        /// out-ids.
        /// </summary>
        public bool SaveFlag { get; set; }
    }
}
