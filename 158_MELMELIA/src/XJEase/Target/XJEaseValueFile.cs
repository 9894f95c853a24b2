using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.Serialization;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Target {
    /// <summary>
    /// A handle to a file: each member resolves it again through the scope, so a handle whose file
    /// is gone throws InvalidFileHandleException at use, not at creation.
    /// </summary>
    public struct FileValue : IXJEaseValue, IEquatable<FileValue> {
        private readonly FileScope m_scope;

        uint IXJEaseValue.Width => 0;

        internal int FileId { get; }

        private BitOrientatedFile BitFile {
            get {
                // A default-constructed value has no scope and lands here too.
                BitOrientatedFile result = m_scope?.GetBitFile(FileId);
                if (result == null)
                    throw new InvalidFileHandleException();

                return result;
            }
        }

        internal FileValue(FileScope scope, int fileId) {
            m_scope = scope;
            FileId = fileId;
        }

        public unsafe IntValue ReadInt(uint bits) {
            // Resolved into a local because a lambda in a struct cannot capture this.
            BitOrientatedFile file = BitFile;
            IntValue result = new IntValue(0, bits);

            result.AccessRawBuffer(bufPtr => {
                file.ReadBits((void*)bufPtr, bits);
            });

            return result;
        }

        public unsafe StringValue ReadString() {
            // One byte of scratch space, reused for each character read.
            sbyte* cBuf = stackalloc sbyte[1];

            int index = 0;
            StringValueBuilder result = new StringValueBuilder(64);

            // "Align" the file - but do not fail if the file is character or line
            // orientated as only the error/eof / bit position state is required.
            BitFile.Align(8);
            BitOrientatedFile file = BitFile;

            while (true) {
                try {
                    file.ReadBits(cBuf, 8);
                } catch (IOException e) {
                    // Whatever is causing the read to fail, we can return what we've
                    // got so far so long as we also set the error flag on the file
                    // handle.

                    // Additional checking - we ignore the exception if we've detected
                    // an EOF, or the file has already "seen error".
                    if (!file.SeenError && !file.AtEof) {
                        throw new IOException("Read failed.", e);
                    }
                    break;
                }

                // If we read no bits, then we've reached the end of the file.
                if (file.AtEof || file.SeenError) {
                    break;
                }

                // The newline is kept in the returned line.
                result[index++] = *cBuf;
                
                // Break at end of line
                if (*cBuf == '\n') {
                    break;
                }
            }

            return result;
        }

        public unsafe void Write(IntValue value) {
            var file = BitFile;
            value.AccessRawBuffer(buf => {
                file.WriteBits((void*)buf, value.Width);
            });
        }

        public unsafe void Write(StringValue value) {
            // "Align" the file - strings are always written char by char by
            // this function no matter how narrow a character is.
            BitFile.Align(8);

            var file = BitFile;
            value.AccessRawBuffer(buf => {
                // Eight bits per character, e.g. a 5-character string writes 40 bits.
                file.WriteBits((void*)buf, (uint) (value.Length*8));
            });
        }

        public bool Lock(uint mode) {
            if (mode > 1) {
                throw new ArgumentException("Lock mode must be 0 or 1.");
            }
            // Mode 0 takes a read lock and mode 1 takes a write lock.
            return BitFile.Lock(mode == 0 ? LockMode.Read : LockMode.Write);
        }

        public void Unlock() => BitFile.Unlock();

        public void Seek(IntValue offset, SeekOrigin origin) {
            if (offset.Width > 64) {
                throw new ArgumentException("Invalid seek offset.");
            }
            ulong val = offset.Value;
            // Larger values would turn negative when cast to long.
            if (val > long.MaxValue) {
                throw new ArgumentException("Invalid seek offset.");
            }
            BitFile.Seek((long) val, origin);
        }

        /// <summary>
        /// The position is in bits, not bytes.
        /// </summary>
        public IntValue Tell() => new IntValue((ulong) BitFile.FileBitPosition);
        
        public void Abort() => BitFile.Abort();

        public void Align(uint alignment) => BitFile.Align((int) alignment);

        internal void GetFlags(out bool error, out bool eof) {
            BitOrientatedFile file = BitFile;
            error = file.SeenError;
            eof = file.AtEof;
        }

        internal void SetError(bool value) => BitFile.SeenError = value;
        
        void IXJEaseValue.WriteToStream(Stream stream) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Equal when both resolve to the same file object, so comparing an invalid handle throws.
        /// </summary>
        public bool Equals(FileValue other) => (object) BitFile == (object) other.BitFile;

        public override bool Equals(object obj) => obj is FileValue value && Equals(value);

        public static bool operator ==(FileValue a, FileValue b) => a.Equals(b);

        public static bool operator !=(FileValue a, FileValue b) => !a.Equals(b);

        [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
        public override int GetHashCode() => BitFile.Id;

        /// <summary>
        /// Uses only the id, so it works even when the handle is invalid.
        /// </summary>
        public override string ToString() => $"#{FileId}";
    }

    [Serializable]
    internal class InvalidFileHandleException : RuntimeException {
        public InvalidFileHandleException() : base("File handle invalid.") {
        }

        public InvalidFileHandleException(string message, Exception inner) : base(message, inner) {
        }

        public InvalidFileHandleException(string message) : base(message) {
        }

        protected InvalidFileHandleException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
}
