using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace Melnotro.Infrastructure.Globalization
{
    /// <summary>
    /// A localizable text: an invariant text with translations by culture name. Shown in the
    /// current UI culture when there is a translation for it (or its parent culture).
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class LString : IEquatable<LString>
    {
        [DataMember]
        private Dictionary<string, string> translations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public LString()
        {
        }

        public LString(string invariantText)
        {
            InvariantText = invariantText;
        }

        [DataMember]
        public string InvariantText { get; set; }

        public IReadOnlyDictionary<string, string> Translations => translations;

        public void SetTranslation(string cultureName, string text) => translations[cultureName] = text;

        /// <summary>The text for the culture (its translation, else its parent's, else the invariant text).</summary>
        public string GetText(CultureInfo culture)
        {
            for (var c = culture; c != null && !string.IsNullOrEmpty(c.Name); c = c.Parent)
            {
                if (translations != null && translations.TryGetValue(c.Name, out var text))
                    return text;
            }
            return InvariantText;
        }

        public override string ToString() => GetText(CultureInfo.CurrentUICulture) ?? string.Empty;

        public static implicit operator LString(string text) => text == null ? null : new LString(text);

        public static implicit operator string(LString text) => text?.GetText(CultureInfo.CurrentUICulture);

        public static LString operator +(LString a, LString b) => (LString)((string)a + (string)b);

        /// <summary>
        /// Reads the element the reader is on: plain text is the invariant text, and Text child
        /// elements hold the invariant text (no Culture attribute) or translations.
        /// </summary>
        public static LString FromXml(XmlReader reader)
        {
            var result = new LString();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return result;
            }
            reader.ReadStartElement();
            while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
            {
                if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                {
                    result.InvariantText = reader.Value;
                    reader.Read();
                }
                else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Text")
                {
                    var culture = reader.GetAttribute("Culture");
                    var text = reader.ReadElementContentAsString();
                    if (string.IsNullOrEmpty(culture))
                        result.InvariantText = text;
                    else
                        result.translations[culture] = text;
                }
                else if (reader.NodeType == XmlNodeType.Element)
                {
                    reader.Skip();
                }
                else
                {
                    reader.Read();
                }
            }
            reader.ReadEndElement();
            return result;
        }

        /// <summary>Writes the contents of the element: the invariant text, then the translations.</summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Text");
            writer.WriteString(InvariantText ?? string.Empty);
            writer.WriteEndElement();
            foreach (var pair in translations.OrderBy(p => p.Key))
            {
                writer.WriteStartElement("Text");
                writer.WriteAttributeString("Culture", pair.Key);
                writer.WriteString(pair.Value);
                writer.WriteEndElement();
            }
        }

        public bool Equals(LString other) =>
            other != null && InvariantText == other.InvariantText && translations.Count == other.translations.Count
            && translations.All(p => other.translations.TryGetValue(p.Key, out var t) && t == p.Value);

        public override bool Equals(object obj) => Equals(obj as LString);

        public override int GetHashCode() => InvariantText?.GetHashCode() ?? 0;
    }
}
