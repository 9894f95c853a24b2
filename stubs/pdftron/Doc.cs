// Stand-in for PDFNet: documents, pages, annotations, actions and bookmarks read from the PDF's objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using pdftron.Common;
using pdftron.SDF;

namespace pdftron.PDF
{
    public class Rect
    {
        public double x1, y1, x2, y2;

        public Rect()
        {
        }

        public Rect(double x1, double y1, double x2, double y2)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
        }

        public double Width() => Math.Abs(x2 - x1);
        public double Height() => Math.Abs(y2 - y1);

        internal static Rect From(Obj array) => array != null && array.IsArray() && array.Size() >= 4
            ? new Rect(array.GetAt(0).Number, array.GetAt(1).Number, array.GetAt(2).Number, array.GetAt(3).Number)
            : null;
    }

    public class PDFDoc : IDisposable
    {
        public enum InsertFlag { e_none, e_insert_bookmark }

        private readonly Obj trailer;
        private readonly List<Page> pages = new List<Page>();
        private readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private readonly SDFDoc sdfDoc = new SDFDoc();

        /// <summary>A new document without pages.</summary>
        public PDFDoc()
        {
            trailer = Obj.NewDict();
            trailer.PutDict("Root").Put("Type", Obj.Name("Catalog"));
        }

        public PDFDoc(string filePath) : this(File.ReadAllBytes(filePath))
        {
        }

        public PDFDoc(Stream stream) : this(ReadAll(stream))
        {
        }

        private PDFDoc(byte[] data)
        {
            trailer = new PdfFile(data).Trailer;
            var tree = GetRoot().FindObj("Pages");
            if (tree != null)
                CollectPages(tree, null, null, 0);
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return copy.ToArray();
            }
        }

        private void CollectPages(Obj node, Rect box, Obj rotate, int depth)
        {
            if (depth > 64)
                throw new PDFNetException("Page tree too deep.");
            box = Rect.From(node.FindObj("CropBox")) ?? Rect.From(node.FindObj("MediaBox")) ?? box;
            rotate = node.FindObj("Rotate") ?? rotate;
            var kids = node.FindObj("Kids");
            if (kids == null)
            {
                pages.Add(new Page(this, node, box ?? new Rect(0, 0, 612, 792), rotate?.Number ?? 0));
                return;
            }
            for (var i = 0; i < kids.Size(); i++)
                CollectPages(kids.GetAt(i), box, rotate, depth + 1);
        }

        internal int IndexOf(Page page) => pages.IndexOf(page) + 1;

        public int GetPageCount() => pages.Count;

        public Page GetPage(int pageNumber) => pageNumber >= 1 && pageNumber <= pages.Count ? pages[pageNumber - 1] : null;

        public PageIterator GetPageIterator() => new PageIterator(pages);

        public void InsertPages(int insertBeforePageNumber, PDFDoc sourceDoc, int start_page, int end_page, InsertFlag flag)
        {
            var copies = sourceDoc.pages.Skip(start_page - 1).Take(end_page - start_page + 1).Select(p => p.CopyTo(this)).ToList();
            pages.InsertRange(Math.Min(Math.Max(insertBeforePageNumber - 1, 0), pages.Count), copies);
        }

        /// <summary>True for a document without encryption; the stand-in decrypts nothing.</summary>
        public bool InitSecurityHandler() => trailer.FindObj("Encrypt") == null;

        public PDFDocInfo GetDocInfo() => new PDFDocInfo(trailer.FindObj("Info"));

        public Obj GetRoot() => trailer.FindObj("Root") ?? Obj.NewDict();

        public SDFDoc GetSDFDoc() => sdfDoc;

        public Bookmark GetFirstBookmark() => new Bookmark(GetRoot().FindObj("Outlines")?.FindObj("First"));

        public void Lock() => lockSlim.EnterWriteLock();
        public void Unlock() => lockSlim.ExitWriteLock();
        public void LockRead() => lockSlim.EnterReadLock();
        public void UnlockRead() => lockSlim.ExitReadLock();

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class PDFDocInfo
    {
        private readonly Obj info;

        internal PDFDocInfo(Obj info)
        {
            this.info = info;
        }

        public string GetCreator()
        {
            var creator = info != null && info.IsDict() ? info.FindObj("Creator") : null;
            return creator != null && creator.IsString() ? creator.GetAsPDFText() : "";
        }
    }

    public class PageIterator : IDisposable
    {
        private readonly List<Page> pages;
        private int index;

        internal PageIterator(List<Page> pages)
        {
            this.pages = pages;
        }

        public bool HasNext() => index < pages.Count;
        public Page Current() => pages[index];
        public void Next() => index++;

        public void Dispose()
        {
        }
    }

    public class Page
    {
        public enum Rotate { e_0, e_90, e_180, e_270 }

        private readonly PDFDoc doc;
        private readonly Obj dict;
        private readonly Rect box;
        private List<Annot> annots;
        private Rotate rotation;

        internal Page(PDFDoc doc, Obj dict, Rect box, double degrees)
        {
            this.doc = doc;
            this.dict = dict;
            this.box = box;
            rotation = (Rotate)(((int)Math.Round(degrees / 90) % 4 + 4) % 4);
        }

        internal Page CopyTo(PDFDoc target) => new Page(target, dict, box, (int)rotation * 90) { annots = Annots };

        private List<Annot> Annots
        {
            get
            {
                if (annots == null)
                {
                    var array = dict.FindObj("Annots");
                    annots = array != null && array.IsArray()
                        ? Enumerable.Range(0, array.Size()).Select(i => new Annot(array.GetAt(i))).ToList()
                        : new List<Annot>();
                }
                return annots;
            }
        }

        public double GetPageWidth() => box.Width();
        public double GetPageHeight() => box.Height();
        public Rotate GetRotation() => rotation;
        public void SetRotation(Rotate value) => rotation = value;
        public int GetIndex() => doc.IndexOf(this);
        public int GetNumAnnots() => Annots.Count;
        public Annot GetAnnot(int index) => Annots[index];
        public void AnnotPushBack(Annot annot) => Annots.Add(annot);

        public void AnnotRemove(Annot annot)
        {
            if (!Annots.Remove(annot))
                throw new PDFNetException("FindObj() can't be invoked on Obj of this type");
        }
    }

    public class Annot
    {
        public enum Type { e_Text, e_Link, e_FreeText, e_Line, e_Square, e_Circle, e_Polygon, e_Highlight, e_Widget, e_Unknown }

        public enum Flag { e_invisible = 0, e_hidden = 1, e_print = 2, e_no_zoom = 3, e_no_rotate = 4, e_no_view = 5, e_read_only = 6 }

        private readonly Obj dict;

        internal Annot(Obj dict)
        {
            this.dict = dict;
        }

        public static Annot Create(SDFDoc doc, Type type, Rect pos)
        {
            var dict = Obj.NewDict();
            dict.Put("Type", Obj.Name("Annot"));
            if (type != Type.e_Unknown)
                dict.Put("Subtype", Obj.Name(type.ToString().Substring(2)));
            dict.PutRect("Rect", pos.x1, pos.y1, pos.x2, pos.y2);
            return new Annot(dict);
        }

        public bool IsValid() => dict != null && dict.IsDict();

        public new Type GetType() => Enum.TryParse("e_" + dict.FindObj("Subtype")?.GetName(), out Type type) ? type : Type.e_Unknown;

        /// <summary>Flag n is bit n of the annotation's F entry.</summary>
        public bool GetFlag(Flag flag) => (((int)(dict.FindObj("F")?.Number ?? 0) >> (int)flag) & 1) != 0;

        public void SetFlag(Flag flag, bool value)
        {
            var flags = (int)(dict.FindObj("F")?.Number ?? 0);
            flags = value ? flags | (1 << (int)flag) : flags & ~(1 << (int)flag);
            dict.Put("F", Obj.Num(flags));
        }

        public Rect GetRect() => Rect.From(dict.FindObj("Rect")) ?? new Rect();

        public Obj GetSDFObj() => dict;
    }

    public class Action
    {
        public enum Type { e_GoTo, e_GoToR, e_Launch, e_URI, e_JavaScript, e_Named, e_Unknown }

        private readonly Obj dict;

        internal Action(Obj dict)
        {
            this.dict = dict;
        }

        public bool IsValid() => dict != null && dict.IsDict();

        public new Type GetType() => IsValid() && Enum.TryParse("e_" + dict.FindObj("S")?.GetName(), out Type type) ? type : Type.e_Unknown;

        public Destination GetDest() => new Destination(dict?.FindObj("D"));

        public Obj GetSDFObj() => dict;
    }

    public class Destination
    {
        private readonly Obj dest;

        internal Destination(Obj dest)
        {
            this.dest = dest;
        }

        public bool IsValid() => dest != null && (dest.IsArray() || dest.IsString() || dest.GetName() != null);
    }

    public class Bookmark
    {
        private readonly Obj dict;

        internal Bookmark(Obj dict)
        {
            this.dict = dict;
        }

        public bool IsValid() => dict != null && dict.IsDict();
        public Bookmark GetNext() => new Bookmark(dict?.FindObj("Next"));
        public bool HasChildren() => dict?.FindObj("First") != null;
        public Bookmark GetFirstChild() => new Bookmark(dict?.FindObj("First"));
        public string GetTitle() => dict?.FindObj("Title")?.GetAsPDFText() ?? "";
        public Action GetAction() => new Action(dict?.FindObj("A"));

        public override bool Equals(object obj) => obj is Bookmark other && ReferenceEquals(other.dict, dict);
        public override int GetHashCode() => dict?.GetHashCode() ?? 0;
    }
}

namespace pdftron.PDF.Annots
{
    public class Link : Annot
    {
        public Link(Annot annot) : base(annot.GetSDFObj())
        {
        }

        public Action GetAction() => new Action(GetSDFObj().FindObj("A"));
    }
}
