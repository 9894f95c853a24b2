/*
 * Reads or writes schematic data as raw bytes through a 102400-byte BufferedStream over a
 * FileStream. The open mode picks the direction: 0 opens an existing file for reading, 65280
 * creates or truncates it for writing, and any other value throws. ReadData and WriteData move
 * bytes straight through the buffer, and Position, Seek and Size expose the buffered stream.
 * Coordinates are stored as shorts scaled down by 100000. Flush writes pending bytes only in write
 * mode.
 */
using System;
using RT_SchDataModel;


namespace Melnotro.Sch.DataModel.Serialization
{
	public class SchDataSerializerBinary : SchDataSerializer, IDisposable
	{
		private const int BufferSize = 102400;

		private readonly int openMode;

		private System.IO.FileStream stream = null;

		private System.IO.BufferedStream buffer = null;

		public SchDataSerializerBinary(string file, int openMode)
		{
			this.openMode = openMode;
			if (openMode == 0)
			{
				this.stream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
			}
			else
			{
				if (openMode != 65280)
				{
					throw new Exception("Unsupported open file mode");
				}
				this.stream = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			}
			this.buffer = new System.IO.BufferedStream(this.stream, 102400);
		}

		/// <summary>
		/// The buffer is disposed first, so its pending writes reach the file stream before that
		/// stream closes.
		/// </summary>
		public void Dispose()
		{
			this.buffer.Dispose();
			this.stream.Dispose();
		}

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
			return (int)this.buffer.Position;
		}

		public override void Seek(int argPosition)
		{
			this.buffer.Seek((long)argPosition, System.IO.SeekOrigin.Begin);
		}

		public override int Size()
		{
			return (int)this.buffer.Length;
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
			return TSerializerType.SchStandardSerializer;
		}

		public override bool HasValue(string argName)
		{
			return true;
		}

		public override void Flush()
		{
			if (this.openMode == 65280)
			{
				this.buffer.Flush();
			}
		}

		protected override int ReadData(out byte[] buffer, long size, string name)
		{
			buffer = new byte[size];
			// Returns the number of bytes actually read, which can be less than size at end of
			// file; the buffer is still allocated at full size, with the unread tail left as
			// zeros.
			return this.buffer.Read(buffer, 0, Convert.ToInt32(size));
		}

		protected override int ReadData(out byte data, string name)
		{
			byte[] buffer;
			int result = ReadData(out buffer, 1L, name);
			// At end of file the read returns 0 and data stays 0.
			data = buffer[0];
			return result;
		}

		protected override int WriteData(byte[] buffer, long size, string name)
		{
			int count = Convert.ToInt32(size);
			this.buffer.Write(buffer, 0, count);
			return count;
		}

		protected override int WriteData(byte data, string name)
		{
			return this.WriteData(new byte[]
			{
				data
			}, 1L, name);
		}

		/// <summary>
		/// Integer division truncates toward zero, so 250000 is stored as 2 and -150000 as -1.
		/// Import_Coord multiplies back, turning 2 into 200000.
		/// </summary>
		public override void Export_Coord(int argN, string argName)
		{
			int val = argN / 100000;
			WriteShort((short)val, argName);
		}

		public override void Import_Coord(ref int argN, string argName)
		{
			short result;
			ReadShort(out result, argName);
			argN = (int)result * 100000;
		}
	}
}
