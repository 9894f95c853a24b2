// Stand-in for Teigha: the drawing database, its object ids and transactions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Teigha.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }

    /// <summary>Drawing units, numbered as the DXF header variable $INSUNITS.</summary>
    public enum UnitsValue { Undefined = 0, Inches = 1, Feet = 2, Millimeters = 4, Centimeters = 5, Meters = 6, Mils = 9 }

    public class RXClass
    {
        internal RXClass(string dxfName)
        {
            DxfName = dxfName;
        }

        public string DxfName { get; }
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        private readonly Database database;
        private readonly long handle;

        internal ObjectId(Database database, long handle)
        {
            this.database = database;
            this.handle = handle;
        }

        public RXClass ObjectClass => new RXClass(GetObject(OpenMode.ForRead)?.DxfName);

        public DBObject GetObject(OpenMode mode) => database != null && database.Objects.TryGetValue(handle, out var o) ? o : null;

        public bool Equals(ObjectId other) => database == other.database && handle == other.handle;
        public override bool Equals(object obj) => obj is ObjectId other && Equals(other);
        public override int GetHashCode() => handle.GetHashCode();
    }

    public class ObjectIdCollection : List<ObjectId>
    {
    }

    public class Database : IDisposable
    {
        internal readonly Dictionary<long, DBObject> Objects = new Dictionary<long, DBObject>();
        private long nextHandle = 1;

        public Database() : this(true, false)
        {
        }

        /// <summary>Both kinds start with the block table (model space) and the text style table.</summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            var blocks = new BlockTable();
            BlockTableId = Add(blocks);
            var styles = new TextStyleTable();
            TextStyleTableId = Add(styles);
            CurrentSpaceId = blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            if (buildDefaultDrawing)
                styles.Add(new TextStyleTableRecord { Name = "Standard" });
            TransactionManager = new TransactionManager(this);
        }

        public ObjectId BlockTableId { get; }
        public ObjectId TextStyleTableId { get; }
        public ObjectId CurrentSpaceId { get; }
        public UnitsValue Insunits { get; set; }
        public TransactionManager TransactionManager { get; }

        internal BlockTable Blocks => (BlockTable)BlockTableId.GetObject(OpenMode.ForRead);
        internal TextStyleTable Styles => (TextStyleTable)TextStyleTableId.GetObject(OpenMode.ForRead);

        internal ObjectId Add(DBObject o)
        {
            o.Database = this;
            o.ObjectId = new ObjectId(this, nextHandle);
            Objects[nextHandle++] = o;
            return o.ObjectId;
        }

        internal void Erase(DBObject o)
        {
            Objects.Remove(Objects.First(e => e.Value == o).Key);
            foreach (var record in Blocks.Records.OfType<BlockTableRecord>())
                record.Entities.Remove(o.ObjectId);
        }

        public void DxfIn(string fileName, string logFileName)
        {
            using (var reader = new StreamReader(fileName))
                new DxfFile(this).Read(reader);
        }

        /// <summary>Writes ASCII DXF with numbers of the given significant digits (binary DXF is not written).</summary>
        public void DxfOut(string fileName, int precision, bool binary)
        {
            using (var writer = new StreamWriter(fileName))
                new DxfFile(this).Write(writer, precision);
        }

        public void Dispose()
        {
        }
    }

    public class TransactionManager
    {
        private readonly Database database;

        internal TransactionManager(Database database)
        {
            this.database = database;
        }

        public Transaction StartTransaction() => new Transaction(database);

        public DBObject GetObject(ObjectId id, OpenMode mode) => id.GetObject(mode);

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => id.GetObject(mode);
    }

    /// <summary>Objects added under a transaction stay only if it is committed before it is disposed.</summary>
    public class Transaction : IDisposable
    {
        private readonly Database database;
        private readonly List<DBObject> added = new List<DBObject>();
        private bool committed;

        internal Transaction(Database database)
        {
            this.database = database;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add)
                added.Add(obj);
        }

        public void Commit() => committed = true;

        public void Dispose()
        {
            if (!committed)
                foreach (var o in added.Where(o => o.Database == database))
                    database.Erase(o);
            added.Clear();
        }
    }
}
