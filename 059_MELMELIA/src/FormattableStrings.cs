using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace MELMELIA.Common
{
    /// <summary>Compares formattable strings by their format and arguments, not by the text they make.</summary>
    public sealed class FormattableStringComparer : IEqualityComparer<FormattableString>
    {
        public static FormattableStringComparer Instance { get; } = new FormattableStringComparer();

        public bool Equals(FormattableString x, FormattableString y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.Format == y.Format && x.GetArguments().SequenceEqual(y.GetArguments());
        }

        public int GetHashCode(FormattableString obj)
        {
            if (obj == null)
                return 0;
            int hash = obj.Format.GetHashCode();
            foreach (var arg in obj.GetArguments())
                hash = hash * 31 + (arg?.GetHashCode() ?? 0);
            return hash;
        }
    }

    public static class FormattableStringExtensions
    {
        private static readonly Regex Placeholder = new Regex(@"(?<!\{)\{(\d+)", RegexOptions.Compiled);

        /// <summary>
        /// Joins two formattable strings into one, renumbering the second one's placeholders after
        /// the first one's arguments.
        /// </summary>
        public static FormattableString Concat(this FormattableString first, FormattableString second)
        {
            var firstArgs = first.GetArguments();
            string secondFormat = Placeholder.Replace(second.Format,
                m => "{" + (int.Parse(m.Groups[1].Value) + firstArgs.Length));
            return FormattableStringFactory.Create(first.Format + secondFormat, firstArgs.Concat(second.GetArguments()).ToArray());
        }
    }
}

namespace MELMELIA.Serialization
{
    using System.Xml;

    /// <summary>
    /// Passes everything to the wrapped writer, but holds back the xmlns attributes of each element
    /// and writes them in name order, so the output does not depend on the order the serializer uses.
    /// </summary>
    public sealed class SortedNamespaceXmlWriter : XmlWriter
    {
        private readonly XmlWriter m_inner;
        private readonly SortedDictionary<string, string> m_pending = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private string m_attributeName;
        private string m_attributeValue;

        public SortedNamespaceXmlWriter(XmlWriter inner)
        {
            m_inner = inner;
        }

        private void FlushNamespaces()
        {
            foreach (var pair in m_pending)
            {
                if (pair.Key.Length == 0)
                    m_inner.WriteAttributeString("xmlns", pair.Value);
                else
                    m_inner.WriteAttributeString("xmlns", pair.Key, null, pair.Value);
            }
            m_pending.Clear();
        }

        public override WriteState WriteState => m_inner.WriteState;
        public override void Flush() { FlushNamespaces(); m_inner.Flush(); }
        public override string LookupPrefix(string ns) => m_inner.LookupPrefix(ns);
        public override void WriteStartDocument() => m_inner.WriteStartDocument();
        public override void WriteStartDocument(bool standalone) => m_inner.WriteStartDocument(standalone);
        public override void WriteEndDocument() { FlushNamespaces(); m_inner.WriteEndDocument(); }
        public override void WriteDocType(string name, string pubid, string sysid, string subset) => m_inner.WriteDocType(name, pubid, sysid, subset);
        public override void WriteStartElement(string prefix, string localName, string ns) { FlushNamespaces(); m_inner.WriteStartElement(prefix, localName, ns); }
        public override void WriteEndElement() { FlushNamespaces(); m_inner.WriteEndElement(); }
        public override void WriteFullEndElement() { FlushNamespaces(); m_inner.WriteFullEndElement(); }

        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            if (prefix == "xmlns" || (string.IsNullOrEmpty(prefix) && localName == "xmlns"))
            {
                m_attributeName = prefix == "xmlns" ? localName : "";
                m_attributeValue = "";
                return;
            }
            FlushNamespaces();
            m_inner.WriteStartAttribute(prefix, localName, ns);
        }

        public override void WriteEndAttribute()
        {
            if (m_attributeName != null)
            {
                m_pending[m_attributeName] = m_attributeValue;
                m_attributeName = null;
                return;
            }
            m_inner.WriteEndAttribute();
        }

        public override void WriteString(string text)
        {
            if (m_attributeName != null)
            {
                m_attributeValue += text;
                return;
            }
            FlushNamespaces();
            m_inner.WriteString(text);
        }

        public override void WriteCData(string text) { FlushNamespaces(); m_inner.WriteCData(text); }
        public override void WriteComment(string text) { FlushNamespaces(); m_inner.WriteComment(text); }
        public override void WriteProcessingInstruction(string name, string text) { FlushNamespaces(); m_inner.WriteProcessingInstruction(name, text); }
        public override void WriteEntityRef(string name) { FlushNamespaces(); m_inner.WriteEntityRef(name); }
        public override void WriteCharEntity(char ch) { FlushNamespaces(); m_inner.WriteCharEntity(ch); }
        public override void WriteWhitespace(string ws) { FlushNamespaces(); m_inner.WriteWhitespace(ws); }
        public override void WriteSurrogateCharEntity(char lowChar, char highChar) { FlushNamespaces(); m_inner.WriteSurrogateCharEntity(lowChar, highChar); }
        public override void WriteChars(char[] buffer, int index, int count) => WriteString(new string(buffer, index, count));
        public override void WriteRaw(char[] buffer, int index, int count) { FlushNamespaces(); m_inner.WriteRaw(buffer, index, count); }
        public override void WriteRaw(string data) { FlushNamespaces(); m_inner.WriteRaw(data); }
        public override void WriteBase64(byte[] buffer, int index, int count) { FlushNamespaces(); m_inner.WriteBase64(buffer, index, count); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FlushNamespaces();
                m_inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
