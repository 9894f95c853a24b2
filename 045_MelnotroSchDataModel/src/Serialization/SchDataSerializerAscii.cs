/*
 * Reads a text schematic file as a queue of lines, then hands out whitespace-separated tokens from
 * it one at a time in the order the caller asks for values. The constructor loads each
 * CRLF-terminated line into lineList and makes the first one current. Each typed Read method takes
 * one token from currentLine, parses it, and falls back to zero or a default when parsing fails.
 * When a read empties the current line, the next queued line takes its place. Tokens in single
 * quotes may contain spaces, and Import_FullLine takes the rest of a line whole. Only read mode
 * opens; stream navigation, position and writing do nothing or report zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Melnotro.Sch.DataModel.Serialization.Types;
using RT_SchDataModel;


namespace Melnotro.Sch.DataModel.Serialization
{
    public class SchDataSerializerAscii : SchDataSerializer
    {
        /// <summary>
        /// The quote character in two forms; the integer form lets the switch in ReadToken treat a
        /// quote as a token terminator.
        /// </summary>
        const char StringDelimiter = '\'';
        const int StringDelimiterOrd = 0x27;
        const int SpaceOrd = 0x20;

        /// <summary>
        /// Only the exact token "1" reads as true; any other token, including an empty one, reads
        /// as false.
        /// </summary>
        const string BooleanTrue = "1";

        /// <summary>
        /// Lines not yet consumed, in file order; GetNextLine removes them from the front.
        /// </summary>
        List<string> lineList;

        /// <summary>
        /// Unconsumed remainder of the line being tokenised; ReadToken cuts tokens from its front,
        /// and it stays empty once the queue runs out.
        /// </summary>
        string currentLine;

        /// <summary>
        /// Initializes a new instance of the SchDataSerializerAscii.
        /// </summary>
		public SchDataSerializerAscii(string file, int openMode)
        {
            // Any open mode other than 0 is rejected before the file is opened.
            if (openMode != 0)
            {
                throw new Exception("Serializer supports Read mode only");
            }

            lineList = new List<string>();

            LoadDataFromFile(file);

            // Makes the first line current so the first Read call has something to tokenise; an
            // empty file leaves an empty string here.
            currentLine = GetNextLine();
        }

        /// <summary>
        /// Dequeues the front line. Returns an empty string rather than null when no lines remain,
        /// so the end of the data looks like an empty line to callers.
        /// </summary>
        private string GetNextLine()
        {
            string result = "";
            if (lineList.Any())
            {
                result = lineList[0];
                lineList.RemoveAt(0);
            }

            return result;
        }

        /// <summary>
        /// Reads the whole file into memory in one go and splits it with ReadNextLine, appending
        /// each line to lineList; a zero-length file adds nothing.
        /// </summary>
        private void LoadDataFromFile(string fileName)
        {
            // Open file for reading
            FileStream src = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            
            // The using block disposes the stream on the early return for an empty file as well.
            using (src)
            {

                // Read contents of the file into the array
                if (src.Length == 0)
                    // No data
                    return;

                byte[] m_buffer = new byte[src.Length];
                src.Read(m_buffer, 0, (int)src.Length);

         
                int index = 0;
                // Each ReadNextLine call moves index past one line and its CR LF. A trailing CR LF
                // therefore adds no empty last line: "a\r\nb\r\n" (6 bytes) gives "a" and "b", and
                // index ends at 6.
                while (index < m_buffer.Length)
                {
                    string line = ReadNextLine(m_buffer, ref index);
                    lineList.Add(line);
                }
            }
           
        }

        /// <summary>
        /// Skips a CR LF pair only when both bytes are present; a lone CR, a lone LF or a CR in the
        /// last byte stays where it is.
        /// </summary>
        private void SkipCRLF(Byte[] data, ref int index)
        {
            if (index + 1 < data.Length &&
                data[index] == 13 && data[index + 1] == 10)
                // CR, LF
                index += 2;

        }

        /// <summary>
        /// Moves index to the first CR that is directly followed by LF, or to the end of data; bare
        /// CR or LF bytes remain part of the line.
        /// </summary>
        private void SkipData(byte[] data, ref int index)
        {
            while (index < data.Length && !(data[index] == 13 && index + 1 < data.Length && data[index + 1] == 10))
                index++;
        }
            

        /// <summary>
        /// Returns the bytes from the starting index up to the next CR LF, decoded with
        /// Encoding.Default, and leaves index just after that pair. Example: "ab\r\ncd" from index
        /// 0 gives "ab", and index becomes 4.
        /// </summary>
        private string ReadNextLine(byte[] data, ref int index)
        {

            int startIndex = index;
            SkipData(data, ref index);
            int len = (int)(index - startIndex);

            SkipCRLF(data, ref index);

            return Encoding.Default.GetString(data, startIndex, len);
        }
      

        /// <summary>
        /// Strips leading spaces, LFs and CRs from data in place and stops at the first other
        /// character; tabs are not stripped.
        /// </summary>
        private void DeleteDelimiters(ref string data)
        {
            while (!String.IsNullOrEmpty(data))
            {
                // Characters above 255 are compared by their code, and any such character is a
                // non-delimiter.
                int ch = data.First();
                switch (ch)
                {
                    case SpaceOrd:
                    case 10:
                    case 13:
                        data = data.Substring(1);
                        break;
                    default:
                        return;

                }            
            }
        }

        /// <summary>
        /// Removes one token from the front of data and returns it trimmed, leaving data at the
        /// start of the next token. A token is either a single-quoted run, which may hold spaces,
        /// or a bare run that ends at a space, quote, CR or LF. Examples: "'A B' 12" returns "A B"
        /// and leaves "12"; "12'x'" returns "12" and leaves "'x'".
        /// </summary>
        private string ReadToken(ref string data)
        {

            if (String.IsNullOrEmpty(data))
                return String.Empty;

            DeleteDelimiters(ref data);

            if (String.IsNullOrEmpty(data))
                return String.Empty;


            StringBuilder str = new StringBuilder();

            // Quoted form: characters up to the next quote are taken literally, and a missing
            // closing quote takes the rest of the line. A quote cannot be escaped inside a quoted
            // token.
            if (data[0] == StringDelimiter)
            {
                data = data.Substring(1);
                while (!String.IsNullOrEmpty(data) && data[0] != StringDelimiter)
                {
                    str.Append(data[0]);
                    data = data.Substring(1);
                }

                if (!String.IsNullOrEmpty(data) && data[0] == StringDelimiter)
                    data = data.Substring(1);

                // Dropping the delimiters that follow empties currentLine when only whitespace
                // remains, which lets the caller move to the next line.
                DeleteDelimiters(ref data);
                // Trim also removes spaces just inside the quotes, so "' A '" yields "A".
                return str.ToString().Trim();
            }

            while (!String.IsNullOrEmpty(data))
            {
                int ch = data.First();
                switch (ch)
                {
                    case SpaceOrd:
                    case StringDelimiterOrd:
                    case 10:
                    case 13:
                        // The terminating quote is not consumed; it opens the next token.
                        DeleteDelimiters(ref data);
                        return str.ToString().Trim();
                    default:
                        break;
                }

                str.Append(data[0]);
                data = data.Substring(1);
            }

            return str.ToString().Trim();

        }


        /// <summary>
        /// A single flat text file has no streams to navigate, so these members do nothing and
        /// report no streams, with a position and size of 0.
        /// </summary>
        public override void EndStream()
        {
            
        }

        public override void FindCloseStream()
        {
           
        }

        public override bool FindFirstStream(string argName)
        {
            return false;
        }

        public override bool FindNextStream()
        {
            return false;
        }

        public override int Position()
        {
            return 0;
        }

        public override void Seek(int argPosition)
        {
        }

        public override int Size()
        {
            return 0;
        }

        public override void StartStream(string argSection, string argName)
        {
           
        }

        public override bool StreamExists(string argSection, string argName)
        {
            return false;
        }

        public override TSerializerType GetSerializerType()
        {
            return TSerializerType.SchAsciiSerializer;
        }

        /// <summary>
        /// Every name reports as present. The name arguments of the Read methods are ignored, so
        /// values are matched purely by their order.
        /// </summary>
        public override bool HasValue(string argName)
        {
            return true;
        }


        #region -------------- Reading ------------------

        /// <summary>
        /// Takes one token and compares it with BooleanTrue. After each read, an exhausted
        /// currentLine is replaced by the next queued line; the token readers below all share this
        /// step.
        /// </summary>
        protected override void ReadBool(out bool value, string name)
        {
            String str = ReadToken(ref currentLine);

            value = (str == BooleanTrue);
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        /// <summary>
        /// The default is ignored: a missing or unparsable token still gives false.
        /// </summary>
        protected override void ReadBoolWithDefault(out bool value, string name, bool defaultValue)
        {
            ReadBool(out value, name);
        }

        /// <summary>
        /// Parses as Int32 and then converts. Convert.ToByte throws OverflowException for values
        /// outside 0 to 255, such as "300" or "-1", whereas unparsable text gives 0.
        /// </summary>
        protected override void ReadByte(out byte data, string name)
        {
            int value;
            if (Int32.TryParse(ReadToken(ref currentLine), out value))
                data = Convert.ToByte(value);
            else
                data = 0;
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        /// <summary>
        /// Same as ReadByte, except that a missing or unparsable token gives defaultValue.
        /// </summary>
        protected override void ReadByteWithDefault(out byte data, string name, byte defaultValue)
        {
            int value;
            if (Int32.TryParse(ReadToken(ref currentLine), out value))
                data = Convert.ToByte(value);
            else
                data = defaultValue;
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        /// <summary>
        /// Raw bytes have no text form here: the buffer comes back empty with a count of 0, and no
        /// token is consumed.
        /// </summary>
        protected override int ReadData(out byte[] buffer, long size, string name)
        {
            buffer = new byte[0];
            return 0;
        }

        protected override int ReadData(out byte data, string name)
        {
            byte[] buffer;
            int result = ReadData(out buffer, 1, name);
            // The buffer from the sized overload is always empty here, so the byte reads as 0.
            data = buffer.Length > 0 ? buffer[0] : (byte)0;
            return result;
        }

        protected override void ReadDouble(out double value, string name)
        {
            double result;
            if (StrUtils.TryParse(ReadToken(ref currentLine), out result))
                value = result;
            else
                value = 0.0d;
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        protected override void ReadFloat(out float value, string name)
        {
            float result;
            // float.TryParse here uses the current culture's number format, while ReadDouble
            // parses through StrUtils.TryParse.
            if (float.TryParse(ReadToken(ref currentLine), out result))
                value = result;
            else
                value = 0.0f;
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        protected override void ReadInt(out int value, string name)
        {
            int result;
            if (Int32.TryParse(ReadToken(ref currentLine), out result))
                value = result;
            else
                value = 0;
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        protected override void ReadUInt(out uint value, string name)
        {
            uint result;
            // A negative token fails UInt32 parsing and reads as 0.
            if (UInt32.TryParse(ReadToken(ref currentLine), out result))
                value = result;
            else
                value = 0;
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        protected override void ReadPascalReal(out double value, string name)
        {
            double result;
            if (StrUtils.TryParse(ReadToken(ref currentLine), out result))
                value = result;
            else
                value = 0.0d;
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        /// <summary>
        /// Moves to the next line before parsing and reports through its result whether the token
        /// parsed. Convert.ToInt16 throws for parsed values outside -32768 to 32767.
        /// </summary>
        protected override bool ReadShort(out short value, string name)
        {
            string result = ReadToken(ref currentLine);
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();

            int data;
            if (Int32.TryParse(result, out data))
            {
                value = Convert.ToInt16(data);
                return true;
            }

            value = 0;
            return false;

        }

        protected override void ReadString(out string data, string name)
        {
            data = ReadToken(ref currentLine);
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }

        /// <summary>
        /// Behaves the same as ReadString: it takes one token, so a text value with spaces must be
        /// quoted.
        /// </summary>
        protected override void ReadText(out string data, string name)
        {
            data = ReadToken(ref currentLine);
            if (String.IsNullOrEmpty(currentLine))
                currentLine = GetNextLine();
        }        
        #endregion

        #region -------------- Writing ------------------
        /// <summary>
        /// Only read mode opens, so writes never reach a file and report zero bytes.
        /// </summary>
        protected override int WriteData(byte[] buffer, long size, string name)
        {
            return 0;
        }
        
        protected override int WriteData(byte data, string name)
        {
            return WriteData(new byte[] { data }, 1, name);
        }
        #endregion

        #region -------------- Export/Import methods ------------------
        public override void Export_Instruction(byte argN, string argName)
        {
            // Do nothing            
        }

        public override void Export_InstructionEx(int argN, string argName)
        {
            // Do nothing            
        }

        /// <summary>
        /// Reads the coordinate as a short token, then converts it with SchDataUtils using a second
        /// argument of 0; a missing token converts from 0.
        /// </summary>
        public override void Import_Coord(ref int argN, string argName)
        {
            short data;
            ReadShort(out data, argName);
            argN = SchDataUtils.GetCoord_DXP2004SP1_To_DXP2004SP2(data, 0);
        }

        /// <summary>
        /// Takes whatever remains of the current line, spaces and quotes included, without
        /// tokenising, then always moves on to the next line. If earlier reads consumed part of the
        /// line, only the remainder is returned.
        /// </summary>
        public override void Import_FullLine(out string argData, string argName)
        {
            argData = currentLine;

            currentLine = GetNextLine();
        }

        /// <summary>
        /// Consumes and discards one token; argN is always set to 0, so the instruction value in
        /// the text is not returned.
        /// </summary>
        public override void Import_Instruction(ref byte argN, string argName)
        {
            argN = 0;
            string instruction;   //   dummy
            ReadString(out instruction, argName);
        }

        public override void Import_InstructionEx(ref int argN, string argName)
        {
            argN = 0;
            string instruction;   //   dummy
            ReadString(out instruction, argName);
        }

        /// <summary>
        /// A string with spaces fills the rest of a line, so this defers to Import_FullLine.
        /// </summary>
        public override void Import_StringWithSpaces(ref String argN, string argName)
        {
            Import_FullLine(out argN, argName);
        }
        #endregion -------------- Import methods ------------------
    }
}
