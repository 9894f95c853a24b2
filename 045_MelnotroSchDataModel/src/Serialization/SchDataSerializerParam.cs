/*
 * Stores schematic data in a compound (structured storage) file through OpenMcdf, with one stream
 * per section and item name. Reading uses the existing file read-only; writing builds a new
 * compound file that only Flush saves under fileName. Each stream holds a series of records: a
 * 4-byte header with the mode in its top byte and the length in its low 24 bits, followed by a
 * parameter list (mode 0) or raw bytes (mode 1). In mode 0 the typed reads and writes get or set
 * named parameters; in mode 1 they defer to the base class over binaryBuffer. The RECORD and
 * BINARY instructions mark record boundaries, and StartStream and EndStream open and close a
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OpenMcdf;
using Melnotro.Sch.DataModel.Serialization.Types;
using RT_SchDataModel;


namespace Melnotro.Sch.DataModel.Serialization
{
	public class SchDataSerializerParam : SchDataSerializer, IDisposable
	{
		/// <summary>
		/// Starting size of loadBuffer; the buffer grows when a record is larger.
		/// </summary>
		private const int LoadBufferDefaultSize = 1024;

		/// <summary>
		/// Characters that FixName replaces with '_' before a name is used for a storage or stream.
		/// </summary>
		private static readonly List<char> invalidNameChars = new List<char>
		{
			'/',
			'\\',
			':',
			'*',
			'?',
			'"',
			'<',
			'>',
			'|',
			'!'
		};

		private readonly string fileName;

		private readonly bool writing;

		/// <summary>
		/// Storages directly under the root. FindFirstStream gathers them, FindNextStream walks
		/// them in order, and FindCloseStream clears them.
		/// </summary>
		private readonly List<CFStorage> topLevelStorages = new List<CFStorage>();

		/// <summary>
		/// Bytes of the current mode 1 record: WriteData fills it when writing; when reading it is
		/// loaded from the file and ReadData consumes it.
		/// </summary>
		private readonly MemoryStream binaryBuffer;

		private readonly CompoundFile compound;

		private readonly Action<string, string> parseParamAction;

		/// <summary>
		/// Records collected for the open stream while writing, each already framed with its
		/// header; EndStream copies them into the compound stream.
		/// </summary>
		private readonly MemoryStream streamData;

		/// <summary>
		/// Reused for each record that is read, with one extra byte for a terminating zero.
		/// </summary>
		private byte[] loadBuffer;

		private CFStorage storage;

		private CFStream stream;

		/// <summary>
		/// 0 for a parameter record, 1 for a binary record. Export instructions set it when writing
		/// and each record header sets it when reading, and it decides how every typed read or
		/// write behaves.
		/// </summary>
		private int mode;

		private string findName;

		/// <summary>
		/// Position in topLevelStorages of the storage whose stream the last find call opened.
		/// </summary>
		private int activeTopLevelStorageIndex;

		/// <summary>
		/// Longest name that FixName keeps unchanged.
		/// </summary>
		private const int MaxSgtName = 31;

		private const string BooleanTrue = "T";

		private const string BooleanFalse = "F";

		private const string ParamFormatKind = "BINARY";

		private const string ParamNewRecord = "RECORD";

		public SchDataSerializerParam(string file, int openMode)
		{
			this.fileName = file;
			base.SetUseMBCS(true);
			this.mode = 0;
			this.binaryBuffer = new MemoryStream();
			this.streamData = new MemoryStream();
			this.loadBuffer = new byte[1024];
			// Only the write mode value 65280 writes; any other value opens the existing file
			// read-only.
			this.writing = (openMode == 65280);
			// When writing, a new in-memory version 3 compound file is built, and nothing reaches
			// disk until Flush.
			this.compound = (this.writing ? new CompoundFile(CFSVersion.Ver_3, CFSConfiguration.EraseFreeSectors) : new CompoundFile(file, CFSUpdateMode.ReadOnly, CFSConfiguration.Default));
			this.storage = null;
			// Callback for StrUtils.ParseWideData; each parsed name and value pair becomes a
			// current parameter.
			this.parseParamAction = delegate(string name, string value)
			{
				SetParameter(name, value, true);
			};
		}

		/// <summary>
		/// Flush is the only member that saves the built file; Dispose only releases the buffers
		/// and closes the compound file.
		/// </summary>
		public void Dispose()
		{
			this.binaryBuffer.Dispose();
			this.streamData.Dispose();
			this.compound.Close();
		}

		/// <summary>
		/// Collects the root's direct child storages (VisitEntries without recursion) and opens the
		/// first one holding a stream named argName, keeping the name for FindNextStream. Each call
		/// appends to topLevelStorages, so FindCloseStream must run before a new search.
		/// </summary>
		public override bool FindFirstStream(string argName)
		{
			if (this.writing)
			{
				return false;
			}
			this.compound.RootStorage.VisitEntries(delegate(CFItem a)
			{
				if (a.IsStorage)
				{
					this.topLevelStorages.Add(a as CFStorage);
				}
			}, false);
			for (int i = 0; i < this.topLevelStorages.Count; i++)
			{
				this.activeTopLevelStorageIndex = i;
				CFStream stream = this.topLevelStorages[i].TryGetStream(argName);
				if (stream != null)
				{
					this.findName = argName;
					this.StartStream(this.topLevelStorages[i].Name, stream.Name);
					return true;
				}
			}
			return false;
		}

		public override bool FindNextStream()
		{
			if (this.writing)
			{
				return false;
			}
			// Resumes after the storage found last; StartStream closes the previously opened
			// stream first.
			for (int i = this.activeTopLevelStorageIndex + 1; i < this.topLevelStorages.Count; i++)
			{
				this.activeTopLevelStorageIndex = i;
				CFStream stream = this.topLevelStorages[i].TryGetStream(this.findName);
				if (stream != null)
				{
					this.StartStream(this.topLevelStorages[i].Name, stream.Name);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Resets the search state and closes the stream that is open.
		/// </summary>
		public override void FindCloseStream()
		{
			if (this.writing)
			{
				return;
			}
			this.findName = null;
			this.topLevelStorages.Clear();
			this.activeTopLevelStorageIndex = 0;
			this.EndStream();
		}

		/// <summary>
		/// Closes any open stream first, saving it when writing. It then picks the storage: the
		/// root when argSection is null or empty, otherwise the named one after FixName. Writing
		/// creates the storage if absent and replaces any existing stream of that name with a new
		/// empty one. Reading looks both up directly and opens the stream for sequential reads.
		/// </summary>
		public override void StartStream(string argSection, string argName)
		{
			this.EndStream();
			if (string.IsNullOrEmpty(argSection))
			{
				this.storage = this.compound.RootStorage;
			}
			else
			{
				string name = this.FixName(argSection);
				if (this.writing)
				{
					this.storage = this.compound.RootStorage.TryGetStorage(name);
					if (this.storage == null)
					{
						this.storage = this.compound.RootStorage.AddStorage(name);
					}
				}
				else
				{
					this.storage = this.compound.RootStorage.GetStorage(name);
				}
			}
			string name2 = this.FixName(argName);
			if (this.writing)
			{
				if (this.storage.TryGetStream(name2) != null)
				{
					this.storage.Delete(name2);
				}
				this.stream = this.storage.AddStream(name2);
				this.streamData.SetLength(0L);
				return;
			}
			this.stream = this.storage.GetStream(name2);
			this.stream.OpenIterativeReadStream();
		}

		/// <summary>
		/// Applies the same name fixing as StartStream, so the answer matches the names StartStream
		/// would open.
		/// </summary>
		public override bool StreamExists(string argSection, string argName)
		{
			CFStorage cfstorage;
			if (string.IsNullOrEmpty(argSection))
			{
				cfstorage = this.compound.RootStorage;
			}
			else
			{
				cfstorage = this.compound.RootStorage.TryGetStorage(this.FixName(argSection));
			}
			return !(cfstorage == null) && cfstorage.TryGetStream(this.FixName(argName)) != null;
		}

		/// <summary>
		/// When writing, the pending record is flushed and the collected data is saved, and mode
		/// returns to 0 so the next stream starts with parameters.
		/// </summary>
		public override void EndStream()
		{
			if (this.writing)
			{
				this.SaveCurrent();
				this.streamData.SetLength(0L);
				this.mode = 0;
			}
			else if (this.stream != null)
			{
				this.stream.CloseIterativeReadStream();
			}
			this.stream = null;
			this.storage = null;
		}

		private void SaveCurrent()
		{
			// Flushing first moves the last pending record into streamData before the copy.
			this.FlushCurrent();
			if (this.stream != null)
			{
				this.stream.CopyFrom(this.streamData);
			}
			this.streamData.SetLength(0L);
		}

		/// <summary>
		/// Appends the pending record to streamData, then clears the parameters. Mode 0 appends the
		/// current parameters as bytes; mode 1 appends the contents of binaryBuffer. Either payload
		/// follows a 4-byte header from BitConverter with the length in the low 24 bits and the
		/// mode in the top byte.
		/// </summary>
		private void FlushCurrent()
		{
			if (this.mode == 0)
			{
				byte[] paramsAsBytes = base.GetParamsAsBytes(true, true, false);
				// A parameter block of one byte or less counts as empty: no record is written, and
				// the parameters are not cleared.
				if (paramsAsBytes.Length <= 1)
				{
					return;
				}
				// mode is 0 here, so the header is just the length: 120 bytes give a header value
				// of 120.
				int value = paramsAsBytes.Length | this.mode << 24;
				this.streamData.Write(BitConverter.GetBytes(value), 0, 4);
				this.streamData.Write(paramsAsBytes, 0, paramsAsBytes.Length);
				this.ClearParameters();
				return;
			}
			else
			{
				byte[] array = this.binaryBuffer.ToArray();
				// 16777216 is 1 << 24, which marks mode 1; a 40-byte buffer gives a header of
				// 16777256.
				int value2 = Convert.ToInt32(this.binaryBuffer.Length) | 16777216;
				this.streamData.Write(BitConverter.GetBytes(value2), 0, 4);
				this.streamData.Write(array, 0, array.Length);
				this.ClearParameters();
				this.binaryBuffer.SetLength(0L);
				return;
			}
		}

		private string DoubleToString(double value)
		{
			return StrUtils.DoubleToString(value, "N3");
		}

		/// <summary>
		/// Loads the next record of the open stream. At the end of the stream it only clears the
		/// parameters and leaves mode unchanged.
		/// </summary>
		private void GetNextLine()
		{
			if (this.stream.Position == this.stream.Size)
			{
				this.ClearParameters();
				return;
			}
			this.stream.IterativeRead(this.loadBuffer, 0, 4);
			int num = BitConverter.ToInt32(this.loadBuffer, 0);
			// The top byte gives the mode and the low 24 bits the payload length; a header of
			// 16777256 means mode 1 with 40 bytes.
			this.mode = num >> 24;
			num &= 16777215;
			// The buffer grows to the length plus one, so the zero written after the payload
			// always fits.
			if (num + 1 > this.loadBuffer.Length)
			{
				this.loadBuffer = new byte[num + 1];
			}
			this.stream.IterativeRead(this.loadBuffer, 0, num);
			this.loadBuffer[num] = 0;
			// Binary record: the payload goes into binaryBuffer, rewound to 0 so ReadData starts
			// at its first byte; the previous record's parameters are kept.
			if (this.mode == 1)
			{
				this.binaryBuffer.SetLength(0L);
				this.binaryBuffer.Write(this.loadBuffer, 0, num);
				this.binaryBuffer.Position = 0L;
				return;
			}
			this.ClearParameters();
			// Parameter record: the previous parameters are dropped, then ParseWideData splits the
			// payload into name and value pairs through parseParamAction.
			StrUtils.ParseWideData(this.loadBuffer, num, true, this.parseParamAction);
		}

		/// <summary>
		/// Replaces each character in invalidNameChars with '_' and cuts names longer than 31
		/// characters to their first 30. Example: "a/b" becomes "a_b"; a 40-character name keeps 30
		/// characters, while a name of exactly 31 stays whole.
		/// </summary>
		private string FixName(string name)
		{
			for (int i = 0; i < name.Length; i++)
			{
				if (SchDataSerializerParam.invalidNameChars.Contains(name[i]))
				{
					base.ReplaceChar(ref name, i, '_');
				}
			}
			if (name.Length <= 31)
			{
				return name;
			}
			return name.Substring(0, 30);
		}

		/// <summary>
		/// True only when the current parameters contain argName; this check ignores mode.
		/// </summary>
		public override bool HasValue(string argName)
		{
			string str;
			return this.GetParameter(argName, out str);
		}

		public override void Flush()
		{
			if (this.writing)
			{
				this.compound.Save(this.fileName);
			}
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

		/// <summary>
		/// Reads from binaryBuffer, which holds the current binary record, and asserts that all
		/// size bytes were there.
		/// </summary>
		protected override int ReadData(out byte[] buffer, long size, string name)
		{
			this.Assert(this.binaryBuffer != null, "Error Reading/Writing");
			buffer = new byte[size];
			int num = this.binaryBuffer.Read(buffer, 0, Convert.ToInt32(size));
			this.Assert(num == size, "Error Reading/Writing");
			return num;
		}

		protected override int ReadData(out byte data, string name)
		{
			byte[] buffer;
			int result = this.ReadData(out buffer, 1L, name);
			data = buffer[0];
			return result;
		}

		protected override int WriteData(byte[] buffer, long size, string name)
		{
			this.Assert(this.binaryBuffer != null, "Error Reading/Writing");
			int num = Convert.ToInt32(size);
			this.binaryBuffer.Write(buffer, 0, num);
			return num;
		}

		protected override int WriteData(byte data, string name)
		{
			return this.WriteData(new byte[]
			{
				data
			}, 1L, name);
		}

		public override TSerializerType GetSerializerType()
		{
			return TSerializerType.SchParamSerializer;
		}

		/// <summary>
		/// Pattern shared by the typed readers: mode 1 defers to the base class's positional read,
		/// while mode 0 looks the value up by name and falls back to zero when it is missing or
		/// unparsable. Here Convert.ToByte throws outside 0 to 255.
		/// </summary>
		protected override void ReadByte(out byte data, string name)
		{
			if (this.mode == 1)
			{
				base.ReadByte(out data, name);
				return;
			}
			string value;
			int num;
			if (this.GetParameter(name, out value) && int.TryParse(value, out num))
			{
				data = Convert.ToByte(num);
				return;
			}
			data = 0;
		}

		protected override void ReadByteWithDefault(out byte data, string name, byte defaultValue)
		{
			if (this.mode == 1)
			{
				base.ReadByteWithDefault(out data, name, defaultValue);
				return;
			}
			string value;
			int num;
			if (this.GetParameter(name, out value) && int.TryParse(value, out num))
			{
				// A cast rather than Convert is used here, so out-of-range values wrap: 300
				// becomes 44.
				data = (byte)num;
				return;
			}
			data = defaultValue;
		}

		/// <summary>
		/// AsciiOnly values exist only in parameter records. In mode 1 nothing is read and 0 is
		/// returned, so the binary data does not advance.
		/// </summary>
		protected override void ReadByteAsciiOnly(out byte data, string name)
		{
			if (this.mode == 0)
			{
				this.ReadByte(out data, name);
				return;
			}
			data = 0;
		}

		protected override void ReadBool(out bool value, string name)
		{
			if (this.mode == 1)
			{
				base.ReadBool(out value, name);
				return;
			}
			string a;
			if (this.GetParameter(name, out a))
			{
				// Only "T" reads as true; "F" or any other text gives false.
				value = (a == "T");
				return;
			}
			value = false;
		}

		protected override void ReadBoolWithDefault(out bool value, string name, bool defaultValue)
		{
			if (this.mode == 1)
			{
				base.ReadBoolWithDefault(out value, name, defaultValue);
				return;
			}
			string a;
			if (this.GetParameter(name, out a))
			{
				value = (a == "T");
				return;
			}
			value = defaultValue;
		}

		protected override bool ReadShort(out short value, string name)
		{
			if (this.mode == 1)
			{
				return base.ReadShort(out value, name);
			}
			string value2;
			int num;
			if (this.GetParameter(name, out value2) && int.TryParse(value2, out num))
			{
				// The short cast wraps values outside the short range, so 40000 becomes -25536.
				value = (short)num;
				return true;
			}
			value = 0;
			return false;
		}

		protected override void ReadShortAsciiOnly(out short value, string name)
		{
			if (this.mode == 0)
			{
				this.ReadShort(out value, name);
				return;
			}
			value = 0;
		}

		protected override void ReadInt(out int value, string name)
		{
			if (this.mode == 1)
			{
				base.ReadInt(out value, name);
				return;
			}
			string value2;
			int num;
			if (this.GetParameter(name, out value2) && int.TryParse(value2, out num))
			{
				value = num;
				return;
			}
			value = 0;
		}

		protected override void ReadUInt(out uint value, string name)
		{
			if (this.mode == 1)
			{
				base.ReadUInt(out value, name);
				return;
			}
			string value2;
			uint num;
			if (this.GetParameter(name, out value2) && uint.TryParse(value2, out num))
			{
				value = num;
				return;
			}
			value = 0u;
		}

		protected override void ReadIntAsciiOnly(out int value, string name)
		{
			if (this.mode == 0)
			{
				this.ReadInt(out value, name);
				return;
			}
			value = 0;
		}

		protected override void ReadUIntAsciiOnly(out uint value, string name)
		{
			if (this.mode == 0)
			{
				this.ReadUInt(out value, name);
				return;
			}
			value = 0u;
		}

		protected override void ReadFloat(out float value, string name)
		{
			if (this.mode == 1)
			{
				base.ReadFloat(out value, name);
				return;
			}
			string value2;
			float num;
			// float.TryParse uses the current culture's number format.
			if (this.GetParameter(name, out value2) && float.TryParse(value2, out num))
			{
				value = num;
				return;
			}
			value = 0f;
		}

		protected override void ReadPascalReal(out double value, string name)
		{
			if (this.mode == 1)
			{
				base.ReadPascalReal(out value, name);
				return;
			}
			string argS;
			double value2;
			if (this.GetParameter(name, out argS) && StrUtils.TryParse(argS, out value2))
			{
				value = value2;
				return;
			}
			value = 0.0;
		}

		protected override void ReadDouble(out double value, string name)
		{
			if (this.mode == 1)
			{
				base.ReadDouble(out value, name);
				return;
			}
			string argS;
			double value2;
			if (this.GetParameter(name, out argS) && StrUtils.TryParse(argS, out value2))
			{
				value = value2;
				return;
			}
			value = 0.0;
		}

		protected override void ReadString(out string data, string name)
		{
			if (this.mode == 1)
			{
				base.ReadString(out data, name);
				return;
			}
			string text;
			if (this.GetParameter(name, out text))
			{
				data = text;
				return;
			}
			data = "";
		}

		protected override void ReadText(out string data, string name)
		{
			if (this.mode == 1)
			{
				base.ReadText(out data, name);
				return;
			}
			string text;
			if (this.GetParameter(name, out text))
			{
				data = text;
				return;
			}
			data = "";
		}

		protected override void ReadStringAsciiOnly(out string data, string name)
		{
			if (this.mode == 0)
			{
				this.ReadString(out data, name);
				return;
			}
			data = "";
		}

		/// <summary>
		/// In mode 0 the value is hex text of zlib-compressed bytes: it is decoded from hex and
		/// decompressed into a new array, and a missing name gives an empty array.
		/// </summary>
		protected override void ReadBinary(out byte[] data, string name)
		{
			if (this.mode == 1)
			{
				base.ReadBinary(out data, name);
				return;
			}
			int num;
			this.ReadInt(out num, name + "_Len");
			string argS;
			if (this.GetParameter(name, out argS))
			{
				using (MemoryStream memoryStream = new MemoryStream(StrUtils.HexStringToBytes(argS)))
				{
					using (MemoryStream memoryStream2 = new MemoryStream())
					{
						using (Ionic.Zlib.ZlibStream zlibStream = new Ionic.Zlib.ZlibStream(memoryStream, Ionic.Zlib.CompressionMode.Decompress))
						{
							zlibStream.CopyTo(memoryStream2);
							data = memoryStream2.ToArray();
							return;
						}
					}
				}
			}
			data = new byte[0];
		}

		/// <summary>
		/// Mode 0 writers leave out default values: a zero byte sets no parameter, and a reader
		/// gets 0 back from the missing name.
		/// </summary>
		protected override void WriteByte(byte data, string name)
		{
			if (this.mode == 1)
			{
				base.WriteByte(data, name);
				return;
			}
			if (data != 0)
			{
				base.SetParameter(name, Convert.ToUInt32(data).ToString());
			}
		}

		/// <summary>
		/// Always stores the value, zero included, so a later read finds it instead of using its
		/// default.
		/// </summary>
		protected override void WriteByteWithDefault(byte data, string name)
		{
			if (this.mode == 1)
			{
				base.WriteByteWithDefault(data, name);
				return;
			}
			base.SetParameter(name, Convert.ToUInt32(data).ToString());
		}

		protected override void WriteByteAsciiOnly(byte data, string name)
		{
			if (this.mode == 0)
			{
				this.WriteByte(data, name);
			}
		}

		protected override void WriteBool(bool value, string name)
		{
			if (this.mode == 1)
			{
				base.WriteBool(value, name);
				return;
			}
			if (value)
			{
				// False is stored by leaving the name out; ReadBool reads a missing name as false.
				base.SetParameter(name, "T");
			}
		}

		/// <summary>
		/// Mode 0 always stores T or F, so ReadBoolWithDefault finds a value rather than falling
		/// back to its default.
		/// </summary>
		protected override void WriteBoolWithDefault(bool value, string name)
		{
			if (this.mode == 1)
			{
				base.WriteBool(value, name);
				return;
			}
			base.SetParameter(name, value ? "T" : "F");
		}

		protected override void WriteShort(short value, string name)
		{
			if (this.mode == 1)
			{
				base.WriteShort(value, name);
				return;
			}
			if (value != 0)
			{
				base.SetParameter(name, value.ToString());
			}
		}

		protected override void WriteShortAsciiOnly(short value, string name)
		{
			if (this.mode == 0)
			{
				this.WriteShort(value, name);
			}
		}

		protected override void WriteInt(int value, string name)
		{
			if (this.mode == 1)
			{
				base.WriteInt(value, name);
				return;
			}
			if (value != 0)
			{
				base.SetParameter(name, value.ToString());
			}
		}

		protected override void WriteIntAsciiOnly(int value, string name)
		{
			if (this.mode == 0)
			{
				this.WriteInt(value, name);
			}
		}

		protected override void WriteFloat(float value, string name)
		{
			if (this.mode == 1)
			{
				base.WriteFloat(value, name);
				return;
			}
			if (value != 0f)
			{
				base.SetParameter(name, value.ToString());
			}
		}

		protected override void WritePascalReal(double value, string name)
		{
			if (this.mode == 1)
			{
				base.WritePascalReal(value, name);
				return;
			}
			// Values that RealNumEqual treats as equal to 0.0 are left out; other values are
			// stored as text through DoubleToString with the N3 format.
			if (!Melnotro.Sch.Base.GeomUtils.RealNumEqual(0.0, value))
			{
				base.SetParameter(name, this.DoubleToString(value));
			}
		}

		protected override void WriteDouble(double value, string name)
		{
			if (this.mode == 1)
			{
				base.WriteDouble(value, name);
				return;
			}
			if (!Melnotro.Sch.Base.GeomUtils.RealNumEqual(0.0, value))
			{
				base.SetParameter(name, this.DoubleToString(value));
			}
		}

		protected override void WriteString(string data, string name)
		{
			if (this.mode == 1)
			{
				base.WriteString(data, name);
				return;
			}
			if (!string.IsNullOrEmpty(data))
			{
				base.SetParameter(name, data);
			}
		}

		protected override void WriteText(string data, string name)
		{
			if (this.mode == 1)
			{
				base.WriteText(data, name);
				return;
			}
			if (!string.IsNullOrEmpty(data))
			{
				base.SetParameter(name, data);
			}
		}

		protected override void WriteStringAsciiOnly(string data, string name)
		{
			if (this.mode == 0)
			{
				this.WriteString(data, name);
			}
		}

		/// <summary>
		/// In mode 0 the data is zlib-compressed and hex-encoded, then stored under name, with the
		/// compressed byte count stored as an int under name + "_Len".
		/// </summary>
		protected override void WriteBinary(byte[] data, string name)
		{
			if (this.mode == 1)
			{
				base.WriteBinary(data, name);
				return;
			}
			using (MemoryStream memoryStream = new MemoryStream(data))
			{
				using (MemoryStream memoryStream2 = new MemoryStream())
				{
					using (Ionic.Zlib.ZlibStream zlibStream = new Ionic.Zlib.ZlibStream(memoryStream, Ionic.Zlib.CompressionMode.Compress))
					{
						zlibStream.CopyTo(memoryStream2);
					}
					string argValue = StrUtils.BytesToHexString(memoryStream2.ToArray());
					this.WriteInt(Convert.ToInt32(memoryStream2.Length), name + "_Len");
					base.SetParameter(name, argValue);
				}
			}
		}

		/// <summary>
		/// RECORD and BINARY end the pending record, which is flushed in the mode it was built in.
		/// Only then does mode switch: to 1 for BINARY and to 0 for any other name, before the base
		/// class handles the instruction. Other instruction names set mode to 0 without flushing.
		/// </summary>
		public override void Export_Instruction(byte argN, string argName)
		{
			if (argName == ParamNewRecord || argName == ParamFormatKind)
			{
				this.FlushCurrent();
			}
			this.mode = ((argName == ParamFormatKind) ? 1 : 0);
			base.Export_Instruction(argN, argName);
		}

		public override void Export_InstructionEx(int argN, string argName)
		{
			if (argName == ParamNewRecord || argName == ParamFormatKind)
			{
				this.FlushCurrent();
			}
			this.mode = ((argName == ParamFormatKind) ? 1 : 0);
			base.Export_InstructionEx(argN, argName);
		}

		/// <summary>
		/// Mode 1 stores a short of argN / 100000, truncated, so 250000 becomes 2; Convert.ToInt16
		/// throws when the quotient is outside the short range.
		/// </summary>
		public override void Export_Coord(int argN, string argName)
		{
			if (this.mode == 1)
			{
				this.WriteShort(Convert.ToInt16(argN / 100000), argName);
				return;
			}
			base.Export_Coord(argN, argName);
		}

		/// <summary>
		/// Mode 1 writes at most the first 254 characters and writes null as an empty string, so a
		/// 300-character value loses its last 46.
		/// </summary>
		public override void Export_DynamicString(string argN, string argName)
		{
			if (this.mode == 1)
			{
				string s = argN ?? string.Empty;
				int maxLength = 254;
				int num = s.Length > maxLength ? maxLength : s.Length;
				this.WriteString(s.Substring(0, num), argName);
				return;
			}
			base.Export_DynamicString(argN, argName);
		}

		/// <summary>
		/// RECORD and BINARY load the next record before the base class reads the instruction, so
		/// mode and the parameters already match the new record.
		/// </summary>
		public override void Import_Instruction(ref byte argN, string argName)
		{
			if (argName == ParamNewRecord || argName == ParamFormatKind)
			{
				this.GetNextLine();
			}
			base.Import_Instruction(ref argN, argName);
		}

		public override void Import_InstructionEx(ref int argN, string argName)
		{
			if (argName == ParamNewRecord || argName == ParamFormatKind)
			{
				this.GetNextLine();
			}
			base.Import_InstructionEx(ref argN, argName);
		}

		/// <summary>
		/// Reverses the mode 1 Export_Coord: a stored 2 comes back as 200000.
		/// </summary>
		public override void Import_Coord(ref int argN, string argName)
		{
			if (this.mode == 1)
			{
				short result;
				this.ReadShort(out result, argName);
				argN = (int)result * 100000;
				return;
			}
			base.Import_Coord(ref argN, argName);
		}

		/// <summary>
		/// Mode 1 reads a dynamic string as a plain string, which matches how Export_DynamicString
		/// wrote it.
		/// </summary>
		public override void Import_DynamicString(ref string argN, string argName)
		{
			if (this.mode == 1)
			{
				this.ReadString(out argN, argName);
				return;
			}
			base.Import_DynamicString(ref argN, argName);
		}
	}
}
