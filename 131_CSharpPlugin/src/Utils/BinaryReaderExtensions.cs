/*
 * Extension readers for a binary format. They cover length-prefixed and zero-terminated UTF-8
 * strings and raw skips, plus MBA fields, which start with a 16-bit type tag that is checked
 * before the payload is read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using CSharpPlugin.PCBLoad.Legacy;

namespace CSharpPlugin.Utils
{
    static class BinaryReaderExtensions
    {
        static public String ReadPString(this BinaryReader reader)
        {
            // The 32-bit length counts bytes, not characters. ReadBytes returns fewer bytes if the
            // stream ends early.
            int Len = reader.ReadInt32(); 
            var UtfBytes = reader.ReadBytes(Len);
            return Encoding.UTF8.GetString(UtfBytes);
        }

        static public String ReadCString(this BinaryReader reader)
        {
            var UtfBytes = new List<byte>();
            // Reads up to and consumes the zero byte, which is left out of the result. If the
            // stream ends first, ReadByte throws EndOfStreamException.
            for (byte b = reader.ReadByte(); b != 0; b = reader.ReadByte())
                UtfBytes.Add(b);

           return Encoding.UTF8.GetString(UtfBytes.ToArray());
        }
        
        static public void Skip(this BinaryReader reader, int bytesCount)
        {
            // Reads and discards, so it also works on streams that cannot seek.
            reader.ReadBytes(bytesCount);
        }
	
	    static public MBASerializationDataType ReadMBADataType(this BinaryReader reader)
	    {
		    return (MBASerializationDataType)reader.ReadInt16();
	    }

        static public byte[] ReadMBAGUID (this BinaryReader reader)
        {
			// Returns 16 raw bytes as read, with no GUID conversion.
			return reader.ReadBytes(16);
        }
	
        static public byte[] ReadMBAValue (this BinaryReader reader, int bytesCount)
        {
		    MBASerializationDataType type = reader.ReadMBADataType();
		    // A tag other than the expected one throws, leaving the reader just past the two tag
		    // bytes.
		    if (type != MBASerializationDataType.sdtValue)
		    {
                throw new Exception("Invalid data type: " + type);
		    }
		
		    return reader.ReadBytes(bytesCount);
        }
	
        static public string ReadMBAString (this BinaryReader reader)
        {
            MBASerializationDataType type = reader.ReadMBADataType();
            if (type != MBASerializationDataType.sdtString)
            {
                throw new Exception("Invalid data type: " + type);
            }

            return reader.ReadPString();
        }
	
        static public byte[] ReadMBAReference (this BinaryReader reader)
        {
            MBASerializationDataType type = reader.ReadMBADataType();
            if (type != MBASerializationDataType.sdtRefObject)
            {
                throw new Exception("Invalid data type: " + type);
            }

            return reader.ReadMBAGUID();
        }
    }
}
