using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.LE
{
	/// <summary>
    /// 列挙用クラスのインターフェイスです。
    /// </summary>
    [ComImport, Guid("5DCF08E1-82F8-11D4-830A-00E02932A7B8"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IZDG_LcdbEnumObjects : IEnumerable
    {
        /// <summary>
        /// 列挙対象オブジェクトの数を取得するプロパティです。
        /// </summary>
        [DispId(0x60020000)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)] get; }
        /// <summary>
        /// 指定インデックスの列挙対象オブジェクトを返却するプロパティです。
        /// </summary>
        [DispId(0)]
        object this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// 列挙を開始するメソッドです。
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// 最初の値を取得するプロパティです。
        /// </summary>
        [DispId(0x60020003)]
        object First { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// 次の値を取得するプロパティです。
        /// </summary>
        [DispId(0x60020004)]
        object Next { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020004)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// 参照ポインタをリセットするメソッドです。
        /// </summary>
        [DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall)]
        void Reset();
        /// <summary>
        /// 参照ポインタをスキップするメソッドです
        /// </summary>
        [DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall)]
        void Skip([In] int celt);
    }

}
