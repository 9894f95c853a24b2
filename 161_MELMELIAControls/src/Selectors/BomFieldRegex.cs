/*
 * Pairs one BOM field with a case-insensitive regular expression used to test that field's text.
 * The expression comes either from a raw regex or from a simple pattern compiled by
 * RegexPatternHelper. It reads and writes itself as XML elements in a fixed order, and compares by
 * regex text and field.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Xml.Serialization;
using MELMELIA.NetClasses;
using MELMELIA.Common;

namespace MELMELIA.Controls.Selectors
{
    /// <summary>
    /// Class that contains the information needed in the Bomfilter window.
    /// </summary>
    public class BomFieldRegex : IXmlSerializable, IEquatable<BomFieldRegex>
    {
        /// <summary>
        /// Rebuilt whenever RegexString is set, so the compiled regex and its text always stay in
        /// step.
        /// </summary>
        private Regex m_regex;
        private string m_regexString;

        public string RegexString
        {
            get { return m_regexString; }
            private set
            {
                m_regexString = value;
                // With IgnorePatternWhitespace, unescaped spaces in the pattern are ignored and #
                // starts a comment, so a raw pattern "a b" matches "ab".
                m_regex = new Regex(m_regexString,
                    RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
            }
        }

        public string SimplePattern { get; private set; }
        public BomField Field { get; private set; }

        /// <summary>
        /// Leaves every property null, so ReadXml must fill RegexString before IsMatch is used.
        /// </summary>
        internal BomFieldRegex()
        {
        }

        public BomFieldRegex(BomField field, string pattern, bool simplePattern = false)
        {
            Field = field;
            if (simplePattern)
            {
                SimplePattern = pattern;
                // The pattern the user typed is kept in SimplePattern, while RegexString and the
                // matcher hold the compiled form.
                RegexString = RegexPatternHelper.CompilePattern(pattern,
                    RegexPatternHelper.MatchOptions.NoEmptyResult);
            }
            else
            {
                RegexString = pattern;
            }
        }

        public bool IsMatch(string toMatch)
        {
            return m_regex.IsMatch(toMatch);
        }

        #region IXmlSerializable Members

        // Returning null from GetSchema is okay provided you don't require a schema for your document.
        // http://msdn2.microsoft.com/en-us/library/system.xml.serialization.ixmlserializable.getschema.aspx
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Moves forward to the RegexString element if the reader is not already on it.
            if (!reader.IsStartElement("RegexString"))
                reader.ReadToFollowing("RegexString");

            // Reading goes in the same order WriteXml writes: RegexString, then SimplePattern if
            // present, then BomField.
            RegexString = reader.ReadElementContentAsString("RegexString", "");

            if (reader.IsStartElement("SimplePattern"))
            {
                SimplePattern = reader.ReadElementContentAsString("SimplePattern", "");
            }

            if (reader.IsStartElement("BomField"))
            {
                Field = new BomField();
                Field.ReadXml(reader);
            }

            // Consumes the end tag of the wrapping element, leaving the reader just past this
            // object.
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteElementString("RegexString", RegexString);

            // Written only for objects built from a simple pattern, so raw-regex objects read back
            // with SimplePattern still null.
            if (SimplePattern != null)
            {
                writer.WriteElementString("SimplePattern", SimplePattern);
            }

            writer.WriteStartElement("BomField");
            Field.WriteXml(writer);
            writer.WriteEndElement();
        }

        #endregion

        #region IEquatable<BomFieldRegex> Members

        public override bool Equals(object obj) => Equals(obj as BomFieldRegex);

        /// <summary>
        /// SimplePattern is not compared, so a simple pattern and a raw regex that give the same
        /// RegexString on the same field are equal.
        /// </summary>
        public bool Equals(BomFieldRegex other)
        {
            if (other == null)
                return false;

            if (RegexString != other.RegexString)
                return false;

            if (!Field.Equals(other.Field))
                return false;

            return true;
        }

        /// <summary>
        /// Built from the same two values Equals compares, so equal objects give equal hashes.
        /// </summary>
        public override int GetHashCode() =>
            System.HashCode.Combine(RegexString, Field);

        #endregion
    }
}
