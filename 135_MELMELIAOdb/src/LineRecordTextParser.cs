using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using MELMELIA.Errors;
using MELMELIA.Odb.Archive;
using MELMELIA.Common;

namespace MELMELIA.Odb
{
    /// <summary>
    /// Iterator that parses line records sequentially in a stream
    /// </summary>
    internal class LineRecordTextParser : IWarningsSource
    {
        /// <summary>
        /// An id more than this far past the current entry count switches the table to a sparse
        /// collection, so a huge id cannot force a huge dense allocation.
        /// </summary>
        private const int SparseKeyCollectionThreshold = 1000;

        /// <summary>
        /// Create a new line record parser.
        /// </summary>
        /// <param name="data">Data for stream to be parsed</param>
        /// <param name="filename">Name of the file, used to report error locations</param>
        public LineRecordTextParser(FileContents data, string filename = null)
        {
            m_data = data;
            m_filename = filename ?? "";

            // The default callback stops after the first record, so callers must set OnNextRecord
            // to read the whole file.
            OnNextRecord = recordType =>
            {
                return false;
            };
        }

        /// <summary>
        /// Сompute the next data within the stream.
        /// The users OnNextRecord callback will be called per record
        /// </summary>
        public void Parse()
        {
            try
            {
                int currentLine = 0;

                m_pos = 0;
                m_lineNum = 1;

                // The position and line number reset here, so a later call to Parse reads the file
                // again from the start.
                for (; m_pos < m_data.Length; m_pos = currentLine, m_lineNum++)
                {
                    m_lineStart = m_pos;

                    // Invalidate the field layout for the upcoming record
                    m_currentFieldCount = null;

                    int endOfLine = m_data.Scan('\n', m_pos, m_data.Length);

                    // endOfLine will point at either '\n' or the end of the data.
                    // Find the start of the next line by adding 1.
                    // If we are using windows-style line endings then there will be a 
                    // '\r' before the '\n'. Strip that off too
                    if (endOfLine > 0 && m_data[endOfLine - 1] == '\r')
                    {
                        m_lineEnd = endOfLine - 1;
                    }
                    else
                    {
                        m_lineEnd = endOfLine;
                    }

                    currentLine = endOfLine + 1;

                    // Sanity check
                    if (m_lineEnd - m_pos >= short.MaxValue)
                    {
                        throw new OdbException("Line too long");
                    }

                    // An empty line puts '\n' here and falls through to the record-type code,
                    // where Scan finds no space.
                    switch ((char)m_data[m_pos])
                    {
                        case '#':
                            continue;
                        case '$':
                            ParseSymbolName(m_pos + 1, m_lineEnd);
                            continue;
                        case '@':
                            ParseAttributeName(m_pos + 1, m_lineEnd);
                            continue;
                        case '&':
                            ParseAttributeTextString(m_pos + 1, m_lineEnd);
                            continue;
                        // Lines starting with '%' are not special-cased and go through the normal
                        // record-type path below.
                        case '%':
                            // Not a begin-record command, but still need to act
                            break;
                    }

                    int firstSpace = m_data.Scan(' ', m_pos, m_lineEnd);

                    // A line that begins with a space has no record type and is skipped.
                    if (firstSpace != m_pos)
                    {
                        m_currentRecordType = GetLineRecordType(m_pos, firstSpace - m_pos);
                        m_pos = firstSpace + 1;

                        if (m_currentRecordType != LineRecordType.Null)
                        {
                            bool doContinue = OnNextRecord(m_currentRecordType);
                            if (!doContinue)
                            {
                                // The handler returned false, so the rest of the file is left
                                // unread.
                                break;
                            }
                        }
                    }
                }
            }
            catch (OdbException ex) when (ex.Location.IsEmpty)
            {
                throw new OdbException(CurrentFileLocation, ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Return the string of the all fields in the current record
        /// </summary>
        public string CurrentRecordAllFields
        {
            get
            {
                if (CurrentRecordFieldCount == 0)
                {
                    return "";
                }

                int start = CurrentRecordFields[0].offset;
                // The span reaches from the first field to the end of the last one, so the spaces
                // between fields are kept.
                int end = CurrentRecordFields[m_currentFieldCount.Value - 1].offset;
                end += CurrentRecordFields[m_currentFieldCount.Value - 1].length;
                int length = end - start;

                return m_data.GetString(start, length);
            }
        }

        /// <summary>
        /// Load the layout of fields for the current record.
        /// It is sufficient to just examine the first character of each field.
        /// </summary>
        private void ParseCurrentRecordFields()
        {
            int fieldCount = 0;
            int endOfField;
            int nextField;
            int startOfField = m_pos;

            while (true)
            {
                while (startOfField < m_lineEnd && m_data[startOfField] == ' ')
                {
                    // Skip over white space
                    startOfField++;
                }

                if (startOfField >= m_lineEnd || m_data[startOfField] == ';') // ';' introduces a comment
                {
                    break;
                }

                if (m_data[startOfField] == '\'')
                {
                    // Scan from between the single quotes
                    startOfField++;
                    // A missing closing quote makes Scan return the line end, so the field takes
                    // the rest of the line.
                    endOfField = m_data.Scan('\'', startOfField, m_lineEnd);
                    nextField = endOfField + 1;
                }
                else
                {
                    endOfField = startOfField + 1;

                    while (endOfField < m_lineEnd)
                    {
                        char currentChar = (char)m_data[endOfField];
                        if (currentChar == ' ' || currentChar == ';')
                        {
                            break;
                        }
                        endOfField++;
                    }

                    nextField = endOfField;
                }

                (int offset, int length) currentFieldOffset = (startOfField, endOfField - startOfField);
                // The offset list is reused from record to record to avoid allocating; only the
                // first fieldCount entries belong to the current record.
                if (fieldCount < m_currentFieldOffsets.Count)
                {
                    m_currentFieldOffsets[fieldCount] = currentFieldOffset;
                }
                else
                {
                    m_currentFieldOffsets.Add(currentFieldOffset);
                }

                fieldCount++;
                startOfField = nextField;
            }

            m_currentFieldCount = fieldCount;
        }

        private List<(int offset, int length)> CurrentRecordFields
        {
            get
            {
                if (!m_currentFieldCount.HasValue)
                {
                    ParseCurrentRecordFields();
                }

                return m_currentFieldOffsets;
            }
        }

        /// <summary>
        /// Number of fields in current record
        /// </summary>
        public int CurrentRecordFieldCount
        {
            get
            {
                if (!m_currentFieldCount.HasValue)
                {
                    ParseCurrentRecordFields();
                }

                // Callers may read only the first fieldCount entries of the offset list.
                return m_currentFieldCount.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Physical line within the file stream
        /// </summary>
        public FileLocation CurrentFileLocation => m_filename.Length > 0 
            ? new FileLocation(m_filename, m_lineNum) 
            : default(FileLocation);

        /// <summary>
        /// Assert the current record has at least a certain number of fields
        /// </summary>
        public void AssertMinimumFieldCount(int fieldCount)
        {
            if (CurrentRecordFieldCount < fieldCount)
            {
                throw new OdbException(CurrentFileLocation, $"Invalid {m_currentRecordType} record");
            }
        }

        /// <summary>
        /// Current record field value as an int
        /// </summary>
        public int FieldAsInt(int index)
        {
            (int offset, int length) = CurrentRecordFields[index];

            if (m_data.TryGetInt(offset, length, out int value))
            {
                return value;
            }
            else
            {
                // A bad integer gives a warning and the value 0, so parsing goes on with 0 in that
                // field.
                ReportWarning("Invalid integer: '" + FieldAsString(index) + "'");
                return 0;
            }
        }

        public short FieldAsShort(int index)
        {
            int value = FieldAsInt(index);

            try
            {
                // Values outside -32768..32767 become 0 with a warning, and no exception escapes.
                return checked((short)value);
            }
            catch (OverflowException)
            {
                ReportWarning("Invalid integer: '" + FieldAsString(index) + "'");
                return 0;
            }
        }

        /// <summary>
        /// Current record field value as a float
        /// </summary>
        public float FieldAsFloat(int index)
        {
            (int offset, int length) = CurrentRecordFields[index];

            if (m_data.TryGetFloat(offset, length, out float value))
            {
                return value;
            }
            else
            {
                ReportWarning("Invalid float: '" + FieldAsString(index) + "'");
                return 0;
            }
        }

        /// <summary>
        /// Current record field value as a string
        /// </summary>
        public string FieldAsString(int index)
        {
            (int offset, int length) = CurrentRecordFields[index];

            return m_data.GetString(offset, length);
        }

        /// <summary>
        /// Symbol lookup by name index
        /// </summary>
        public IReadOnlyIntKeyCollection<string> SymbolNames => m_symbolNames ?? ReadOnlyIntKeyCollection.Empty<string>();

        /// <summary>
        /// Attribute lookup by name index
        /// </summary>
        public IReadOnlyIntKeyCollection<string> AttributeNames => m_attributeNames ?? ReadOnlyIntKeyCollection.Empty<string>();

        /// <summary>
        /// Attribute text value lookup 
        /// </summary>
        public IReadOnlyIntKeyCollection<string> AttributeTextStrings => m_attributeTextStrings ?? ReadOnlyIntKeyCollection.Empty<string>();

        /// <summary>
        /// Current record field value as a character
        /// </summary>
        public byte FieldAsChar(int index)
        {
            (int offset, int length) = CurrentRecordFields[index];

            // Only the first character is returned; any extra characters give a warning.
            if (length > 1)
            {
                ReportWarning("Invalid single character field: '" + FieldAsString(index) + "'");
            }

            return m_data[offset];
        }

        /// <summary>
        /// Current record units.
        /// Gets parsed from the current branch in the job matrix.
        /// </summary>
        public Units Units { get; set; }

        /// <summary>
        /// Returns the file name and line number
        /// </summary>
        public override string ToString() => CurrentFileLocation.ToString();

        public IObservable<Warning> Warnings => m_warnings;

        /// <summary>
        /// Callback to be defined by the user.
        /// Called when a new record becomes available
        /// </summary>
        public NextRecordCallback OnNextRecord { get; set; }

        public delegate bool NextRecordCallback(LineRecordType recordType);

        private void ParseUnits()
        {
            // Skips the "UNITS=" prefix. The rest of the line must be exactly MM or INCH, with no
            // spaces.
            m_pos += 6;

            string units = m_data.GetString(m_pos, m_lineEnd - m_pos);

            if (units == "MM")
            {
                this.Units = Units.Metric;
            }
            else if (units == "INCH")
            {
                this.Units = Units.Imperial;
            }
            else
            {
                throw new OdbException(CurrentFileLocation, "Invalid UNITS directive: '" + units + "'");
            }
        }

        private void ParseSymbolName(int start, int lineEnd)
        {
            bool ok = ParseLookupRecord(start, lineEnd, ref m_symbolNames);

            if (!ok) ReportWarning(CurrentFileLocation, "Invalid symbol name record");
        }

        private void ParseAttributeName(int start, int lineEnd)
        {
            bool ok = ParseLookupRecord(start, lineEnd, ref m_attributeNames);

            if (!ok) ReportWarning(CurrentFileLocation, "Invalid attribute name record");
        }

        private void ParseAttributeTextString(int start, int lineEnd)
        {
            bool ok = ParseLookupRecord(start, lineEnd, ref m_attributeTextStrings, true);

            if (!ok) ReportWarning(CurrentFileLocation, "Invalid attribute text string record");
        }

        /// <summary>
        /// Parse a '$', '@' or '&' id-value pair.
        ///
        /// See Appendix C in the ODB++ specification for a description of the record format.
        /// </summary>
        /// <param name="start">Position of the ID in the line</param>
        /// <param name="lineEnd">End of the line</param>
        /// <param name="lookup">The ID and value are added to this collection</param>
        /// <param name="allowEmpty">Whether an empty value is accepted</param>
        private bool ParseLookupRecord(int start, int lineEnd, ref IIntKeyCollection<string> lookup, bool allowEmpty = false)
        {
            // Each table is created on the first record of its kind; before that the public
            // properties return empty collections.
            lookup = lookup ?? new IntKeyCollection<string>();

            int idStart = start;
            int firstSpace = m_data.Scan(' ', idStart, lineEnd);

            // A missing space, or a space right after the prefix, means the line has no id.
            if (firstSpace == lineEnd || firstSpace == start)
            {
                return false;
            }

            string idStr = m_data.GetString(idStart, firstSpace - idStart);

            if (!int.TryParse(idStr, out int id))
            {
                return false;
            }

            // For example, with 10 names loaded, id 1011 switches to the sparse form, while id
            // 1010 does not.
            if (id > lookup.Count + SparseKeyCollectionThreshold)
            {
                ConvertLookupToSparseCollection(ref lookup);
            }

            int valueStart = firstSpace + 1;

            // A value of one character or none is rejected unless empty values are allowed, as for
            // '&' attribute texts.
            if (!allowEmpty && valueStart >= lineEnd - 1)
            {
                return false;
            }

            string value = m_data.GetString(valueStart, lineEnd - valueStart).Trim();

            // A repeated id replaces the earlier value without a warning.
            lookup[id] = value;

            return true;
        }

        private void ConvertLookupToSparseCollection(ref IIntKeyCollection<string> lookup)
        {
            // Only the dense collection is converted, so a table already in sparse form stays as
            // it is.
            if (lookup is IntKeyCollection<string>)
            {
                lookup = new SparseIntKeyCollection<string>(lookup);
            }
        }

        /// <summary>
        /// Determine line record type w/o allocating by examining a string slice
        /// in the data.
        /// </summary>
        private LineRecordType GetLineRecordType(int start, int length)
        {
            // An ID= line is no record, however short its value.
            if (m_data.Matches("ID=", start)) return LineRecordType.Null;

            // Record names of up to four characters fit into LineRecordType's packed value; longer
            // ones are handled below.
            switch (length)
            {
                case 1:
                    return new LineRecordType(m_data[start]);

                case 2:
                    return new LineRecordType(m_data[start], m_data[start + 1]);

                case 3:
                    return new LineRecordType(m_data[start], m_data[start + 1], m_data[start + 2]);

                case 4:
                    return new LineRecordType(
                        m_data[start], 
                        m_data[start + 1], 
                        m_data[start + 2],
                        m_data[start + 3]
                        );

                default:
                    // Special handling because these won't fit into the uint
                    if (m_data.Matches("UNITS=", start))
                    {
                        // UNITS= is applied here and yields Null, so no callback runs for it.
                        ParseUnits();
                    }
                    else if (!m_data.Matches("VPL_", start))
                     {
                        ReportWarning($"Invalid record type of length {length}: '{m_data.GetString(start, length)}'");
                    }
                    return LineRecordType.Null;
            }
        }

        private void ReportWarning(string message)
        {
            ReportWarning(default(FileLocation), message);
        }

        private void ReportWarning(FileLocation location, string message)
        {
            m_warningMessages = m_warningMessages ?? new HashSet<string>();

            // Duplicates are matched on message text only, so the same message from a later line
            // is not reported again.
            if (m_warningMessages.Contains(message))
            {
                // Don't report duplicate warnings from the same file
                return;
            }

            m_warningMessages.Add(message);

            // A warning with no location gets the current line when it is raised.
            location = location.IsEmpty ? CurrentFileLocation : location;
            m_warnings.OnNext(new Warning(location, $"{message}"));
        }

        private readonly FileContents m_data;
        private readonly string m_filename;
        private HashSet<string> m_warningMessages;
        private int m_lineStart;
        private int m_lineEnd;
        private int m_pos;
        private uint m_lineNum;
        private LineRecordType m_currentRecordType;
        private int? m_currentFieldCount = null;
        private readonly List<(int offset, int length)> m_currentFieldOffsets = new List<(int offset, int length)>();
        private IIntKeyCollection<string> m_symbolNames;
        private IIntKeyCollection<string> m_attributeNames;
        private IIntKeyCollection<string> m_attributeTextStrings;
        /// <summary>
        /// A plain subject, so a subscriber sees only the warnings raised after it subscribed.
        /// </summary>
        private readonly Subject<Warning> m_warnings = new Subject<Warning>();
    }
}
