using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.FileDebug
{
    /// <summary>How the file-debug system runs: normally, or recording to / playing back from a file.</summary>
    public sealed class FileDebugConfig
    {
        private FileDebugConfig(FDMode mode, string filename, bool syncPoints)
        {
            Mode = mode;
            Filename = filename;
            SyncPoints = syncPoints;
        }

        public FDMode Mode { get; }

        /// <summary>The record file (simulation: the simulation configuration file).</summary>
        public string Filename { get; }

        /// <summary>The recording also writes synchronisation points.</summary>
        public bool SyncPoints { get; }

        /// <summary>Set when the configuration came from another application domain.</summary>
        public SerialisedFileDebugConfig SerialisedConfig { get; private set; }

        public static FileDebugConfig GetNormal() => new FileDebugConfig(FDMode.Normal, null, false);

        public static FileDebugConfig GetRecording(string filename, bool syncPoints) => new FileDebugConfig(FDMode.Record, filename, syncPoints);

        public static FileDebugConfig GetPlayback(string filename) => new FileDebugConfig(FDMode.Playback, filename, false);

        public static FileDebugConfig FromSerialised(SerialisedFileDebugConfig config)
        {
            return new FileDebugConfig(config.Mode, config.Mode == FDMode.Simulation ? config.SimConfFile : config.Filename, false)
            {
                SerialisedConfig = config
            };
        }
    }

    /// <summary>File-debug configuration handed to a new application domain.</summary>
    [Serializable]
    public sealed class SerialisedFileDebugConfig
    {
        /// <summary>For the serializer (a simple type: parameterless, read-write properties).</summary>
        public SerialisedFileDebugConfig()
        {
        }

        public SerialisedFileDebugConfig(FDMode mode)
        {
            Mode = mode;
        }

        public FDMode Mode { get; set; }

        public string Filename { get; set; }

        public string SimConfFile { get; set; }

        /// <summary>The configuration in this application domain.</summary>
        public FileDebugConfig GetConfig() => FileDebugConfig.FromSerialised(this);
    }

    [Serializable]
    public class FileDebugException : IOException
    {
        public FileDebugException(string message) : base(message) { }
        public FileDebugException(string message, Exception innerException) : base(message, innerException) { }
        protected FileDebugException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>Binary fields of record files: little-endian numbers; strings as a byte count and UTF-8 bytes.</summary>
    public static class RecordStreamExtensions
    {
        public static uint ReadUint(this Stream stream)
        {
            var bytes = ReadExactly(stream, 4);
            return BitConverter.ToUInt32(bytes, 0);
        }

        public static string ReadString(this Stream stream)
        {
            int length = (int)stream.ReadUint();
            return Encoding.UTF8.GetString(ReadExactly(stream, length));
        }

        public static void WriteUint(this Stream stream, uint value)
        {
            stream.Write(BitConverter.GetBytes(value), 0, 4);
        }

        public static void WriteString(this Stream stream, string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? "");
            stream.WriteUint((uint)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        internal static byte[] ReadExactly(Stream stream, int count)
        {
            var bytes = new byte[count];
            int done = 0;
            while (done < count)
            {
                int read = stream.Read(bytes, done, count - done);
                if (read == 0)
                    throw new FileDebugException("Unexpected end of record file.");
                done += read;
            }
            return bytes;
        }
    }

    /// <summary>
    /// Writes the record file: a header (see <see cref="HeaderInfo"/>) followed by events, each an
    /// <see cref="FDEvent"/> byte and its values.
    /// </summary>
    public static class Recording
    {
        private static Stream s_stream;
        private static string s_filename;
        private static readonly object s_lock = new object();

        public static bool IsRecording => s_stream != null;

        internal static void Start(RootIoContext ioContext, FileDebugConfig config)
        {
            s_filename = config.Filename;
            s_stream = ioContext.Open(config.Filename, FileMode.Create, FileAccess.Write, OpenOptions.None);
            WriteHeader(s_stream);
        }

        private static void WriteHeader(Stream stream)
        {
            var header = new MemoryStream();
            var version = MelmeliaVersion.Current;
            header.WriteUint(FileDebugSystem.Version);
            header.WriteUint(((uint)version.Major << 16) | (uint)version.Minor);
            header.WriteUint(((uint)version.Build << 16) | (uint)version.Revision);
            header.WriteString(Environment.CommandLine);
            header.WriteString(MelmeliaVersion.Hash);
            header.WriteUint(1);
            header.WriteByte((byte)MelmeliaVersion.Platform);
            stream.WriteUint(FileDebugSystem.MagicHeader);
            // The length counts itself and the rest of the header (HeaderInfo ends the header at length + 4).
            stream.WriteUint((uint)header.Length + 4);
            header.WriteTo(stream);
        }

        internal static void Finish()
        {
            lock (s_lock)
            {
                if (s_stream == null)
                    return;
                s_stream.WriteByte((byte)FDEvent.EndOfStream);
                s_stream.Dispose();
                s_stream = null;
            }
        }

        internal static SerialisedFileDebugConfig GetConfigForAppdomain()
        {
            return new SerialisedFileDebugConfig(FDMode.Record) { Filename = s_filename };
        }

        internal static void SetCurrentThreadName(string name)
        {
            WriteValue(FDEvent.ThreadName);
            WriteString(name);
        }

        private static void Write(byte[] bytes)
        {
            lock (s_lock)
            {
                if (s_stream == null)
                    throw new FileDebugException("No recording is in progress.");
                s_stream.Write(bytes, 0, bytes.Length);
            }
        }

        public static void WriteValue(FDEvent value) => Write(new[] { (byte)value });
        public static void WriteValue(byte value) => Write(new[] { value });
        public static void WriteValue(bool value) => Write(new[] { value ? (byte)1 : (byte)0 });
        public static void WriteValue(int value) => Write(BitConverter.GetBytes(value));
        public static void WriteValue(uint value) => Write(BitConverter.GetBytes(value));
        public static void WriteValue(long value) => Write(BitConverter.GetBytes(value));
        public static void WriteValue(ulong value) => Write(BitConverter.GetBytes(value));

        public static void WriteString(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? "");
            WriteValue((uint)bytes.Length);
            Write(bytes);
        }
        /// <summary>Records a key the running test read from the keyboard.</summary>
        public static void Keypress(int key)
        {
            WriteValue(FDEvent.KeyPress);
            WriteValue(key);
        }

        /// <summary>Records whether a key was waiting when the running test asked.</summary>
        public static void KeyAvailable(bool available)
        {
            WriteValue(FDEvent.KeyAvailable);
            WriteValue(available);
        }
    }

    /// <summary>Reads a record file back, checking that events come in the recorded order.</summary>
    public static class Playback
    {
        private static Stream s_stream;
        private static string s_filename;

        public static HeaderInfo Header { get; private set; }

        internal static void Start(RootIoContext ioContext, FileDebugConfig config)
        {
            s_filename = config.Filename;
            var stream = ioContext.Open(config.Filename, FileMode.Open, FileAccess.Read, OpenOptions.None);
            try
            {
                Header = HeaderInfo.Parse(stream);
            }
            catch
            {
                stream.Dispose();
                throw;
            }
            s_stream = stream;
        }

        internal static void Finish()
        {
            s_stream?.Dispose();
            s_stream = null;
        }

        internal static SerialisedFileDebugConfig GetConfigForAppdomain()
        {
            return new SerialisedFileDebugConfig(FDMode.Playback) { Filename = s_filename };
        }

        private static byte[] Read(int count)
        {
            if (s_stream == null)
                throw new FileDebugException("No playback is in progress.");
            return RecordStreamExtensions.ReadExactly(s_stream, count);
        }

        /// <summary>Reads the next event, skipping thread-name changes, and checks it is the one expected.</summary>
        public static void VerifyEventType(FDEvent expected)
        {
            var actual = (FDEvent)GetByte();
            while (actual == FDEvent.ThreadName)
            {
                GetString();
                actual = (FDEvent)GetByte();
            }
            if (actual != expected)
                throw new FileDebugException($"Playback out of step: expected {expected} but the recording has {actual}.");
        }

        public static void VerifyString(string expected)
        {
            string actual = GetString();
            if (actual != expected)
                throw new FileDebugException($"Playback out of step: expected \"{expected}\" but the recording has \"{actual}\".");
        }

        public static byte GetByte() => Read(1)[0];
        public static bool GetBool() => GetByte() != 0;
        public static int GetInt() => BitConverter.ToInt32(Read(4), 0);
        public static uint GetUint() => BitConverter.ToUInt32(Read(4), 0);
        public static long GetLong() => BitConverter.ToInt64(Read(8), 0);
        public static ulong GetUlong() => BitConverter.ToUInt64(Read(8), 0);

        public static string GetString()
        {
            int length = (int)GetUint();
            return Encoding.UTF8.GetString(Read(length));
        }

        /// <summary>The key that was read at this point of the recording.</summary>
        public static int GetKeypress()
        {
            VerifyEventType(FDEvent.KeyPress);
            return GetInt();
        }

        /// <summary>Whether a key was waiting at this point of the recording.</summary>
        public static bool IsKeyAvailable()
        {
            VerifyEventType(FDEvent.KeyAvailable);
            return GetBool();
        }
    }
}

namespace MELMELIA.FileDebug
{
    /// <summary>A playback of recorded hardware traffic no longer matches what the code asks for.</summary>
    [Serializable]
    public class PlaybackException : Exception
    {
        public PlaybackException(string message) : base(message)
        {
        }

        public PlaybackException(string message, Exception inner) : base(message, inner)
        {
        }

        protected PlaybackException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
