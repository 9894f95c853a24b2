/*
 * Holds an editable font description and converts it to and from a font id through
 * SchDataFontManager. The constructor and the Id setter fill every field from the spec of an id.
 * The other setters change only the local fields, and reading Id asks the manager for the id of
 * the current combination on each access.
 */
using Melnotro.Sch.DataModel.FontManager;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public class FontDetails
    {
        private int fontSize;

        private int fontRotation;

        private bool fontUnderline;

        private bool fontItalic;

        private bool fontBold;

        private bool fontStrikeOut;

        private string fontName = string.Empty;

        /// <summary>
        /// Because GetFontID runs on every read, the id follows edits made through Size, Name and
        /// the style properties.
        /// </summary>
        public int Id
        {
            get
            {
                return SchDataFontManager.Instance.GetFontID(fontSize, fontRotation, fontUnderline, fontItalic, fontBold, fontStrikeOut, fontName);
            }
            set
            {
                // Overwrites all seven fields at once, which discards any earlier edits.
                SchDataFontManager.Instance.GetFontSpec(value, ref fontSize, ref fontRotation, ref fontUnderline, ref fontItalic, ref fontBold, ref fontStrikeOut, ref fontName);
            }
        }

        public int Size
        {
            get
            {
                return fontSize;
            }
            set
            {
                fontSize = value;
            }
        }

        /// <summary>
        /// Rotation is stored as an int and cast to TRotationBy90 on read, so the getter returns
        /// whatever number the font spec held.
        /// </summary>
        public TRotationBy90 Rotation
        {
            get
            {
                return (TRotationBy90)fontRotation;
            }
            set
            {
                fontRotation = (int)value;
            }
        }

        public bool Underline
        {
            get
            {
                return fontUnderline;
            }
            set
            {
                fontUnderline = value;
            }
        }

        public bool Italic
        {
            get
            {
                return fontItalic;
            }
            set
            {
                fontItalic = value;
            }
        }

        public bool Bold
        {
            get
            {
                return fontBold;
            }
            set
            {
                fontBold = value;
            }
        }

        public bool StrikeOut
        {
            get
            {
                return fontStrikeOut;
            }
            set
            {
                fontStrikeOut = value;
            }
        }

        public string Name
        {
            get
            {
                return fontName;
            }
            set
            {
                fontName = value;
            }
        }

        /// <summary>
        /// The instance starts as an exact copy of the spec for fontId. Reading Id before any edit
        /// asks the manager for that same combination again.
        /// </summary>
        public FontDetails(int fontId)
        {
            SchDataFontManager.Instance.GetFontSpec(fontId, ref fontSize, ref fontRotation, ref fontUnderline, ref fontItalic, ref fontBold, ref fontStrikeOut, ref fontName);
        }
    }
}
