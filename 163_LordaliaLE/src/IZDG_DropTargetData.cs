/*
 * Describes a drop onto a target, as supplied by a COM object. It gives the child and object at
 * the drop site, the dropped payload, the key state and drop point, whether the drop uses the
 * files format, and a list of strings that can be read by index or with foreach. All members are
 * read-only.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
    [ComImport]
    [Guid("A3AB86B0-46CD-4430-BEE2-D5E3239659ED")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_DropTargetData : IEnumerable
    {
        [DispId(1610743808)]
        string ChildName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(1610743809)]
        int ChildType { get; }

        [DispId(1610743810)]
        int objectType { get; }

        [DispId(1610743811)]
        int ObjectId { get; }

        [DispId(1610743812)]
        string ObjectIdPath
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The payload is a raw IUnknown wrapped as object; callers must query it for a concrete
        /// interface before use.
        /// </summary>
        [DispId(1610743813)]
        object Data
        {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        [DispId(1610743814)]
        int KeyState { get; }

        [DispId(1610743815)]
        int PointX { get; }

        [DispId(1610743816)]
        int PointY { get; }

        [DispId(1610743817)]
        bool FilesFormat { get; }

        [DispId(1610743818)]
        int Count { get; }

        /// <summary>
        /// As the default member (DispId 0), this returns one string entry by index; Count gives
        /// the number of entries.
        /// </summary>
        [DispId(0)]
        string this[[In] int ulID]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The new modifier hides IEnumerable.GetEnumerator so that this COM slot, DispId -4 and
        /// the IEnumVARIANT-to-IEnumerator marshaler are used.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
