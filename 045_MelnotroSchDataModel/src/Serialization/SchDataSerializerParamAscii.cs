/*
 * Reads and writes a schematic document as text, one CR LF–terminated line per parameter list of
 * name/value pairs. In read mode the constructor loads every line into a queue, and each RECORD or
 * BINARY import instruction makes the next queued list current. The typed Read overrides then look
 * values up by name in that current list, falling back to zero, empty or a given default. In
 * create mode the Write overrides add pairs to the current set, mostly leaving out zero or empty
 * values. Each RECORD or BINARY export instruction, and EndStream, moves that set into the queue,
 * and Flush writes the queue to the file. The stream-oriented members do nothing and report no
 * streams, zero size and position zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melnotro.Sch.Base;
using Melnotro.Sch.DataModel.Serialization.Types;
using Ionic.Zlib;
using RT_SchDataModel;
using static Melnotro.Sch.DataModel.Serialization.Types.StrUtils;

namespace Melnotro.Sch.DataModel.Serialization
{
  /// <summary>
  /// Serialization of the schematic document in ParameterList ASCII format
  /// </summary>
  public class SchDataSerializerParamAscii : SchDataSerializer
  {
    /// <summary>
    /// Instruction names that mark a record boundary; import and export switch to the next
    /// parameter list only for these two.
    /// </summary>
    private const string InstructionNameBinary = "BINARY";
    private const string InstructionNameRecord = "RECORD";

    private const string BooleanTrue = "T";
    private const string BooleanFalse = "F";

    /// <summary>
    /// Byte limit per physical line when a list asks for BreakLongLines; longer lists are split and
    /// joined back on load by the "|&gt;" marker.
    /// </summary>
    private const int MaxLineLength = 160;
    
    private readonly string fileName;
    /// <summary>
    /// Queue of parameter lists, consumed from the front in read mode and appended to in create
    /// mode, then written out by Flush.
    /// </summary>
    private readonly List<ParamListInfo> parameterListInfoCollection;
    private readonly int openMode;

    public SchDataSerializerParamAscii(string file, int openMode)
    {
      this.fileName = file;
      this.openMode = openMode;
      this.parameterListInfoCollection = new List<ParamListInfo>();

      SetUseMBCS(true);
      
      // Loading happens eagerly here, so in read mode the file must exist at construction; other
      // modes start with an empty queue.
      if (openMode == (int)TFileOpenMode.FM_OPENREAD)
        LoadAsANSI();
    }

    #region ANSI format

    /// <summary>
    /// Consumes every consecutive CR LF pair, so blank lines after a line are swallowed; a lone CR
    /// or LF is left in place.
    /// </summary>
    private void SkipCRLF(byte[] data, ref int index)
    {
      while (index + 1 < data.Length && data[index] == 13 && data[index + 1] == 10)
        index += 2;
    }

    /// <summary>
    /// Stops on the CR of the next CR LF pair or at the end of the data; a CR without a following
    /// LF stays part of the line.
    /// </summary>
    private void SkipData(byte[] data, ref int index)
    {
      while (index < data.Length)
      {
        if (data[index] == 13 && index + 1 < data.Length && data[index + 1] == 10)
          break;
        
        ++index;
      }
    }

    /// <summary>
    /// Builds one logical line from one or more physical lines: a line ending in "|&gt;" loses the
    /// marker and is joined to the next. For example "A=1|&gt;" CR LF "B=2" CR LF gives "A=1B=2"
    /// plus a trailing zero byte. Chunks hold inclusive start and end indexes.
    /// </summary>
    private byte[] ReadNextLineData(byte[] data, ref int index)
    {
      var totalLength = 0;
      var chunks = new List<Tuple<int, int>>();
      while (true)
      {
        var startIndex = index;
        SkipData(data, ref index);
        
        // At least two bytes are needed to test for the marker; a line holding only "|>" adds a
        // zero-length chunk and still continues.
        if (index - startIndex > 1 && data[index - 1] == '>' && data[index - 2] == '|')
        {
          var endIndex = index - 2;
          chunks.Add(new Tuple<int, int>(startIndex, endIndex - 1));
          totalLength += endIndex - startIndex;
          // Blank lines after a continuation are also skipped here, so the join reaches the next
          // non-empty line.
          SkipCRLF(data, ref index);
          continue;
        }
        
        chunks.Add(new Tuple<int, int>(startIndex, index - 1));
        totalLength += index - startIndex;
        SkipCRLF(data, ref index);
        break;
      }
      
      var offset = 0;
      // One extra byte holds the zero terminator, and the length later handed to ParamList
      // includes it.
      var lineData = new byte[totalLength + 1];
      foreach (var chunk in chunks)
      {
        var length = chunk.Item2 - chunk.Item1 + 1;
        Array.Copy(data, chunk.Item1, lineData, offset, length);
        offset += length;
      }

      lineData[totalLength] = 0;
      return lineData;
    }

    private void LoadAsANSI()
    {
      parameterListInfoCollection.Clear();
      
      using (var stream = new FileStream(this.fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        // Empty file, nothing to load
        if (stream.Length == 0)
          return;

        // The whole file is buffered and then cut into logical lines, each turned into one
        // ParamList.
        var fileData = new byte[stream.Length];
        stream.Read(fileData, 0, (int) stream.Length);

        var index = 0;
        // Each pass advances the index by at least one CR LF or one data byte, so the loop ends. A
        // file starting with a blank line yields an empty first list.
        while (index < fileData.Length)
        {
          var rawString = ReadNextLineData(fileData, ref index);
          var paramList = new ParamList(rawString, rawString.Length, false);
          var paramListInfo = new ParamListInfo
                              {
                                ParameterList = paramList,
                                BreakLongLines = false
                              };
          parameterListInfoCollection.Add(paramListInfo);
        }
      }
    }

    private void SaveAsANSI()
    {
      var breakLineChars = new byte[] { (byte)'|', (byte)'>' };
      var eol = new byte[] { 0x0D, 0x0A };
      using (var stream = new FileStream(this.fileName, FileMode.Create, FileAccess.Write))
      {
        foreach (var parameterListInfo in parameterListInfoCollection)
        {
          var data = parameterListInfo.ParameterList.ToRawString(false, false, true);
          // For example a 400-byte list is written as 160 bytes plus "|>" CR LF, another 160 plus
          // "|>" CR LF, then 80 plus CR LF; ReadNextLineData rejoins them.
          if (parameterListInfo.BreakLongLines && data.Length > MaxLineLength)
          {
            var offset = 0;
            while (offset < data.Length)
            {
              var length = Math.Min(data.Length - offset, MaxLineLength);
              stream.Write(data, offset, length);
              offset += length;
              
              // Not EOL
              if (offset < data.Length)
                stream.Write(breakLineChars, 0, breakLineChars.Length);
              
              // EOL
              stream.Write(eol, 0, eol.Length);
            }
          }
          else
          {
            stream.Write(data, 0, data.Length);
            stream.Write(eol, 0, eol.Length);
          }
        }
      }
    }

    /// <summary>
    /// Replaces the current parameters with the front of the queue and removes it. With an empty
    /// queue the current set is just cleared, so later reads return their defaults.
    /// </summary>
    private void LoadNextParameterList()
    {
      ClearParameters();

      if (parameterListInfoCollection.Any())
      {
        parameterListInfoCollection[0].ParameterList.ForEach((name, value) => SetParameter(name, value, true));
        parameterListInfoCollection.RemoveAt(0);
      }
    }

    /// <summary>
    /// Moves the gathered parameters into the queue and clears them. An empty set is not stored, so
    /// back-to-back instructions produce no empty lines.
    /// </summary>
    private void SaveCurrentParameterList()
    {
      var paramList = GetParamsAsList();
      if (paramList.Count() > 0)
      {
        var paramListInfo = new ParamListInfo
                            {
                              ParameterList = paramList,
                              BreakLongLines = GetBreakLongLines()
                            };
        parameterListInfoCollection.Add(paramListInfo);
        ClearParameters();
      }
    }

    #endregion

    #region SchDataSerializer interface implementation

    /// <summary>
    /// Stores the last record, which no later RECORD or BINARY instruction would move into the
    /// queue.
    /// </summary>
    public override void EndStream()
    {
      if (openMode == (int)TFileOpenMode.FM_CREATE)
        SaveCurrentParameterList();
    }

    /// <summary>
    /// The stream members below have no meaning for this line format: nothing is found, and size
    /// and position are zero.
    /// </summary>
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

    /// <summary>
    /// Doubles are written with the "0.###" pattern passed to StrUtils, which caps the digits kept
    /// after the decimal point.
    /// </summary>
    private string DoubleToString(double value)
    {
      return StrUtils.DoubleToString(value, "0.###");
    }

    public override bool HasValue(string argName)
    {
      string value;
      // Only presence is tested; the value found is discarded.
      return GetParameter(argName, out value, -1);
    }

    public override TSerializerType GetSerializerType()
    {
      return TSerializerType.ST_ASCII;
    }

    public override void Flush()
    {
      if (openMode == (int)TFileOpenMode.FM_CREATE && !string.IsNullOrEmpty(fileName))
        SaveAsANSI();
    }

    #endregion

    #region Read and write methods

    #region SchDataSerializer read methods overrides

    protected override void ReadBool(out bool value, string name)
    {
      string strValue;
      // Only the exact text "T" reads as true; a missing or different value gives false, which
      // matches WriteBool writing only true values.
      value = GetParameter(name, out strValue) && strValue == BooleanTrue;
    }

    protected override void ReadBoolWithDefault(out bool value, string name, bool defaultValue)
    {
      string strValue;
      // The default applies only when the name is absent; a stored "F" or any other text gives
      // false.
      if (GetParameter(name, out strValue))
        value = strValue == BooleanTrue;
      else
        value = defaultValue;
    }

    protected override void ReadByte(out byte data, string name)
    {
      string strValue;
      int intValue;
      // Missing or non-numeric text reads as 0, the value WriteByte leaves out. Convert.ToByte
      // throws OverflowException for numbers outside 0..255.
      if (GetParameter(name, out strValue) && int.TryParse(strValue, out intValue))
      {
        data = Convert.ToByte(intValue);
      }
      else
      {
        data = 0;
      }
    }

    protected override void ReadByteAsciiOnly(out byte data, string name)
    {
      ReadByte(out data, name);
    }

    protected override void ReadByteWithDefault(out byte data, string name, byte defaultValue)
    {
      string strValue;
      int intValue;
      // The default is used when the name is absent or its text does not parse as an int.
      if (GetParameter(name, out strValue) && int.TryParse(strValue, out intValue))
      {
        data = Convert.ToByte(intValue);
      }
      else
      {
        data = defaultValue;
      }
    }

    /// <summary>
    /// Raw data has no representation in this format, so reads return an empty buffer and a count
    /// of 0, and the single-byte overload yields 0.
    /// </summary>
    protected override int ReadData(out byte[] buffer, long size, string name)
    {
      buffer = new byte[0];
      return 0;
    }

    protected override int ReadData(out byte data, string name)
    {
      byte[] buffer;
      var result = ReadData(out buffer, 1, name);
      data = buffer != null && buffer.Length > 0 ? buffer[0] : (byte)0;
      return result;
    }

    protected override void ReadDouble(out double value, string name)
    {
      string strValue;
      double doubleValue;
      // Parsing uses the TryParse imported from StrUtils rather than double.TryParse.
      if (GetParameter(name, out strValue) && TryParse(strValue, out doubleValue))
      {
        value = doubleValue;
      }
      else
      {
        value = 0.0;
      }
    }

    protected override void ReadFloat(out float value, string name)
    {
      string strValue;
      float floatValue;
      // float.TryParse here and value.ToString() in WriteFloat both use the current culture.
      if (GetParameter(name, out strValue) && float.TryParse(strValue, out floatValue))
      {
        value = floatValue;
      }
      else
      {
        value = 0.0f;
      }
    }

    protected override void ReadInt(out int value, string name)
    {
      string strValue;
      int intValue;
      if (GetParameter(name, out strValue) && int.TryParse(strValue, out intValue))
      {
        value = intValue;
      }
      else
      {
        value = 0;
      }
    }

    protected override void ReadUInt(out uint value, string name)
    {
      string strValue;
      uint uintValue;
      if (GetParameter(name, out strValue) && uint.TryParse(strValue, out uintValue))
      {
        value = uintValue;
      }
      else
      {
        value = 0;
      }
    }

    protected override void ReadIntAsciiOnly(out int value, string name)
    {
      ReadInt(out value, name);
    }

    protected override void ReadUIntAsciiOnly(out uint value, string name)
    {
      ReadUInt(out value, name);
    }

    protected override void ReadPascalReal(out double value, string name)
    {
      ReadDouble(out value, name);
    }

    /// <summary>
    /// Unlike the other integer readers this reports whether a value was found. Convert.ToInt16
    /// throws for numbers outside the short range.
    /// </summary>
    protected override bool ReadShort(out short value, string name)
    {
      string strValue;
      int intValue;
      if (GetParameter(name, out strValue) && int.TryParse(strValue, out intValue))
      {
        value = Convert.ToInt16(intValue);
        return true;
      }
      else
      {
        value = 0;
        return false;
      }
    }

    protected override void ReadShortAsciiOnly(out short value, string name)
    {
      ReadShort(out value, name);
    }

    /// <summary>
    /// Binary values use two parameters: name + "_Len" holds the compressed byte count, and name
    /// holds the zlib-compressed bytes as hex. A zero or missing length gives an empty array.
    /// Otherwise the length only gates decoding and does not size the output.
    /// </summary>
    protected override void ReadBinary(out byte[] data, string name)
    {
      var length = 0;
      ReadInt(out length, name + "_Len");

      string strValue;
      if (length > 0 && GetParameter(name, out strValue))
      {
        var compressed = HexStringToBytes(strValue);
        using (var memStreamCompressed = new MemoryStream(compressed))
        using (var memStreamDecompressed = new MemoryStream())
        {
          // The zlib stream is disposed before ToArray so that all decompressed output is in the
          // memory stream.
          using (var zlib = new ZlibStream(memStreamCompressed, CompressionMode.Decompress))
            zlib.CopyTo(memStreamDecompressed);
          data = memStreamDecompressed.ToArray();
        }
      }
      else
      {
        data = new byte[0];
      }
    }

    protected override void ReadString(out string data, string name)
    {
      string strValue;
      if (GetParameter(name, out strValue))
        data = strValue;
      else
        data = string.Empty;
    }

    protected override void ReadStringAsciiOnly(out string data, string name)
    {
      ReadString(out data, name);
    }

    protected override void ReadStringWithDefault(out string data, string name, string defaultValue)
    {
      string strValue;
      if (GetParameter(name, out strValue))
        data = strValue;
      else
        data = defaultValue;
    }

    protected override void ReadText(out string data, string name)
    {
      string strValue;
      if (GetParameter(name, out strValue))
        data = strValue;
      else
        data = string.Empty;
    }

    #endregion

    #region SchDataSerializer write methods overrides

    /// <summary>
    /// Zero is left out because ReadByte returns 0 for a missing name.
    /// </summary>
    protected override void WriteByte(byte data, string name)
    {
      if (data != 0)
        SetParameter(name, data.ToString(), false);
    }

    protected override void WriteByteAsciiOnly(byte data, string name)
    {
      WriteByte(data, name);
    }

    /// <summary>
    /// Always written, so ReadByteWithDefault reads back the stored value, even 0, instead of its
    /// default.
    /// </summary>
    protected override void WriteByteWithDefault(byte data, string name)
    {
      SetParameter(name, data.ToString(), false);
    }

    protected override void WriteBool(bool value, string name)
    {
      if (value)
        SetParameter(name, BooleanTrue, false);
    }

    /// <summary>
    /// Writing "F" explicitly makes ReadBoolWithDefault return false rather than its default.
    /// </summary>
    protected override void WriteBoolWithDefault(bool value, string name)
    {
      if (value)
        SetParameter(name, BooleanTrue, false);
      else
        SetParameter(name, BooleanFalse, false);
    }

    /// <summary>
    /// Raw data is dropped and 0 bytes are reported written.
    /// </summary>
    protected override int WriteData(byte[] buffer, long size, string name)
    {
      return 0;
    }

    protected override int WriteData(byte data, string name)
    {
      return WriteData(new[] { data }, 1, name);
    }

    protected override void WriteDouble(double value, string name)
    {
      // Values that GeomUtils.RealNumEqual treats as zero are left out and read back as 0.0.
      if (!GeomUtils.RealNumEqual(0.0, value))
        SetParameter(name, DoubleToString(value), false);
    }

    protected override void WriteFloat(float value, string name)
    {
      if (value != 0.0f)
        SetParameter(name, value.ToString(), false);
    }

    protected override void WriteInt(int value, string name)
    {
      if (value != 0)
        SetParameter(name, value.ToString(), false);
    }

    protected override void WriteIntAsciiOnly(int value, string name)
    {
      WriteInt(value, name);
    }

    protected override void WritePascalReal(double value, string name)
    {
      if (!GeomUtils.RealNumEqual(0.0, value))
        SetParameter(name, DoubleToString(value), false);
    }

    protected override void WriteShort(short value, string name)
    {
      if (value != 0)
        SetParameter(name, value.ToString(), false);
    }

    protected override void WriteShortAsciiOnly(short value, string name)
    {
      WriteShort(value, name);
    }

    /// <summary>
    /// Compresses by reading the source through a zlib stream in Compress mode, then stores the hex
    /// text and the compressed length for ReadBinary.
    /// </summary>
    protected override void WriteBinary(byte[] data, string name)
    {
      using (var memStream = new MemoryStream(data))
        using (var memStreamCompressed = new MemoryStream())
        {
          using (var zlib = new ZlibStream(memStream, CompressionMode.Compress))
            zlib.CopyTo(memStreamCompressed);
                                              
          var hexString = BytesToHexString(memStreamCompressed.ToArray());
          // Written before the data so ReadBinary finds a non-zero "_Len" and decodes the hex
          // value.
          WriteInt(Convert.ToInt32(memStreamCompressed.Length), name + "_Len");
          SetParameter(name, hexString, false);
        }
    }

    protected override void WriteString(string data, string name)
    {
      if (!string.IsNullOrEmpty(data))
        SetParameter(name, data, false);
    }

    protected override void WriteStringAsciiOnly(string data, string name)
    {
      WriteString(data, name);
    }

    protected override void WriteText(string data, string name)
    {
      if (!string.IsNullOrEmpty(data))
        SetParameter(name, data, false);
    }

    #endregion

    #region SchDataSerializer methods overrides

    /// <summary>
    /// Zero is tested exactly here, unlike WriteDouble's tolerance check; the value is read back
    /// through ReadDouble.
    /// </summary>
    public override void Export_ASCIIOnlyDouble(double value, string name)
    {
      if (value != 0.0)
        SetParameter(name, StrUtils.DelayToString(value), false);
    }

    public override void Import_ASCIIOnlyDouble(ref double value, string name)
    {
      ReadDouble(out value, name);
    }

    public override void Export_Instruction(byte argN, string argName)
    {
      // Parameters gathered for the previous record are moved into their own line before the base
      // class handles the instruction, so each RECORD or BINARY starts a new line.
      if ((argName == InstructionNameRecord) || (argName == InstructionNameBinary))
        SaveCurrentParameterList();
      base.Export_Instruction(argN, argName);
    }

    public override void Export_InstructionEx(int argN, string argName)
    {
      if ((argName == InstructionNameRecord) || (argName == InstructionNameBinary))
        SaveCurrentParameterList();
      base.Export_InstructionEx(argN, argName);
    }

    /// <summary>
    /// Joins the queued lists with '|', with each list's text coming from Append(object), which
    /// calls its ToString.
    /// </summary>
    public override string ExportToSingleString()
    {
      var resultBuilder = new System.Text.StringBuilder();
      parameterListInfoCollection.ForEach(parameterListInfo =>
      {
        if (resultBuilder.Length > 0) 
          resultBuilder.Append('|');
        resultBuilder.Append(parameterListInfo.ParameterList);
      });
      return resultBuilder.ToString();
    }

    public override void Import_Instruction(ref byte argN, string argName)
    {
      // The next queued line becomes current before the base class handles the instruction, so
      // later reads see that record's values.
      if ((argName == InstructionNameRecord) || (argName == InstructionNameBinary))
        LoadNextParameterList();
      base.Import_Instruction(ref argN, argName);
    }

    public override void Import_InstructionEx(ref int argN, string argName)
    {
      // Same as Import_Instruction: the next queued line becomes current before the base class
      // handles the instruction.
      if ((argName == InstructionNameRecord) || (argName == InstructionNameBinary))
        LoadNextParameterList();
      base.Import_InstructionEx(ref argN, argName);
    }

    #endregion

    #endregion
  }
}
