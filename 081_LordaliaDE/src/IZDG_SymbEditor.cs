/*
 * Exposes a symbol editor window of the host program through COM. It extends IZDG_Editor, whose
 * members are redeclared first so the vtable matches, and adds state queries, the object being
 * edited, and the commands Activate, Open, Close and Save. Application, Parent and Object come
 * back as IDispatch pointers marshalled to object, so callers must use late binding or cast to a
 * known interface. Visible is the only settable member, and Open takes its mode as a 32-bit
 * integer whose meaning the interface does not define.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>
    /// FNonExtensible marks the IDispatch side as fixed, so names not in the type library cannot be
    /// resolved at run time. The base members use DispIds from 0x60020000 and the editor's own
    /// members start at 0x60030000. Because a ComImport interface inherits no vtable slots,
    /// changing the order of any declaration would send calls to the wrong unmanaged method.
    /// Commands such as Save and Close return void, so a failure can surface only as a COM
    /// exception raised by the runtime.
    /// </summary>
    [ComImport, Guid("A0D6ABCF-B0F1-11D3-A787-00A0C96E4F98"), InterfaceType(ComInterfaceType.InterfaceIsDual), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IZDG_SymbEditor : IZDG_Editor
    {
        #region IZDG_Editor Members

        /// <summary>
        /// エディタ名
        /// </summary>
        [DispId(0x60020000)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020000)] [return: MarshalAs(UnmanagedType.BStr)]get; }
        /// <summary>
        /// ウィンドウキャプション
        /// </summary>
        [DispId(0x60020001)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020001)] [return: MarshalAs(UnmanagedType.BStr)]get; }
        /// <summary>
        /// Applicationへのポインタ
        /// </summary>
        [DispId(0x60020002)]
        object Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020002)] [return: MarshalAs(UnmanagedType.IDispatch)]get; }

        /// <summary>
        /// 親へのポインタ（基本的にApplicationと同じ。設計エディタ上からコールする場合パレット、回路図シートなどが返される場合あり）
        /// </summary>
        [DispId(0x60020003)]
        object Parent { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020003)] [return: MarshalAs(UnmanagedType.IDispatch)]get; }

        /// <summary>
        /// ウィンドウの表示状態（表示or非表示)
        /// </summary>
        [DispId(0x60020004)]
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020004)]get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60020004)] [param: In] set; }

        #endregion

        /// <summary>
        /// エディタタイプ
        /// </summary>
        [DispId(0x60030000)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030000)]get; }

        /// <summary>
        /// アクティブ状態（シンボルエディタが複数開いている場合にはいくつもアクティブなエディタが存在する可能性あり）
        /// </summary>
        [DispId(0x60030001)]
        bool IsActive { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030001)]get; }

        /// <summary>
        /// 開いているかどうか
        /// </summary>
        [DispId(0x60030002)]
        bool IsOpen { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030002)]get; }

        /// <summary>
        /// 開いているオブジェクト
        /// </summary>
        [DispId(0x60030003)]
        object Object { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x60030003)] [return: MarshalAs(UnmanagedType.IDispatch)]get; }

        /// <summary>
        /// アクティブにする
        /// </summary>
        [DispId(0x60030004)]
        void Activate();

        /// <summary>
        /// 開く
        /// </summary>
        [DispId(0x60030005)]
        void Open([In, MarshalAs(UnmanagedType.I4)]int opMode);

        /// <summary>
        /// 閉じる
        /// </summary>
        [DispId(0x60030006)]
        void Close();

        /// <summary>
        /// シンボル上書き保存
        /// </summary>
        [DispId(0x60030007)]
        void Save();

    }
}
