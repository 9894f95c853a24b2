using System;
using System.IO;
using MELMELIA.FileDebug;

namespace MELMELIA.IO
{
    // Record layout of each operation on a recorded file: the event, the file id, then the
    // operation's arguments and results (Fread also carries the bytes read). AtEof is recorded
    // under Flen, the end-of-file query; Flock carries 0 and the mode for a lock, 1 for an unlock.

    /// <summary>Passes every operation to the real file and records it, for <see cref="PlaybackPrimitiveFile"/>.</summary>
    internal sealed class RecordingDecorator : IPrimitiveFile
    {
        private readonly IPrimitiveFile m_file;
        private readonly int m_fileId;

        public RecordingDecorator(IPrimitiveFile file, int fileId)
        {
            m_file = file;
            m_fileId = fileId;
        }

        private void Begin(FDEvent ev)
        {
            Recording.WriteValue(ev);
            Recording.WriteValue(m_fileId);
        }

        public bool AtEof
        {
            get
            {
                bool eof = m_file.AtEof;
                Begin(FDEvent.Flen);
                Recording.WriteValue(eof);
                return eof;
            }
        }

        public void Seek(long offset, SeekOrigin origin)
        {
            m_file.Seek(offset, origin);
            Begin(FDEvent.Fseek);
            Recording.WriteValue(offset);
            Recording.WriteValue((byte)origin);
        }

        public long Tell()
        {
            long position = m_file.Tell();
            Begin(FDEvent.Ftell);
            Recording.WriteValue(position);
            return position;
        }

        public unsafe long Read(void* buffer, long bytes)
        {
            long read = m_file.Read(buffer, bytes);
            Begin(FDEvent.Fread);
            Recording.WriteValue(bytes);
            Recording.WriteValue(read);
            var data = new byte[read];
            System.Runtime.InteropServices.Marshal.Copy((IntPtr)buffer, data, 0, (int)read);
            foreach (byte b in data)
                Recording.WriteValue(b);
            return read;
        }

        public unsafe void Write(void* buffer, long bytes)
        {
            m_file.Write(buffer, bytes);
            Begin(FDEvent.Fwrite);
            Recording.WriteValue(bytes);
        }

        public bool Lock(LockMode mode)
        {
            bool locked = m_file.Lock(mode);
            Begin(FDEvent.Flock);
            Recording.WriteValue((byte)0);
            Recording.WriteValue((byte)mode);
            Recording.WriteValue(locked);
            return locked;
        }

        public void Unlock()
        {
            m_file.Unlock();
            Begin(FDEvent.Flock);
            Recording.WriteValue((byte)1);
        }

        public void Dispose()
        {
            m_file.Dispose();
            Begin(FDEvent.Fclose);
        }
    }

    /// <summary>
    /// A file opened during playback: nothing is read from or written to disk, every result comes
    /// from the recording, and each operation must be the one that was recorded next.
    /// </summary>
    internal sealed class PlaybackPrimitiveFile : IPrimitiveFile
    {
        private readonly string m_filename;
        private readonly int m_fileId;

        public PlaybackPrimitiveFile(string filename, int fileId)
        {
            m_filename = filename;
            m_fileId = fileId;
        }

        private void Expect(FDEvent ev)
        {
            Playback.VerifyEventType(ev);
            int fileId = Playback.GetInt();
            if (fileId != m_fileId)
                throw new FileDebugException($"Playback out of step: {ev} on {m_filename} (file {m_fileId}) but the recording has file {fileId}.");
        }

        private void Check<T>(string what, T recorded, T actual)
        {
            if (!Equals(recorded, actual))
                throw new FileDebugException($"Playback out of step: {what} on {m_filename} was {recorded} in the recording but is {actual}.");
        }

        public bool AtEof
        {
            get
            {
                Expect(FDEvent.Flen);
                return Playback.GetBool();
            }
        }

        public void Seek(long offset, SeekOrigin origin)
        {
            Expect(FDEvent.Fseek);
            Check("seek offset", Playback.GetLong(), offset);
            Check("seek origin", (SeekOrigin)Playback.GetByte(), origin);
        }

        public long Tell()
        {
            Expect(FDEvent.Ftell);
            return Playback.GetLong();
        }

        public unsafe long Read(void* buffer, long bytes)
        {
            Expect(FDEvent.Fread);
            Check("read size", Playback.GetLong(), bytes);
            long read = Playback.GetLong();
            byte* dest = (byte*)buffer;
            for (long i = 0; i < read; i++)
                dest[i] = Playback.GetByte();
            return read;
        }

        public unsafe void Write(void* buffer, long bytes)
        {
            Expect(FDEvent.Fwrite);
            Check("write size", Playback.GetLong(), bytes);
        }

        public bool Lock(LockMode mode)
        {
            Expect(FDEvent.Flock);
            Check("lock operation", Playback.GetByte(), (byte)0);
            Check("lock mode", (LockMode)Playback.GetByte(), mode);
            return Playback.GetBool();
        }

        public void Unlock()
        {
            Expect(FDEvent.Flock);
            Check("lock operation", Playback.GetByte(), (byte)1);
        }

        public void Dispose()
        {
            Expect(FDEvent.Fclose);
        }
    }
}
