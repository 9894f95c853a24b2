/*
 * Adapts the serializer's record-based read and write calls to a JSON file that holds one array of
 * flat objects, one object per record. When loading, the constructor parses the whole file into
 * objectList. Each RECORD or BINARY instruction on import then moves currentObject forward, and
 * the typed Read methods look up named parameters on it. When exporting, each such instruction
 * stores the object being built and opens a new one for the Write methods to fill; EndStream
 * stores the last one and Flush writes the list, so EndStream must come before Flush. Record types
 * are kept as text names, translated to and from binary codes by two dictionaries built once per
 * instance.
 */
using Melnotro.Eda.Common.Data;
using Melnotro.Sch.DataModel.Serialization.Types;
using Ionic.Zlib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Rt_Schematic;
using RT_SchDataModel;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.Serialization
{
    /// <summary>
    /// JSON SchDataSerializer implementation for parameter files.
    /// </summary>
    public class SchDataSerializerParamJSON : SchDataSerializer
    {
        private readonly string fileName;
        /// <summary>
        /// Every object read from or written to the file, in file order; the ObjectIndex given to a
        /// new object on export is the position it will take here.
        /// </summary>
        private readonly List<JSONObject> objectList;
        /// <summary>
        /// Controls behaviour: 0 loads the file in the constructor, and 0xFF00 enables storing in
        /// EndStream and saving in Flush; any other value does neither.
        /// </summary>
        private readonly int openMode;
        private readonly Dictionary<int, string> dictionaryObjectTypeByBinaryCode;
        private readonly Dictionary<string, int> dictionaryBinaryCodeByObjectType;
        /// <summary>
        /// The object that the Read and Write methods act on. It is null when the index is out of
        /// range, which makes every read return its default and every write do nothing; on export
        /// it stays null until the first RECORD or BINARY instruction, so earlier writes are lost.
        /// </summary>
        private JSONObject currentObject;
        /// <summary>
        /// Starts at -1 so that the first MoveToNextObject lands on element 0.
        /// </summary>
        private int currentObjectIndex;

        public SchDataSerializerParamJSON(string file, int openMode)
        {
            this.fileName = file;
            this.openMode = openMode;

            this.objectList = new List<JSONObject>();
            this.currentObjectIndex = -1;

            this.dictionaryObjectTypeByBinaryCode = CreateObjectTypeByBinaryCodeDictionary();
            this.dictionaryBinaryCodeByObjectType = CreateBinaryCodeByObjectTypeDictionary();

            // Only openMode 0 reads the file; in any other mode objectList starts empty and is
            // filled by StoreCurrentObject.
            if (openMode == 0)
            {
                LoadFromFile();
            }
        }

        private const int BinaryCodeHeader = 0;
        private const int BinaryCodeUnknown = -1;
        /// <summary>
        /// Maps a type name to its binary code. "Header" maps to 0, and then each TObjectId with a
        /// non-empty context help string is added; when two ids share a help string, the first enum
        /// value wins.
        /// </summary>
        private Dictionary<string, int> CreateBinaryCodeByObjectTypeDictionary()
        {
            var dictionary = new Dictionary<string, int>{
                { ObjectTypeHeader, BinaryCodeHeader }
                };

            foreach (TObjectId type in Enum.GetValues(typeof(TObjectId)))
            {
                if (Consts.cContextHelpStringsByObjectId.TryGetValue(type, out var helpString) && !string.IsNullOrEmpty(helpString) && !dictionary.ContainsKey(helpString))
                    dictionary.Add(helpString, SchDataUtils.GetBinaryCodeByObjectId(type));
            }
            // Add specific data types which are not stored in "Consts".
            dictionary.Add(ObjectTypeBinaryData, 208);

            return dictionary;
        }
        /// <summary>
        /// Reverse map. Codes come from TObjectId only when above 0, the first id for each code
        /// wins, and ids without a help string are skipped, so their codes later resolve to
        /// "Unknown".
        /// </summary>
        private Dictionary<int, string> CreateObjectTypeByBinaryCodeDictionary()
        {
            var dictionary = new Dictionary<int, string>{
                { BinaryCodeHeader, ObjectTypeHeader }
                };

            foreach (TObjectId type in Enum.GetValues(typeof(TObjectId)))
            {
                var binCode = SchDataUtils.GetBinaryCodeByObjectId(type);
                if (binCode > BinaryCodeHeader && !dictionary.ContainsKey(binCode))
                    if (Consts.cContextHelpStringsByObjectId.TryGetValue(type, out var helpString))
                        dictionary.Add(binCode, helpString);
            }
            // Add specific data types which are not stored in "Consts".
            dictionary.Add(208, ObjectTypeBinaryData);

            return dictionary;
        }

        #region JSON

        private void LoadFromFile()
        {
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var textStream = new StreamReader(fileStream, System.Text.Encoding.UTF8))
            using (var jsonStream = new JsonTextReader(textStream))
            {
                jsonStream.Read(); // Start Object
                jsonStream.Read(); // Property Name (N.N.N of Sections)
                jsonStream.Read(); // Start Array
                jsonStream.Read(); // Start Object of first ObjItem
                // Expects one root object that holds a single array property. For an empty array,
                // the last read above lands on EndArray, ReadNextObject returns false and
                // objectList stays empty.
                ReadObjects(jsonStream);
            }
        }

        /// <summary>
        /// FileMode.Create replaces any existing content. The output is an indented object with one
        /// "Objects" array, the same shape LoadFromFile expects.
        /// </summary>
        private void SaveToFile()
        {
            using (var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using (var textStream = new StreamWriter(fileStream, System.Text.Encoding.UTF8))
            using (var jsonStream = new JsonTextWriter(textStream))
            {
                jsonStream.Formatting = Formatting.Indented;

                jsonStream.WriteStartObject();

                jsonStream.WritePropertyName(SectionNameObjects);
                jsonStream.WriteStartArray();
                WriteObjects(jsonStream);
                jsonStream.WriteEndArray();

                jsonStream.WriteEndObject();
            }
        }

        /// <summary>
        /// Reads one flat object that starts at the current StartObject token, storing each
        /// property's next token value as a parameter. Afterwards it always advances one token, so
        /// the reader ends on the next object's StartObject or on EndArray. It returns false when
        /// it does not start on StartObject, which ends ReadObjects at the end of the array.
        /// </summary>
        private bool ReadNextObject(JsonTextReader reader, out JSONObject obj)
        {
            obj = null;
            if (reader.TokenType == JsonToken.StartObject)
            {
                obj = new JSONObject();

                while (reader.Read() && reader.TokenType != JsonToken.EndObject)
                {
                    if (reader.TokenType == JsonToken.PropertyName)
                    {
                        var name = reader.Value.ToString();

                        reader.Read(); // Value
                        // Values keep the CLR type the JSON reader produces, such as long for
                        // integers and double for decimals, and are converted later by the Read
                        // methods.
                        obj.SetParameter(name, reader.Value);
                    }
                }
            }

            reader.Read(); // StartObject (including EndArray)
            return obj != null;
        }

        private void ReadObjects(JsonTextReader reader)
        {
            while (ReadNextObject(reader, out var obj))
            {
                objectList.Add(obj);
            }
        }

        /// <summary>
        /// Writes each object's parameters as properties in insertion order, repeated names
        /// included.
        /// </summary>
        private void WriteObjects(JsonTextWriter writer)
        {
            foreach (var obj in objectList)
            {
                writer.WriteStartObject();

                foreach (var param in obj)
                {
                    writer.WritePropertyName(param.Item1);
                    writer.WriteValue(param.Item2);
                }

                writer.WriteEndObject();
            }
        }

        /// <summary>
        /// A parameter stored as null counts as absent, so callers fall back to their default.
        /// </summary>
        private bool GetCurrentObjectParameter(string name, out object value)
        {
            value = currentObject?.GetParameter(name);
            return value != null;
        }
        private void SetCurrentObjectParameter(string name, object value)
        {
            currentObject?.SetParameter(name, value);
        }

        /// <summary>
        /// An unknown name returns -1, which Import_InstructionEx hands back to its caller as the
        /// instruction code.
        /// </summary>
        private int GetBinaryCodeByObjectType(string objectType)
        {
            return dictionaryBinaryCodeByObjectType.TryGetValue(objectType, out var i) ? i : BinaryCodeUnknown;
        }
        private string GetObjectTypeByBinaryCode(int code)
        {
            return dictionaryObjectTypeByBinaryCode.TryGetValue(code, out var s) ? s : ObjectTypeUnknown;
        }

        /// <summary>
        /// Returns empty when ObjectType is missing or not a string; the empty string is not in the
        /// map, so its code becomes -1.
        /// </summary>
        private string GetObjectTypeForObject(JSONObject obj)
        {
            return obj.GetParameter(PropertyNameObjectType) is string type ? type : string.Empty;
        }

        /// <summary>
        /// Moving past the last object leaves currentObject null instead of throwing. The index
        /// keeps counting, so a later MoveToPreviousObject steps back from wherever it reached.
        /// </summary>
        private void MoveToNextObject()
        {
            currentObjectIndex++;
            currentObject = currentObjectIndex >= 0 && currentObjectIndex < objectList.Count ? objectList[currentObjectIndex] : null;
        }
        private void MoveToPreviousObject()
        {
            currentObjectIndex--;
            currentObject = currentObjectIndex >= 0 && currentObjectIndex < objectList.Count ? objectList[currentObjectIndex] : null;
        }

        /// <summary>
        /// Keeps the current object only when it has more than two parameters. Because
        /// Export_InstructionEx always sets ObjectType and ObjectIndex first, a record with no data
        /// fields is dropped. A fresh object replaces the old one either way, so the first call,
        /// made while currentObject is still null, just starts the first object.
        /// </summary>
        private void StoreCurrentObject()
        {
            if (currentObject != null && currentObject.ParameterCount > 2)
                objectList.Add(currentObject);
            currentObject = new JSONObject();
        }

        private const string PropertyNameHeader = "HEADER";
        private const string PropertyNameMinorVersion = "MinorVersion";

        private const string SectionNameObjects = "Objects";
        private const string PropertyNameObjectIndex = "ObjectIndex";
        private const string PropertyNameObjectType = "ObjectType";

        /// <summary>
        /// An ordered list of name/value pairs instead of a dictionary, so property order is kept
        /// and a name that is set twice is stored twice.
        /// </summary>
        private class JSONObject : List<Tuple<string, object>>
        {
            public int ParameterCount
            {
                get
                {
                    return this.Count;
                }
            }

            public object GetParameter(string name)
            {
                // Names are compared ordinally and case-sensitively, and the first match wins.
                // Example: after SetParameter("X", 1) and SetParameter("X", 2), GetParameter("X")
                // returns 1.
                return this.FirstOrDefault(i => string.Equals(i.Item1, name))?.Item2;
            }
            public void SetParameter(string name, object value)
            {
                this.Add(new Tuple<string, object>(name, value));
            }
        }

        #endregion JSON

        #region Stream wrapper implementation

        private const string InstructionNameBinary = "BINARY";
        private const string InstructionNameRecord = "RECORD";

        private const string ObjectTypeBinaryData = "BinaryData";
        private const string ObjectTypeHeader = "Header";
        private const string ObjectTypeUnknown = "Unknown";

        /// <summary>
        /// Without this step, the last record begun by Export_InstructionEx would never reach
        /// objectList.
        /// </summary>
        public override void EndStream()
        {
            if (openMode == 0xFF00)
            {
                StoreCurrentObject();
            }
        }
        public override void FindCloseStream()
        {
            // Ignore.
        }

        public override bool FindFirstStream(string argName)
        {
            return FindNextStream();
        }
        /// <summary>
        /// Scans from the current object (or from the first, before any move) for one whose type
        /// maps to code 1; currentObject is not moved.
        /// </summary>
        public override bool FindNextStream()
        {
            for (var i = Math.Max(currentObjectIndex, 0); i < objectList.Count; i++)
            {
                var type = GetObjectTypeForObject(objectList[i]);
                if (GetBinaryCodeByObjectType(type) == 1)
                    return true;
            }
            return false;
        }

        public override int Position()
        {
            return 0; // Not implemented.
        }

        public override void Seek(int argPosition)
        {
            // Not implemented.
        }

        public override int Size()
        {
            return 0; // Not implemented.
        }

        public override void StartStream(string argSection, string argName)
        {
            // Ignore.
        }

        public override bool StreamExists(string argSection, string argName)
        {
            return false; // Not implemented.
        }

        public override TSerializerType GetSerializerType()
        {
            return TSerializerType.ST_JSON;
        }

        public override bool HasValue(string argName)
        {
            // Reports every name as present; a read of a missing name returns its default value
            // instead.
            return true;
        }

        /// <summary>
        /// Writes only when openMode is 0xFF00 and a file name is set; call EndStream first so the
        /// final object is included.
        /// </summary>
        public override void Flush()
        {
            if (this.openMode == 0xFF00 && !string.IsNullOrEmpty(this.fileName))
            {
                SaveToFile();
            }
        }
        #endregion

        #region Serialization implementation

        protected override void ReadBool(out bool value, string name)
        {
            // A missing parameter reads as false. A present one goes through Convert.ToBoolean,
            // which accepts bools, numbers (non-zero is true) and the strings "True" and "False".
            value = GetCurrentObjectParameter(name, out var o) && Convert.ToBoolean(o);
        }
        protected override void ReadBoolWithDefault(out bool value, string name, bool defaultValue)
        {
            if (GetCurrentObjectParameter(name, out var o))
                value = Convert.ToBoolean(o);
            else
                value = defaultValue;
        }

        protected override void ReadByte(out byte data, string name)
        {
            // Convert.ToByte throws OverflowException for values outside 0..255, for example a
            // stored 300.
            data = GetCurrentObjectParameter(name, out var o) ? Convert.ToByte(o) : (byte)0;
        }
        protected override void ReadByteAsciiOnly(out byte data, string name)
        {
            ReadByte(out data, name);
        }
        protected override void ReadByteWithDefault(out byte data, string name, byte defaultValue)
        {
            if (GetCurrentObjectParameter(name, out var o))
                data = Convert.ToByte(o);
            else
                data = defaultValue;
        }

        protected override int ReadData(out byte[] buffer, long size, string name)
        {
            buffer = new byte[0];
            return 0;
        }
        protected override int ReadData(out byte data, string name)
        {
            var bytes = ReadData(out var tmp, 1, name);
            // The buffer from the call above is always empty, so data falls back to 0.
            data = tmp.Length > 0 ? tmp[0] : (byte)0;
            return bytes;
        }

        protected override void ReadDouble(out double value, string name)
        {
            value = GetCurrentObjectParameter(name, out var o) ? Convert.ToDouble(o) : 0d;
        }

        protected override void ReadFloat(out float value, string name)
        {
            value = GetCurrentObjectParameter(name, out var o) ? Convert.ToSingle(o) : 0f;
        }

        protected override void ReadInt(out int value, string name)
        {
            // Loaded integers arrive as long, so Convert.ToInt32 narrows them and throws
            // OverflowException outside the Int32 range.
            value = GetCurrentObjectParameter(name, out var o) ? Convert.ToInt32(o) : 0;
        }
        protected override void ReadUInt(out uint value, string name)
        {
            // A negative stored value makes Convert.ToUInt32 throw OverflowException.
            value = GetCurrentObjectParameter(name, out var o) ? Convert.ToUInt32(o) : 0;
        }

        protected override void ReadIntAsciiOnly(out int value, string name)
        {
            ReadInt(out value, name);
        }
        protected override void ReadUIntAsciiOnly(out uint value, string name)
        {
            ReadUInt(out value, name);
        }

        /// <summary>
        /// Stored as a plain JSON number, not as six Pascal bytes, matching WritePascalReal.
        /// </summary>
        protected override void ReadPascalReal(out double value, string name)
        {
            value = GetCurrentObjectParameter(name, out var o) ? Convert.ToDouble(o) : 0d;
        }

        /// <summary>
        /// Unlike the other readers, this one also reports whether the parameter was found.
        /// </summary>
        protected override bool ReadShort(out short value, string name)
        {
            if (GetCurrentObjectParameter(name, out var o))
            {
                value = Convert.ToInt16(o);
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
        /// Reverses WriteBinary: the Base64 text is decoded, then zlib-inflated into the returned
        /// array. A missing parameter gives an empty array.
        /// </summary>
        protected override void ReadBinary(out byte[] data, string name)
        {
            if (GetCurrentObjectParameter(name, out var o))
            {
                using (var stream = new MemoryStream(Convert.FromBase64String(Convert.ToString(o))))
                using (var mem = new MemoryStream())
                using (var zip = new ZlibStream(stream, CompressionMode.Decompress))
                {
                    zip.CopyTo(mem);
                    data = mem.ToArray();
                }
            }
            else
            {
                data = new byte[0];
            }
        }

        protected override void ReadString(out string data, string name)
        {
            data = GetCurrentObjectParameter(name, out var o) ? Convert.ToString(o) : string.Empty;
        }

        protected override void ReadStringAsciiOnly(out string data, string name)
        {
            ReadString(out data, name);
        }

        protected override void ReadStringWithDefault(out string data, string name, string defaultValue)
        {
            if (GetCurrentObjectParameter(name, out var o))
                data = Convert.ToString(o);
            else
                data = defaultValue;
        }

        protected override void ReadText(out string data, string name)
        {
            data = GetCurrentObjectParameter(name, out var o) ? Convert.ToString(o) : string.Empty;
        }

        protected override void WriteByte(byte data, string name)
        {
            SetCurrentObjectParameter(name, data);
        }
        protected override void WriteByteAsciiOnly(byte data, string name)
        {
            WriteByte(data, name);
        }
        protected override void WriteByteWithDefault(byte data, string name)
        {
            SetCurrentObjectParameter(name, data);
        }

        protected override void WriteBool(bool value, string name)
        {
            SetCurrentObjectParameter(name, value);
        }
        protected override void WriteBoolWithDefault(bool value, string name)
        {
            SetCurrentObjectParameter(name, value);
        }

        protected override int WriteData(byte[] buffer, long size, string name)
        {
            return 0;
        }
        protected override int WriteData(byte data, string name)
        {
            return WriteData(new byte[] { data }, 1, name);
        }

        protected override void WriteDouble(double value, string name)
        {
            SetCurrentObjectParameter(name, value);
        }

        protected override void WriteFloat(float value, string name)
        {
            // Stored as double, the same number type the JSON reader returns on load; ReadFloat
            // narrows it back with Convert.ToSingle.
            SetCurrentObjectParameter(name, (double)value);
        }

        protected override void WriteInt(int value, string name)
        {
            SetCurrentObjectParameter(name, value);
        }

        protected override void WriteIntAsciiOnly(int value, string name)
        {
            WriteInt(value, name);
        }

        protected override void WritePascalReal(double value, string name)
        {
            SetCurrentObjectParameter(name, value);
        }

        protected override void WriteShort(short value, string name)
        {
            SetCurrentObjectParameter(name, value);
        }
        protected override void WriteShortAsciiOnly(short value, string name)
        {
            WriteShort(value, name);
        }

        /// <summary>
        /// Compresses the bytes by reading them through a ZlibStream in Compress mode, then stores
        /// the result as Base64 text so it fits in a JSON string property.
        /// </summary>
        protected override void WriteBinary(byte[] data, string name)
        {
            using (var stream = new MemoryStream(data))
            using (var mem = new MemoryStream())
            {
                using (var zip = new ZlibStream(stream, CompressionMode.Compress))
                    zip.CopyTo(mem);

                var str = Convert.ToBase64String(mem.ToArray());
                SetCurrentObjectParameter(name, str);
            }
        }

        protected override void WriteString(string data, string name)
        {
            SetCurrentObjectParameter(name, data);
        }

        protected override void WriteStringAsciiOnly(string data, string name)
        {
            WriteString(data, name);
        }

        protected override void WriteText(string data, string name)
        {
            SetCurrentObjectParameter(name, data);
        }
        #endregion

        #region GenericSerialization implementation

        public override void Export_ASCIIOnlyDouble(double argN, string argName)
        {
            WriteDouble(argN, argName);
        }

        public override void Import_ASCIIOnlyDouble(ref double argN, string argName)
        {
            ReadDouble(out argN, argName);
        }

        public override void Export_Instruction(byte argN, string argName)
        {
            Export_InstructionEx(argN, argName);
        }
        /// <summary>
        /// A RECORD or BINARY instruction starts a new object. The object being built is stored
        /// first, then the new one gets its type name from the code and an index equal to
        /// objectList.Count, the position it will take if stored. Example: after two stored
        /// objects, a RECORD whose code maps to nothing gets ObjectType "Unknown" and ObjectIndex
        /// 2. Other instruction names go to the base class.
        /// </summary>
        public override void Export_InstructionEx(int argN, string argName)
        {
            if (string.Equals(argName, InstructionNameRecord) || string.Equals(argName, InstructionNameBinary))
            {
                StoreCurrentObject();

                var type = GetObjectTypeByBinaryCode(argN);
                SetCurrentObjectParameter(PropertyNameObjectType, type);
                SetCurrentObjectParameter(PropertyNameObjectIndex, objectList.Count);
            }
            else
            {
                base.Export_InstructionEx(argN, argName);
            }
        }

        public override void Import_Instruction(ref byte argN, string argName)
        {
            // Goes through the int version and casts to byte, so -1 for an unknown type becomes
            // 255.
            var tmp = 0; Import_InstructionEx(ref tmp, argName); argN = (byte)tmp;
        }
        /// <summary>
        /// Each RECORD or BINARY instruction consumes one object in file order. The returned code
        /// is -1 when the object has no ObjectType, has one that is not mapped, or when the list is
        /// exhausted.
        /// </summary>
        public override void Import_InstructionEx(ref int argN, string argName)
        {
            if (string.Equals(argName, InstructionNameRecord) || string.Equals(argName, InstructionNameBinary))
            {
                MoveToNextObject();

                argN = GetCurrentObjectParameter(PropertyNameObjectType, out var o) ? GetBinaryCodeByObjectType(Convert.ToString(o)) : BinaryCodeUnknown;
            }
            else
            {
                base.Import_InstructionEx(ref argN, argName);
            }
        }

        /// <summary>
        /// Reads the next object's code without consuming it; the finally block restores the index
        /// and currentObject even if the lookup throws.
        /// </summary>
        public override void Peek_Instruction(ref int argN, string argName)
        {
            if (string.Equals(argName, InstructionNameRecord) || string.Equals(argName, InstructionNameBinary))
            {
                MoveToNextObject();

                try
                {
                    argN = GetCurrentObjectParameter(PropertyNameObjectType, out var o) ? GetBinaryCodeByObjectType(Convert.ToString(o)) : BinaryCodeUnknown;
                }
                finally
                {
                    MoveToPreviousObject();
                }
            }
            else
            {
                base.Peek_Instruction(ref argN, argName);
            }
        }
        #endregion
    }
}
