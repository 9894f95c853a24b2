// Stand-in for OpenMcdf (compound file / OLE structured storage library, 2.x API): storages and streams are kept in
// memory; reading or saving compound files on disk is not available and throws.
using System;
using System.Collections.Generic;
using System.IO;

namespace OpenMcdf
{
    public enum CFSVersion
    {
        Ver_3 = 3,
        Ver_4 = 4,
    }

    public enum CFSUpdateMode
    {
        ReadOnly,
        Update,
    }

    [Flags]
    public enum CFSConfiguration
    {
        Default = 1,
        EraseFreeSectors = 2,
    }

    public class CFException : Exception
    {
        public CFException(string message) : base(message)
        {
        }
    }

    public abstract class CFItem
    {
        protected CFItem(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public abstract bool IsStorage { get; }

        public bool IsStream => !IsStorage;
    }

    public class CFStream : CFItem
    {
        private byte[] data = new byte[0];

        internal CFStream(string name) : base(name)
        {
        }

        public override bool IsStorage => false;

        public long Size => data.Length;

        /// <summary>
        /// Read position of the iterative read.
        /// </summary>
        public long Position { get; private set; }

        public void OpenIterativeReadStream()
        {
            Position = 0;
        }

        public void CloseIterativeReadStream()
        {
            Position = 0;
        }

        public int IterativeRead(byte[] buffer, int offset, int count)
        {
            int read = (int)Math.Max(0, Math.Min(count, data.Length - Position));
            Array.Copy(data, Position, buffer, offset, read);
            Position += read;
            return read;
        }

        public byte[] GetData()
        {
            return (byte[])data.Clone();
        }

        public void CopyFrom(Stream input)
        {
            using (var copy = new MemoryStream())
            {
                input.Position = 0;
                input.CopyTo(copy);
                data = copy.ToArray();
            }
        }
    }

    public class CFStorage : CFItem
    {
        private readonly List<CFItem> children = new List<CFItem>();

        internal CFStorage(string name) : base(name)
        {
        }

        public override bool IsStorage => true;

        private T Find<T>(string name) where T : CFItem
        {
            return children.Find(c => c is T && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) as T;
        }

        public CFStream TryGetStream(string name) => Find<CFStream>(name);

        public CFStorage TryGetStorage(string name) => Find<CFStorage>(name);

        public CFStream GetStream(string name) => TryGetStream(name) ?? throw new CFException($"Stream '{name}' not found");

        public CFStorage GetStorage(string name) => TryGetStorage(name) ?? throw new CFException($"Storage '{name}' not found");

        public CFStream AddStream(string name)
        {
            var stream = new CFStream(name);
            children.Add(stream);
            return stream;
        }

        public CFStorage AddStorage(string name)
        {
            var storage = new CFStorage(name);
            children.Add(storage);
            return storage;
        }

        public void Delete(string name)
        {
            children.RemoveAll(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public void VisitEntries(Action<CFItem> action, bool recursive)
        {
            foreach (var child in children.ToArray())
            {
                action(child);
                if (recursive && child is CFStorage storage)
                {
                    storage.VisitEntries(action, true);
                }
            }
        }
    }

    public class CompoundFile : IDisposable
    {
        public CompoundFile(string fileName)
            : this(fileName, CFSUpdateMode.ReadOnly, CFSConfiguration.Default)
        {
        }

        public CompoundFile(CFSVersion version, CFSConfiguration configuration)
        {
            RootStorage = new CFStorage("Root Entry");
        }

        public CompoundFile(string fileName, CFSUpdateMode updateMode, CFSConfiguration configuration)
        {
            throw new NotSupportedException("Reading compound files is not available in this stand-in: " + fileName);
        }

        public CFStorage RootStorage { get; }

        public void Save(string fileName)
        {
            throw new NotSupportedException("Writing compound files is not available in this stand-in: " + fileName);
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }
}
