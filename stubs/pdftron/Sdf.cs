// Stand-in for PDFNet: the PDF object layer (objects, dictionaries, the file's object table).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace pdftron.Common
{
    public class PDFNetException : Exception
    {
        public PDFNetException(string message) : base(message)
        {
        }
    }
}

namespace pdftron.SDF
{
    using pdftron.Common;

    public class SDFDoc
    {
    }

    /// <summary>A PDF object: null, boolean, number, name, string, array or dictionary (a stream is a dictionary with data).</summary>
    public class Obj
    {
        internal enum Kind { Null, Bool, Number, Name, String, Array, Dict, Ref }

        internal Kind Type;
        internal object Value;
        internal PdfFile File;
        internal byte[] Data;

        internal Obj(Kind type, object value, PdfFile file = null)
        {
            Type = type;
            Value = value;
            File = file;
        }

        internal static Obj NewDict() => new Obj(Kind.Dict, new List<KeyValuePair<string, Obj>>());

        internal Obj R() => Type == Kind.Ref ? File?.Get((int)Value) ?? new Obj(Kind.Null, null) : this;

        private List<KeyValuePair<string, Obj>> Entries => R().Value as List<KeyValuePair<string, Obj>> ?? throw new PDFNetException("FindObj() can't be invoked on Obj of this type");

        public bool IsDict() => R().Type == Kind.Dict;
        public bool IsArray() => R().Type == Kind.Array;
        public bool IsString() => R().Type == Kind.String;
        public string GetName() => R().Value as string;
        public int Size() => R().Value is List<Obj> list ? list.Count : Entries.Count;
        public Obj GetAt(int index) => ((List<Obj>)R().Value)[index].R();
        internal double Number => R().Value is double d ? d : 0;

        /// <summary>The string as text: UTF-16 when it starts with the byte order mark, else one byte a character.</summary>
        public string GetAsPDFText()
        {
            var b = (byte[])R().Value;
            return b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF
                ? Encoding.BigEndianUnicode.GetString(b, 2, b.Length - 2)
                : Encoding.GetEncoding(28591).GetString(b);
        }

        public Obj FindObj(string key) => Entries.Where(e => e.Key == key).Select(e => e.Value.R()).FirstOrDefault();

        public DictIterator GetDictIterator() => new DictIterator(Entries, null);

        /// <summary>An iterator on the key, or past the end (HasNext false) when it is missing.</summary>
        public DictIterator Find(string key) => new DictIterator(Entries, key);

        public Obj Put(string key, Obj value)
        {
            var entries = Entries;
            entries.RemoveAll(e => e.Key == key);
            entries.Add(new KeyValuePair<string, Obj>(key, value));
            return value;
        }

        public Obj PutDict(string key) => Put(key, NewDict());

        public Obj PutRect(string key, double x1, double y1, double x2, double y2)
            => Put(key, new Obj(Kind.Array, new List<Obj> { Num(x1), Num(y1), Num(x2), Num(y2) }));

        internal static Obj Num(double value) => new Obj(Kind.Number, value);
        internal static Obj Name(string value) => new Obj(Kind.Name, value);
    }

    public class DictIterator : IDisposable
    {
        private readonly List<KeyValuePair<string, Obj>> entries;
        private int index;

        internal DictIterator(List<KeyValuePair<string, Obj>> entries, string key)
        {
            this.entries = entries.ToList();
            if (key != null)
                index = this.entries.FindIndex(e => e.Key == key) is var i && i >= 0 ? i : this.entries.Count;
        }

        public bool HasNext() => index < entries.Count;
        public Obj Key() => Obj.Name(entries[index].Key);
        public Obj Value() => entries[index].Value.R();
        public void Next() => index++;

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The objects of a PDF file, found by scanning for "n g obj" (the cross-reference table is
    /// not needed) and inside Flate object streams. Other stream filters are left undecoded.
    /// </summary>
    internal class PdfFile
    {
        private readonly Dictionary<int, Obj> objects = new Dictionary<int, Obj>();
        private byte[] Data;
        private int pos;

        public Obj Trailer { get; } = Obj.NewDict();

        public PdfFile(byte[] data)
        {
            Data = data;
            var text = Encoding.GetEncoding(28591).GetString(data);
            if (!text.StartsWith("%PDF"))
                throw new PDFNetException("Not a PDF file (no %PDF header).");
            foreach (Match m in Regex.Matches(text, @"(?<![0-9])(\d+)\s+\d+\s+obj\b"))
            {
                pos = m.Index + m.Length;
                try
                {
                    objects[int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)] = ParseObject(true);
                }
                catch (Exception e) when (!(e is PDFNetException))
                {
                    // A damaged object is skipped; the rest of the file is still read.
                }
            }
            foreach (var stream in objects.Values.ToList().Where(o => o.Data != null))
            {
                var type = stream.FindObj("Type")?.GetName();
                if (type == "ObjStm")
                    ReadObjectStream(stream);
                else if (type == "XRef")
                    Merge(stream);
            }
            var trailer = text.LastIndexOf("trailer", StringComparison.Ordinal);
            if (trailer >= 0)
            {
                pos = trailer + 7;
                Merge(ParseObject(false));
            }
        }

        public Obj Get(int number) => objects.TryGetValue(number, out var o) ? o : null;

        private void Merge(Obj dict)
        {
            if (dict.IsDict())
                foreach (var e in ((List<KeyValuePair<string, Obj>>)dict.R().Value).Where(e => e.Key == "Root" || e.Key == "Info" || e.Key == "Encrypt"))
                    Trailer.Put(e.Key, e.Value);
        }

        private void ReadObjectStream(Obj stream)
        {
            var saved = (Data, pos);
            Data = Decode(stream);
            pos = 0;
            var count = (int)stream.FindObj("N").Number;
            var first = (int)stream.FindObj("First").Number;
            var header = new List<(int, int)>();
            for (var i = 0; i < count; i++)
                header.Add(((int)ParseObject(false).Number, (int)ParseObject(false).Number));
            foreach (var (number, offset) in header)
            {
                pos = first + offset;
                if (!objects.ContainsKey(number))
                    objects[number] = ParseObject(false);
            }
            (Data, pos) = saved;
        }

        private static byte[] Decode(Obj stream)
        {
            var filter = stream.FindObj("Filter");
            var name = filter?.IsArray() == true ? filter.GetAt(0).GetName() : filter?.GetName();
            if (name != "FlateDecode")
                return stream.Data;
            using (var input = new MemoryStream(stream.Data, 2, stream.Data.Length - 2))
            using (var inflate = new DeflateStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                inflate.CopyTo(output);
                return output.ToArray();
            }
        }

        private int Peek => pos < Data.Length ? Data[pos] : -1;

        private void SkipSpace()
        {
            while (pos < Data.Length)
            {
                if (Data[pos] == '%')
                    while (pos < Data.Length && Data[pos] != '\n' && Data[pos] != '\r')
                        pos++;
                else if (Data[pos] <= ' ')
                    pos++;
                else
                    break;
            }
        }

        private static bool IsDelimiter(int c) => c <= ' ' || "()<>[]{}/%".IndexOf((char)c) >= 0;

        private string Word()
        {
            var start = pos;
            while (pos < Data.Length && !IsDelimiter(Data[pos]))
                pos++;
            return Encoding.ASCII.GetString(Data, start, pos - start);
        }

        private Obj ParseObject(bool top)
        {
            SkipSpace();
            Obj result;
            switch (Peek)
            {
                case '/':
                    pos++;
                    result = Obj.Name(Regex.Replace(Word(), "#([0-9A-Fa-f]{2})", h => ((char)Convert.ToInt32(h.Groups[1].Value, 16)).ToString()));
                    break;
                case '[':
                    pos++;
                    var list = new List<Obj>();
                    for (SkipSpace(); Peek != ']' && Peek != -1; SkipSpace())
                        list.Add(ParseObject(false));
                    pos++;
                    result = new Obj(Obj.Kind.Array, list, this);
                    break;
                case '(':
                    result = new Obj(Obj.Kind.String, LiteralString());
                    break;
                case '<' when pos + 1 < Data.Length && Data[pos + 1] == '<':
                    pos += 2;
                    var entries = new List<KeyValuePair<string, Obj>>();
                    for (SkipSpace(); Peek == '/'; SkipSpace())
                    {
                        var key = ParseObject(false).GetName();
                        entries.Add(new KeyValuePair<string, Obj>(key, ParseObject(false)));
                    }
                    pos += 2;
                    result = new Obj(Obj.Kind.Dict, entries, this);
                    if (top)
                        ReadStreamData(result);
                    break;
                case '<':
                    var end = Array.IndexOf(Data, (byte)'>', pos);
                    var hex = Regex.Replace(Encoding.ASCII.GetString(Data, pos + 1, end - pos - 1), @"\s", "");
                    pos = end + 1;
                    if (hex.Length % 2 == 1)
                        hex += "0";
                    result = new Obj(Obj.Kind.String, Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray());
                    break;
                default:
                    var word = Word();
                    if (word.Length == 0)
                    {
                        pos++;
                        return new Obj(Obj.Kind.Null, null);
                    }
                    if (word == "true" || word == "false")
                        return new Obj(Obj.Kind.Bool, word == "true");
                    if (!double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                        return new Obj(Obj.Kind.Null, null);
                    // "n g R" is a reference to object n.
                    var save = pos;
                    SkipSpace();
                    var generation = Word();
                    SkipSpace();
                    if (generation.Length > 0 && generation.All(char.IsDigit) && Peek == 'R' && IsDelimiter(pos + 1 < Data.Length ? Data[pos + 1] : ' '))
                    {
                        pos++;
                        return new Obj(Obj.Kind.Ref, (int)number, this);
                    }
                    pos = save;
                    return Obj.Num(number);
            }
            return result;
        }

        private void ReadStreamData(Obj dict)
        {
            var save = pos;
            SkipSpace();
            if (Word() != "stream")
            {
                pos = save;
                return;
            }
            if (Peek == '\r')
                pos++;
            if (Peek == '\n')
                pos++;
            var length = dict.FindObj("Length");
            var size = length != null && length.R().Type == Obj.Kind.Number ? (int)length.Number : -1;
            if (size < 0 || pos + size > Data.Length)
            {
                var text = Encoding.GetEncoding(28591).GetString(Data, pos, Data.Length - pos);
                size = Math.Max(0, text.IndexOf("endstream", StringComparison.Ordinal));
            }
            dict.Data = new byte[size];
            Array.Copy(Data, pos, dict.Data, 0, size);
            pos += size;
        }

        private byte[] LiteralString()
        {
            var bytes = new List<byte>();
            var depth = 0;
            pos++;
            while (pos < Data.Length)
            {
                var c = Data[pos++];
                if (c == '(')
                    depth++;
                else if (c == ')' && depth-- == 0)
                    break;
                if (c != '\\')
                {
                    bytes.Add(c);
                    continue;
                }
                c = Data[pos++];
                var escape = "nrtbf".IndexOf((char)c);
                if (escape >= 0)
                    bytes.Add((byte)"\n\r\t\b\f"[escape]);
                else if (c >= '0' && c <= '7')
                {
                    var octal = c - '0';
                    for (var k = 0; k < 2 && Peek >= '0' && Peek <= '7'; k++)
                        octal = octal * 8 + Data[pos++] - '0';
                    bytes.Add((byte)octal);
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && Peek == '\n')
                        pos++;
                }
                else
                    bytes.Add(c);
            }
            return bytes.ToArray();
        }
    }
}
