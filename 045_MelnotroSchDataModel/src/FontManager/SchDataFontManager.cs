/*
 * Keeps one process-wide table of distinct font specifications. Each font is identified by a
 * 1-based id equal to its list position plus one. A spec lookup reuses an entry that matches it,
 * with the name compared ignoring case, and otherwise appends a new entry, up to 1000 entries.
 * InitializeData must run first with an event handler: it finalizes any earlier state, gives the
 * handler to the handle cache, resets the in-translator and registers two default 10-point Times
 * New Roman fonts. The handler creates and destroys the native font families, while
 * SchDataFontCache serves per-screen-size font handles. For saving, fonts are flagged with
 * SetSaveFlag and SetupTranslatorTableForExportToFile numbers the flagged ones into the
 * out-translator; reads map file ids back through FontIdTranslator.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.FontManager.Types;
using Rt_Schematic;
using RT_SchDataModel;
using rt_basic;

namespace Melnotro.Sch.DataModel.FontManager
{
    public class SchDataFontManager : ISchDataFontManager, ISch_FontManager, ISch_FontManager2
    {
        /// <summary>
        /// Built by the first access to Instance and then kept for the life of the process.
        /// </summary>
        private static SchDataFontManager manager;
        /// <summary>
        /// Upper bound on the font list and the size of each translator table, so valid ids run
        /// from 1 to 1000.
        /// </summary>
        internal const int CMaxFontCount = 1000;
        /// <summary>
        /// Guards fontInfoList: lookups take the reader lock, while appending and clearing take the
        /// writer lock.
        /// </summary>
        private readonly System.Threading.ReaderWriterLock locker;
        /// <summary>
        /// Index i holds font id i + 1. Entries are only appended, or cleared all together by
        /// FinalizeData, so an id keeps its meaning until then.
        /// </summary>
        private readonly System.Collections.Generic.List<SchDataFontInfo> fontInfoList;
        private readonly SchDataFontCache fontCache;
        /// <summary>
        /// Indexed by font id minus one, it holds the id each font is given when written out.
        /// </summary>
        private readonly int[] outFontIdTranslator;
        /// <summary>
        /// Stays -1 until SetDefaultValues registers the default fonts.
        /// </summary>
        private int defaultHorizontalSysFontId = -1;
        private int defaultVerticalSysFontId = -1;
        /// <summary>
        /// Null until InitializeData runs. Without it, new font families are IntPtr.Zero and
        /// negative sizes are not normalized.
        /// </summary>
        private ISchDataFontManagerEventHandler eventHandler;

        public static SchDataFontManager Instance
        {
            get { return manager ?? (manager = CreateFontManager()); }
        }

        public FontIdTranslator FontIdInTranslator { get; }

        /// <summary>
        /// Runs the constructor on a thread-pool task and blocks until it finishes, so the instance
        /// is built on another thread. Task.Wait rethrows a constructor exception wrapped in an
        /// AggregateException.
        /// </summary>
        private static SchDataFontManager CreateFontManager()
        {
            SchDataFontManager result = null;
            var task = new Task(() => { result = new SchDataFontManager(); });
            task.Start();
            task.Wait();
            return result;
        }

        private SchDataFontManager()
        {
            locker = new System.Threading.ReaderWriterLock();
            fontInfoList = new System.Collections.Generic.List<SchDataFontInfo>();
            fontCache = new SchDataFontCache();
            FontIdInTranslator = new FontIdTranslator();
            // Every slot is zero until ResetSaveFlags or SetFontIDOutTranslator writes to it.
            outFontIdTranslator = new int[CMaxFontCount];
        }

        /// <summary>
        /// A null handler throws before any state changes. FinalizeData runs first so fonts from an
        /// earlier initialization are released through the old handler.
        /// </summary>
        public void InitializeData(ISchDataFontManagerEventHandler argEventHandler)
        {
            if (argEventHandler == null)
            {
                throw new System.ArgumentNullException();
            }

            FinalizeData();
            eventHandler = argEventHandler;
            fontCache.InitializeData(argEventHandler);
            // Must follow the handler assignment, because the default fonts get their families
            // through CreateFontFamily, which needs eventHandler.
            SetDefaultValues();
        }

        /// <summary>
        /// Families are destroyed while the writer lock is held. The list is cleared in finally
        /// even if a destroy callback throws. The handler is cleared last because DestroyFontFamily
        /// and the cache both need it.
        /// </summary>
        public void FinalizeData()
        {
            locker.AcquireWriterLock(-1);
            try
            {
                foreach (var item in fontInfoList)
                {
                    DestroyFontFamily(item.GPFontFamily);
                }
            }
            finally
            {
                fontInfoList.Clear();
                locker.ReleaseWriterLock();
            }
            fontCache.FinalizeData();
            defaultHorizontalSysFontId = -1;
            defaultVerticalSysFontId = -1;
            eventHandler = null;
        }

        /// <summary>
        /// Counts the fonts marked for export by SetSaveFlag.
        /// </summary>
        public int FlagedFontIdCount()
        {
            locker.AcquireReaderLock(-1);
            try
            {
                return fontInfoList.Where(i => i.SaveFlag).Count();
            }
            finally
            {
                locker.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Delegates to the cache, keyed by id and screen size. argFontInfo is used only when no
        /// cached handle exists yet.
        /// </summary>
        public IntPtr GetFontHandle(int argnId, ISchDataFontInfo argFontInfo, int argScreenSize)
        {
            return fontCache.GetFontHandle(argnId, argScreenSize, argFontInfo);
        }

        public IntPtr GetFontHandle(int argnId, TLogFont argCurrentLogFont, int argScreenSize)
        {
            throw new System.NotImplementedException(this.GetType().Name + "." + MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Returns the id of an identical existing spec or appends a new one. For example,
        /// GetFontID(10, 0, false, false, false, false, "") yields the same id as the default
        /// horizontal font. It returns -1 when nothing matches and 1000 fonts are already stored.
        /// </summary>
        public int GetFontID(int argSize, int argRotation, bool argUnderLine, bool argItalic, bool argBold,
            bool argStrikeOut, string argFontName)
        {
            // Only negative sizes go to the handler's HandleFontSizeNormalizing. Without a handler
            // they stay negative.
            var size = NormalizeFontSize(argSize);
            var name = string.IsNullOrEmpty(argFontName) ? "Times New Roman" : argFontName;

            var fontId = FindFontId(size, argRotation, argUnderLine, argItalic, argBold, argStrikeOut, name);
            if (fontId == -1)
            {
                fontId = AddNewFont(size, argRotation, argUnderLine, argItalic, argBold, argStrikeOut, name);
            }

            return fontId;
        }

        /// <summary>
        /// Reads "size rotation underline italic bold strikeout name" separated by spaces, where
        /// only the token "1" sets a flag. Whatever remains after the six tokens, trimmed, is the
        /// name, so "12 90 0 1 1 0 Courier New" gives 12 pt, rotation 90, italic, bold and "Courier
        /// New". A number that fails to parse becomes 0, because int.TryParse sets its out value to
        /// 0 on failure.
        /// </summary>
        public int GetFontIdFromDescription(string argValue)
        {
            if (string.IsNullOrEmpty(argValue))
            {
                return -1;
            }

            var value = argValue;
            int size;
            int.TryParse(ExtractNextTokenFromString(ref value), out size);
            int rotation;
            int.TryParse(ExtractNextTokenFromString(ref value), out rotation);
            var underLine = ExtractNextTokenFromString(ref value).Equals("1");
            var italic = ExtractNextTokenFromString(ref value).Equals("1");
            var bold = ExtractNextTokenFromString(ref value).Equals("1");
            var strikeOut = ExtractNextTokenFromString(ref value).Equals("1");
            var name = value.Trim();

            return GetFontID(size, rotation, underLine, italic, bold, strikeOut, name);
        }

        /// <summary>
        /// Accepts "Name, Size[, Styles]", the form GetFontProperties writes, and always uses
        /// rotation 0. For example, "Arial, 12, Bold Italic" selects 12 pt bold italic Arial. With
        /// no comma, an empty name or a size that is not a positive integer, the id is -1 and the
        /// result is false.
        /// </summary>
        public bool GetFontIdFromFontProperties(string argValue, out int argFontId)
        {
            string name;
            int size;
            string styles;

            if (!ParseFontProperties(argValue, out name, out size, out styles))
            {
                argFontId = -1;
                return false;
            }

            bool underline, italic, bold, strikeOut;
            ParseFontStyles(styles, out underline, out italic, out bold, out strikeOut);

            argFontId = GetFontID(size, 0, underline, italic, bold, strikeOut, name);
            return true;
        }

        /// <summary>
        /// An unknown id yields 10 here, while GetSize yields -1.
        /// </summary>
        public int GetFontSize(int argFontId)
        {
            var info = FindFontInfo(argFontId);
            if (info == null)
            {
                return 10;
            }

            return info.Size;
        }

        /// <summary>
        /// The outputs are reset first, so an unknown id leaves size and rotation at -1 and the
        /// name null. Import_FromUser checks these values.
        /// </summary>
        public void GetFontSpec(int argFontId, ref int argSize, ref int argRotation, ref bool argUnderLine, ref bool argItalic, ref bool argBold, ref bool argStrikeOut, ref string argFontName)
        {
            argSize = -1;
            argRotation = -1;
            argUnderLine = false;
            argItalic = false;
            argBold = false;
            argStrikeOut = false;
            argFontName = null;
            
            var info = FindFontInfo(argFontId);
            if (info == null)
            {
                return;
            }

            argSize = info.Size;
            argRotation = info.Rotation;
            argUnderLine = info.UnderLine;
            argItalic = info.Italic;
            argBold = info.Bold;
            argStrikeOut = info.StrikeOut;
            argFontName = info.Name;
        }

        public bool GetBold(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return false;
            }
            
            return info.Bold;
        }

        public int GetDefaultHorizontalSysFontId()
        {
            return defaultHorizontalSysFontId;
        }

        public int GetDefaultVerticalSysFontId()
        {
            return defaultVerticalSysFontId;
        }
        
        public int GetFontCount()
        {
            locker.AcquireReaderLock(-1);
            try
            {
                return fontInfoList.Count;
            }
            finally
            {
                locker.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Returns the family the handler created when the font was added, or IntPtr.Zero for an
        /// unknown id.
        /// </summary>
        public IntPtr GetFontFamily(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return IntPtr.Zero;
            }

            return info.GPFontFamily;
        }

        /// <summary>
        /// An id outside 1..1000 reads the slot for id 1.
        /// </summary>
        public int GetFontIDOutTranslator(int argID)
        {
            var valid = NormalizeTranslatorIndex(argID);
            return outFontIdTranslator[valid];
        }

        public int GetFontIDInTranslator(int argID)
        {
            return GetFontIDInTranslator(argID, FontIdInTranslator);
        }

        /// <summary>
        /// Uses the same index normalization as the out-table, so an out-of-range id reads the
        /// translation stored for id 1.
        /// </summary>
        public int GetFontIDInTranslator(int argID, FontIdTranslator fontIdTranslator)
        {
            var valid = NormalizeTranslatorIndex(argID);
            return fontIdTranslator.GetTranslation(valid);
        }
        
        public string GetFontName(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return null;
            }
            
            return info.Name;
        }

        /// <summary>
        /// Builds "Name, Size" followed by ", " and the set styles in the fixed order Bold, Italic,
        /// Underline, StrikeOut. A bold, underlined 12 pt Arial gives "Arial, 12, Bold Underline".
        /// An unknown id gives an empty string.
        /// </summary>
        public string GetFontProperties(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return string.Empty;
            }

            var styles = string.Empty;
            if (info.Bold || info.Italic || info.UnderLine || info.StrikeOut)
            {
                var stringBuilder = new StringBuilder();
                // The leading comma plus a space before each style lets ParseFontProperties take
                // the styles as the third comma-separated part. ParseFontStyles upper-cases them,
                // so "StrikeOut" still matches.
                stringBuilder.Append(",");

                if (info.Bold)
                {
                    stringBuilder.Append(" Bold");
                }

                if (info.Italic)
                {
                    stringBuilder.Append(" Italic");
                }

                if (info.UnderLine)
                {
                    stringBuilder.Append(" Underline");
                }

                if (info.StrikeOut)
                {
                    stringBuilder.Append(" StrikeOut");
                }

                styles = stringBuilder.ToString();
            }

            return $"{info.Name}, {info.Size}{styles}";
        }

        /// <summary>
        /// An unknown id yields the default, empty style set.
        /// </summary>
        public TFontStyles GetFontStyles(int argId)
        {
            var styles = default(TFontStyles);

            var info = FindFontInfo(argId);
            if (info == null)
            {
                return styles;
            }
            
            if (info.UnderLine)
            {
                styles.Set(TFontStyle.Underline);
            }

            if (info.Italic)
            {
                styles.Set(TFontStyle.Italic);
            }

            if (info.Bold)
            {
                styles.Set(TFontStyle.Bold);
            }

            if (info.StrikeOut)
            {
                styles.Set(TFontStyle.StrikeOut);
            }

            return styles;
        }

        public bool GetItalic(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return false;
            }
            
            return info.Italic;
        }

        public int GetRotation(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return -1;
            }

            return info.Rotation;
        }

        public bool GetSaveFlag(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return false;
            }
            
            return info.SaveFlag;
        }

        public int GetSize(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return -1;
            }
            
            return info.Size;
        }

        /// <summary>
        /// The GetState_ members forward to the plain getters and give the same results for unknown
        /// ids.
        /// </summary>
        public int GetState_DefaultHorizontalSysFontId()
        {
            return GetDefaultHorizontalSysFontId();
        }

        public int GetState_DefaultVerticalSysFontId()
        {
            return GetDefaultVerticalSysFontId();
        }


        public int GetState_FontCount()
        {
            return GetFontCount();
        }

        public int GetState_Rotation(int argnId)
        {
            return GetRotation(argnId);
        }

        public int GetState_Size(int argnId)
        {
            return GetSize(argnId);
        }

        public bool GetState_Italic(int argnId)
        {
            return GetItalic(argnId);
        }

        public bool GetState_Bold(int argnId)
        {
            return GetBold(argnId);
        }

        public bool GetState_UnderLine(int argnId)
        {
            return GetUnderLine(argnId);
        }

        public bool GetState_StrikeOut(int argnId)
        {
            return GetStrikeOut(argnId);
        }

        public bool GetState_SaveFlag(int argnId)
        {
            return GetSaveFlag(argnId);
        }

        public string GetState_FontName(int argnId)
        {
            return GetFontName(argnId);
        }

        public bool GetStrikeOut(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return false;
            }
            
            return info.StrikeOut;
        }

        public bool GetUnderLine(int argId)
        {
            var info = FindFontInfo(argId);
            if (info == null)
            {
                return false;
            }
            
            return info.UnderLine;
        }

        /// <summary>
        /// Opens a modal font dialog preset from the current font. On acceptance, argFontID is
        /// replaced with the id of the chosen spec and the original rotation is kept. Cancel
        /// returns false and leaves the id as it was. Any dialog result other than Cancel counts as
        /// acceptance.
        /// </summary>
        public bool Import_FromUser(ref int argFontID)
        {
            int size = -1, rotation = -1;
            bool underLine = false, italic = false, bold = false, strikeOut = false;
            string name = null;
            GetFontSpec(argFontID, ref size, ref rotation, ref underLine, ref italic, ref bold, ref strikeOut, ref name);

            // The -1 values that GetFontSpec leaves for an unknown id become 10 pt and no rotation
            // here.
            if (size == -1)
            {
                size = 10;
            }

            if (rotation == -1)
            {
                rotation = 0;
            }

            var fontStyle = FontStyle.Regular;
            if (bold) fontStyle |= FontStyle.Bold;
            if (italic) fontStyle |= FontStyle.Italic;
            if (underLine) fontStyle |= FontStyle.Underline;
            if (strikeOut) fontStyle |= FontStyle.Strikeout;

            if (string.IsNullOrEmpty(name)) name = "Times New Roman";
            // The Font constructor treats size as points, which matches SizeInPoints read back
            // from the dialog.
            using (var font = new Font(name, size, fontStyle))
            {
                using (var dialog = new FontDialog
                {
                    Font = font,
                    FontMustExist = true,
                    ShowEffects = true
                })
                {
                    var result = dialog.ShowDialog();
                    if (result == DialogResult.Cancel)
                    {
                        return false;
                    }
                    // The dialog's point size is rounded with RoundStd and then cast to int, so
                    // the spec matches integer-sized entries.
                    argFontID = GetFontID((int)dialog.Font.SizeInPoints.RoundStd(), rotation, dialog.Font.Underline,
                        dialog.Font.Italic, dialog.Font.Bold, dialog.Font.Strikeout,
                        dialog.Font.Name);

                    return true;
                }
            }
        }

        /// <summary>
        /// Only rotations of exactly 90 or 270 count as vertical, and an unknown id gives false.
        /// </summary>
        public bool IsFontVertical(int argFontId)
        {
            var info = FindFontInfo(argFontId);
            return info != null && (info.Rotation == 90 || info.Rotation == 270);
        }

        public void ResetFontIdTranslator()
        {
            ResetFontIdTranslator(FontIdInTranslator);
        }

        /// <summary>
        /// Slot i receives i + 1, and slot i stands for id i + 1, so every id from 1 to 1000 first
        /// translates to itself.
        /// </summary>
        public void ResetFontIdTranslator(FontIdTranslator fontIdTranslator)
        {
            for (int i = 0; i < CMaxFontCount; i++)
            {
                fontIdTranslator.SetTranslation(i, i + 1);
            }
        }

        /// <summary>
        /// Sets every out-slot to 1 and clears every SaveFlag, ready for a new round of SetSaveFlag
        /// calls. Fonts that are never flagged keep the value 1 after
        /// SetupTranslatorTableForExportToFile.
        /// </summary>
        public void ResetSaveFlags()
        {
            for (int i = 0; i < CMaxFontCount; i++)
            {
                outFontIdTranslator[i] = 1;
            }
            
            locker.AcquireReaderLock(-1);
            try
            {
                foreach (var it in fontInfoList)
                {
                    it.SaveFlag = false;
                }
            }
            finally
            {
                locker.ReleaseReaderLock();
            }
        }

        public void SetSaveFlag(int argFontId)
        {
            var info = FindFontInfo(argFontId);
            if (info != null)
            {
                info.SaveFlag = true;
            }
        }

        public void SetFontIDOutTranslator(int argID, int argValue)
        {
            var valid = NormalizeTranslatorIndex(argID);
            outFontIdTranslator[valid] = argValue;
        }

        public void SetFontIDInTranslator(int argID, int argValue)
        {
            SetFontIDInTranslator(argID, argValue, FontIdInTranslator);
        }

        public void SetFontIDInTranslator(int argID, int argValue, FontIdTranslator fontIdTranslator)
        {
            var valid = NormalizeTranslatorIndex(argID);
            fontIdTranslator.SetTranslation(valid, argValue);
        }
        
        /// <summary>
        /// Numbers the flagged fonts consecutively in list order. With ids 2 and 5 flagged, slot 1
        /// gets 1 and slot 4 gets 2, and all other slots are left alone. Index i is id minus one,
        /// matching NormalizeTranslatorIndex.
        /// </summary>
        public void SetupTranslatorTableForExportToFile()
        {
            locker.AcquireReaderLock(-1);
            try
            {
                var fontId = 0;
                for (var i = 0; i < fontInfoList.Count; i++)
                {
                    if (fontInfoList[i].SaveFlag)
                    {
                        outFontIdTranslator[i] = ++fontId;
                    }
                }
            }
            finally
            {
                locker.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Runs right after FinalizeData has emptied the list, so the horizontal default normally
        /// becomes id 1 and the vertical one id 2.
        /// </summary>
        private void SetDefaultValues()
        {
            ResetFontIdTranslator();
            defaultHorizontalSysFontId = GetFontID(10, 0, false, false, false, false, "Times New Roman");
            defaultVerticalSysFontId = GetFontID(10, 90, false, false, false, false, "Times New Roman");
        }

        /// <summary>
        /// Zero and positive sizes pass through unchanged.
        /// </summary>
        private int NormalizeFontSize(int value)
        {
            if (value <0 && eventHandler != null)
            {
                return eventHandler.HandleFontSizeNormalizing(value);
            }
            return value;
        }

        /// <summary>
        /// Maps ids 1..1000 to indexes 0..999. Anything else, such as 0 or 1001, maps to index 0.
        /// </summary>
        private int NormalizeTranslatorIndex(int index)
        {
            var value = index;
            if (value < 1 ||value > CMaxFontCount)
            {
                value = 1;
            }
            return value - 1;
        }

        /// <summary>
        /// Trims the remainder, takes the characters before the first space and leaves the rest in
        /// value. For example, "12 90 Arial" returns "12" and leaves " 90 Arial". Only a space
        /// separates tokens, so a tab stays inside a token.
        /// </summary>
        private string ExtractNextTokenFromString(ref string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var result = string.Empty;
            value = value.Trim();
            while (value.Length != 0 && value[0] != ' ')
            {
                result += value[0];
                value = value.Substring(1);
            }

            return result;
        }

        private void ParseFontStyles(string value, out bool underline, out bool italic, out bool bold, out bool strikeOut)
        {
            // A null value sets no styles. Each word is compared whole after upper-casing, and the
            // empty entries left by repeated spaces match nothing.
            var styles = value?.ToUpper().Split(new[] { ' ' }) ?? new string[0];
            underline = styles.Contains("UNDERLINE");
            italic = styles.Contains("ITALIC");
            bold = styles.Contains("BOLD");
            strikeOut = styles.Contains("STRIKEOUT");
        }

        /// <summary>
        /// Needs at least one comma. Part 0 is the name, part 1 the size and part 2 the styles, and
        /// any later parts are ignored. The size must parse as an integer greater than zero.
        /// </summary>
        private bool ParseFontProperties(string value, out string name, out int size, out string styles)
        {
            name = string.Empty;
            size = 0;
            styles = string.Empty;
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            
            var splitted = value.Split(new[] { ',' });
            if (splitted.Length <= 1)
            {
                return false;
            }
            
            name = splitted[0].Trim();
            if (splitted.Length > 2)
            {
                styles = splitted[2].Trim();
            }
            
            return !string.IsNullOrEmpty(name) && int.TryParse(splitted[1].Trim(), out size) && size > 0;
        }

        /// <summary>
        /// Ids are 1-based positions, so zero, negative and past-the-end ids give null.
        /// </summary>
        private SchDataFontInfo FindFontInfo(int fontId)
        {
            if (fontId <= 0 || fontId > GetFontCount())
            {
                return null;
            }

            locker.AcquireReaderLock(-1);
            try
            {
                return fontInfoList[fontId - 1];
            }
            finally
            {
                locker.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Scans linearly and returns the first match as a 1-based id, or -1. All fields must match
        /// exactly except the name, which ignores case.
        /// </summary>
        private int FindFontId(int size, int rotation, bool underLine, bool italic, bool bold, bool strikeOut,
            string name)
        {
            locker.AcquireReaderLock(-1);
            try
            {
                for (var i = 0; i < fontInfoList.Count; i++)
                {
                    var font = fontInfoList[i];
                    if (font.Size == size && font.Rotation == rotation && font.UnderLine == underLine
                        && font.Italic == italic && font.Bold == bold && font.StrikeOut == strikeOut
                        && font.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        return i + 1;
                    }
                }

                return -1;
            }
            finally
            {
                locker.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Appends under the writer lock, so the new id equals the new count. At capacity it
        /// returns -1 before any family is created.
        /// </summary>
        private int AddNewFont(int size, int rotation, bool underLine, bool italic, bool bold, bool strikeOut,
            string name)
        {
            locker.AcquireWriterLock(-1);
            try
            {
                if (fontInfoList.Count >= CMaxFontCount)
                {
                    return -1;
                }

                var font = new SchDataFontInfo
                {
                    Size = size,
                    Rotation = rotation,
                    UnderLine = underLine,
                    Italic = italic,
                    Bold = bold,
                    StrikeOut = strikeOut,
                    Name = name,
                    GPFontFamily = CreateFontFamily(name)
                };
                fontInfoList.Add(font);
                return fontInfoList.Count;
            }
            finally
            {
                locker.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// The handler supplies the family through an out parameter. Without a handler the result
        /// is IntPtr.Zero.
        /// </summary>
        private IntPtr CreateFontFamily(string name)
        {
            if (eventHandler != null)
            {
                IntPtr fontFamily;
                eventHandler.HandleFontCreating(name, out fontFamily);
                return fontFamily;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Zero handles are skipped, including those created while no handler was set.
        /// </summary>
        private void DestroyFontFamily(IntPtr fontFamily)
        {
            if (fontFamily != IntPtr.Zero && eventHandler != null)
            {
                eventHandler.HandleFontDestroying(fontFamily);
            }
        }
    }
}
