using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace SimModel
{
    /// <summary>String routines with the host's (1-based, Pascal-style) positions.</summary>
    public static class StringUtils
    {
        public static bool StringsEqualIgnoreCase(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>1-based position of the first occurrence, 0 when absent.</summary>
        public static int Pos(string substring, string text) => (text ?? string.Empty).IndexOf(substring, StringComparison.Ordinal) + 1;

        /// <summary>count characters from the 1-based index, clipped to the text.</summary>
        public static string Copy(string text, int index, int count)
        {
            text = text ?? string.Empty;
            int start = Math.Max(index, 1) - 1;
            if (start >= text.Length || count <= 0) return string.Empty;
            return text.Substring(start, Math.Min(count, text.Length - start));
        }

        /// <summary>Removes count characters from the 1-based index, clipped to the text.</summary>
        public static void Delete(ref string text, int index, int count)
        {
            text = text ?? string.Empty;
            int start = index - 1;
            if (start < 0 || start >= text.Length || count <= 0) return;
            text = text.Remove(start, Math.Min(count, text.Length - start));
        }

        /// <summary>Parses an integer; code is 0 on success, else the 1-based position of the first bad character.</summary>
        public static void Val(string text, ref int value, ref int code)
        {
            text = text ?? string.Empty;
            if (int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result))
            {
                value = result;
                code = 0;
                return;
            }
            int i = 0;
            while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
            if (i < text.Length && (text[i] == '+' || text[i] == '-')) i++;
            while (i < text.Length && char.IsDigit(text[i])) i++;
            code = Math.Max(i, 0) + 1;
        }

        /// <summary>
        /// Splits the content at the separators into the list, skipping the white-space
        /// characters at the start of each item; empty items are not added. Returns how many were added.
        /// </summary>
        public static int ExtractStrings(char[] separators, char[] whiteSpace, string content, IList<string> strings)
        {
            if (string.IsNullOrEmpty(content)) return 0;
            int added = 0;
            foreach (var part in content.Split(separators ?? new char[0]))
            {
                var item = whiteSpace == null ? part : part.TrimStart(whiteSpace);
                if (item.Length == 0) continue;
                strings.Add(item);
                added++;
            }
            return added;
        }
    }

    public static class EnumUtils<T> where T : struct
    {
        public static IEnumerable<T> GetValues() => Enum.GetValues(typeof(T)).Cast<T>();
    }

    public static class SimUtils
    {
        /// <summary>Puts back the characters an 8-bit (ANSI) round trip turned into '?' by decoding the text's bytes as UTF-8 where they form valid UTF-8.</summary>
        public static void FixMBCSCharacter(ref string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            var bytes = Encoding.Default.GetBytes(text);
            try
            {
                text = new UTF8Encoding(false, true).GetString(bytes);
            }
            catch (DecoderFallbackException)
            {
            }
        }
    }

    public static class DialogsExtensions
    {
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }

    /// <summary>The host's simulation model cache (System\SimSupport.dll).</summary>
    public static class SimModelCacheImports
    {
        [DllImport("System\\SimSupport.dll", PreserveSig = false)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool IsCacheLibrary([MarshalAs(UnmanagedType.BStr)] string location);

        [DllImport("System\\SimSupport.dll", PreserveSig = false)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public static extern string GetCachedModel([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IDocument document, [MarshalAs(UnmanagedType.BStr)] string modelKey);

        [DllImport("System\\SimSupport.dll", PreserveSig = false)]
        public static extern void UpdateCache([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation implementation);

        [DllImport("System\\SimSupport.dll", EntryPoint = "FindUnknownModels", PreserveSig = false)]
        private static extern void FindUnknownModelsNative([MarshalAs(UnmanagedType.BStr)] string modelText,
            [MarshalAs(UnmanagedType.BStr)] out string modelNames, [MarshalAs(UnmanagedType.BStr)] out string subcircuitNames);

        /// <summary>The models and the subcircuits the text uses but does not define (the native call gives them one a line).</summary>
        public static void FindUnknownModels(string modelText, out List<string> modelNames, out List<string> undefinedSubcircuits)
        {
            FindUnknownModelsNative(modelText, out var models, out var subcircuits);
            modelNames = Lines(models);
            undefinedSubcircuits = Lines(subcircuits);
        }

        private static List<string> Lines(string text) =>
            (text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    /// <summary>Calls the simulation document views (Melnotro.Simulation.Common.DocumentViews) that sit next to this assembly.</summary>
    public static class DocumentViewsImports
    {
        private const string AssemblyFile = "Melnotro.Simulation.Common.DocumentViews.dll";
        private const string ExportsType = "Melnotro.Simulation.Common.DocumentViews.ExportFunctions";

        /// <summary>The global parameters of the active simulation profile (name, value).</summary>
        public static List<Tuple<string, string>> GetGlobalParameterList()
        {
            var path = Path.Combine(Path.GetDirectoryName(typeof(DocumentViewsImports).Assembly.Location), AssemblyFile);
            var exports = Assembly.LoadFrom(path).GetType(ExportsType, true);
            return (List<Tuple<string, string>>)exports.GetMethod(nameof(GetGlobalParameterList)).Invoke(null, null);
        }
    }
}
