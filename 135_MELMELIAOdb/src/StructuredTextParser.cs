using System;
using System.Globalization;
using MELMELIA.Common;
using MELMELIA.Odb.Archive;

namespace MELMELIA.Odb
{
    // Implements a state machine for parsing structured text ODB++ files that
    // are composed of 'Expression = {...}' tuples. Don't use for feature files.
    //
    // To also parse 'BLOCK {...}' surrounding these tuples, we implement the
    // system as a push-down automata, returning a boolean to indicate whether
    // the contents of the block should be processed or ignored.
    internal class StructuredTextParser
    {
        private readonly FileContents m_data;
        private readonly string m_filename;
        private uint m_lineNum;

        // Indices into the FileContents array on the current line.
        private int m_valueStart;
        private int m_lineEnd;

        public delegate void NextExpressionCallback(string variableName);
        public delegate bool StartBlockCallback(string name);
        public delegate void EndBlockCallback();

        public NextExpressionCallback OnNextExpression { get; set; }
        public StartBlockCallback OnStartBlock { get; set; }
        public EndBlockCallback OnEndBlock { get; set; }

        public StructuredTextParser(FileContents data, string filename = null)
        {
            m_data = data;
            m_filename = filename ?? "";
            OnNextExpression = _ => { };
            OnStartBlock = _ => false;
            OnEndBlock = () => { };
        }

        public void Parse()
        {
            // Offset where the next line begins, one past the newline.
            int lineStart = 0; // of next line, for jump reference
            bool inBlock = false;
            bool processBlock = true; // don't process block contents unless OnStartBlock returns true

            m_lineNum = 1; // first line

            // For each line in the text file
            for (int i = 0; i < m_data.Length; m_lineNum++)
            {
                // Skip leading space and tabs
                while (m_data[i] == ' ' || m_data[i] == '\t')
                {
                    if (++i >= m_data.Length)
                        return;
                }

                // Scan is taken to return the end bound when no newline exists, so the last line
                // needs no trailing newline.
                int eol = m_data.Scan('\n', i, m_data.Length);
                // A CR before the LF is excluded so CRLF files give the same values as LF files.
                if ((eol > 0) && (m_data[eol - 1] == '\r'))
                    m_lineEnd = eol - 1;
                else
                    m_lineEnd = eol;

                lineStart = eol + 1; // start of next line

                // Comment lines starting with '#' and blank lines are skipped.
                if ((m_data[i] != '#') && (m_lineEnd != i))
                {
                    int equalPos = m_data.Scan('=', i, m_lineEnd);
                    if (equalPos == m_lineEnd)
                    {
                        // No = sign, so must be a block being opened or closed.
                        if (inBlock)
                        {
                            // Inside a block only '}' may appear without '='; blocks do not nest.
                            if (m_data[i] == '}')
                            {
                                inBlock = false;
                                // OnEndBlock only pairs with blocks whose contents were processed;
                                // a skipped block just re-enables processing.
                                if (processBlock)
                                    OnEndBlock();
                                else
                                    processBlock = true;
                            }
                            else
                            {
                                throw new OdbException(CurrentFileLocation, "Invalid line: no equals sign found");
                            }
                        }
                        else if (m_data[m_lineEnd - 1] == '{')
                        {
                            // The block name is the text before the trailing '{', trimmed, e.g.
                            // "STEP-REPEAT {" gives "STEP-REPEAT".
                            string blockName = m_data.GetString(i, m_lineEnd - i - 1).Trim();
                            processBlock = OnStartBlock(blockName);
                            inBlock = true;
                        }
                        else
                        {
                            throw new OdbException(CurrentFileLocation, "Invalid line: no equals sign found");
                        }
                    }
                    else if (equalPos == i)
                    {
                        throw new OdbException(CurrentFileLocation, "Invalid line: empty variable name");
                    }
                    else
                    {
                        // Key found and no skip, parse what comes after.
                        if (processBlock)
                        {
                            // Set before the callback so CurrentValue can read the text after '='
                            // during OnNextExpression.
                            m_valueStart = equalPos + 1;
                            // The variable name is passed untrimmed, so spaces before '=' stay
                            // part of it.
                            OnNextExpression(m_data.GetString(i, equalPos - i));
                        }
                    }
                }

                i = lineStart;
            }
        }

        // Gets a string containing the v alue after the current variable name.
        public string CurrentValue
        {
            get
            {
                // Valid only inside an OnNextExpression callback for the current line.
                return m_data.GetString(m_valueStart, m_lineEnd - m_valueStart).Trim();
            }
        }

        /// <summary>
        /// With no filename the location is the default value, so errors carry no file or line.
        /// </summary>
        public FileLocation CurrentFileLocation =>
            string.IsNullOrEmpty(m_filename) ? default(FileLocation) : new FileLocation(m_filename, m_lineNum);

        /// <summary>
        /// Gets the current value as an unsigned integer, or null if not a valid unsigned integer.
        /// </summary>
        public uint? CurrentValueAsUint => TryParseUInt(CurrentValue);

        /// <summary>
        /// Tries to parse a string as an unsigned valid in accordance with the ODB++ spec:
        /// https://odbplusplus.com/wp-content/uploads/sites/2/2021/06/ODB_Format_Spec_v8.1_2016.pdf
        /// </summary>
        /// <returns>
        /// The parse value, or <see langword="null"/> if the string value failed to parse as
        /// an unsigned integer.
        /// </returns>
        public static uint? TryParseUInt(string value) =>
            uint.TryParse(
                value,
                NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite,
                CultureInfo.InvariantCulture,
                out var result)
                ? result
                : (uint?)null;

        /// <summary>
        /// Parses a string as an unsigned valid in accordance with the ODB++ spec:
        /// https://odbplusplus.com/wp-content/uploads/sites/2/2021/06/ODB_Format_Spec_v8.1_2016.pdf
        /// </summary>
        /// <param name="value">The string value.</param>
        /// <returns>The parsed value.</returns>
        /// <exception cref="OdbException">
        /// Thrown if the value failed to parse as an unsigned integer.
        /// </exception>
        public static uint ParseUInt(string value)
        {
            if (TryParseUInt(value) is uint result)
                return result;

            throw new OdbException($"Invalid integer value: '{value}'");
        }
    }
}
