/*
 * Declares two COM interfaces through which managed code drives a running host application: one
 * for its main window and one for its message bar. Both are ComImport interfaces with no managed
 * body. Every member is InternalCall, so the runtime forwards each call to a COM object obtained
 * elsewhere. TypeLibType 4288 combines FDispatchable, FDual and FNonExtensible. Members can
 * therefore be reached early-bound through vtable slots in declaration order, or late-bound
 * through each member's DispId. Strings cross as BSTRs, object-typed results as IDispatch, and
 * typed results as interface pointers wrapped in runtime callable wrappers. The main window hands
 * out editors, menus, dialogs, command bars and message bars, and accepts command strings to
 * interpret.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Var = System.Object;

namespace Lordalia.LE
{
	// メインウインドウのインターフェイスを表します。	
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("A1420B06-85C4-4382-A922-6DFF3EA82AB4")]
	[System.Runtime.InteropServices.TypeLibType(4288)]
	public interface IZDG_LEMainWindow2 : IZDG_LEMainWindow
	{
		// メインウインドウ名を取得します。
		[System.Runtime.InteropServices.DispId(0x60020000)]
		string Name
		{
			// The accessor repeats the property's DispId. Both must equal the id the server
			// publishes, because late-bound callers find members by that number. The returned BSTR
			// is copied into a managed string and then freed by the marshaler.
			[System.Runtime.InteropServices.DispId(0x60020000)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		// メインウインドウのキャプションを取得します。
		[System.Runtime.InteropServices.DispId(0x60020001)]
		string Caption
		{
			// No setter is declared, so Caption can only be read through this interface.
			[System.Runtime.InteropServices.DispId(0x60020001)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		// 読み込み専用参照プロパティ [ Application ] を表します。
		[System.Runtime.InteropServices.DispId(0x60020002)]
		object Application
		{
			// The result is marshalled as IDispatch and typed object, so the caller gets an
			// untyped wrapper. Casting it to a specific interface performs a QueryInterface, which
			// throws InvalidCastException if the object does not support that interface.
			[System.Runtime.InteropServices.DispId(0x60020002)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		// 読み込み専用参照プロパティ [ Parent ] を表します。
		[System.Runtime.InteropServices.DispId(0x60020003)]
		object Parent
		{
			// Like Application, this is an IDispatch result, and a null pointer from the server
			// arrives as null. Each read is a separate cross-boundary call, so keep the result in
			// a local when it is used repeatedly.
			[System.Runtime.InteropServices.DispId(0x60020003)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		// BOOL 値プロパティ [ Visible ] を表します。
		[System.Runtime.InteropServices.DispId(0x60020004)]
		bool Visible
		{
			// A bool with no MarshalAs crosses a COM interface as VARIANT_BOOL, where true is -1
			// and false is 0. The marshaler converts in both directions.
			[System.Runtime.InteropServices.DispId(0x60020004)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			get;
			// This [param: In] applies to the setter's implicit value parameter, not to the
			// property, and marks the value as passed one way only.
			[System.Runtime.InteropServices.DispId(0x60020004)]
			[param: In]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		// アクティブな ZDG_Editor オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030000)]
		IZDG_Editor ActiveEditor
		{
			// The interface pointer is wrapped as IZDG_Editor, and a null pointer from the server
			// becomes null.
			[System.Runtime.InteropServices.DispId(0x60030000)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// ZDG_DEShtEditors オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.CompilerServices.IndexerName("ShtEditors")]
		[System.Runtime.InteropServices.DispId(0x60030001)]
		IZDG_DEShtEditors this[[In] [MarshalAs(UnmanagedType.BStr)] string bCirName]
		{
			// IndexerName makes this indexer compile to a property named ShtEditors with getter
			// get_ShtEditors, so C# callers write window[cirName]. C# gives every indexer of a
			// type the same name, so the other string-keyed properties below are declared as get_
			// methods with SpecialName and are called as ordinary methods.
			[System.Runtime.InteropServices.DispId(0x60030001)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// [ bShtPath ] で示される回路図ファイル名の回路図エディタ オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030002)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_DEShtEditor get_ShtEditor([In] [MarshalAs(UnmanagedType.BStr)] string bShtPath);

		// ZDG_DECmpBrowsers オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030003)]
		IZDG_DECmpBrowsers CmpBrowsers
		{
			// This getter returns the collection object. A single circuit's browser is fetched
			// separately with get_CmpBrowser(cirName), which C# callers invoke as a plain method.
			[System.Runtime.InteropServices.DispId(0x60030003)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// [ bCirName ] で示される回路図の ZDG_DECmpBrowser オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030004)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_DECmpBrowser get_CmpBrowser([In] [MarshalAs(UnmanagedType.BStr)] string bCirName);

		// [ bSymbPath ] で示される図記号ファイルの図記号エディタ オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030005)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_SymbEditor get_SymbEditor([In] [MarshalAs(UnmanagedType.BStr)] string bSymbPath);

		// ZDG_DEDesignMgr オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030006)]
		IZDG_DEDesignMgr DesignMgr
		{
			// In this group the DispId high word stays 0x6003 and the low word rises with
			// declaration order, from ActiveEditor at 0x00 to InterpretCmd at 0x10. A new member
			// needs an id that the server actually exposes.
			[System.Runtime.InteropServices.DispId(0x60030006)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// ZDG_PanelMenus オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030007)]
		IZDG_PanelMenus PanelMenus
		{
			// The plural getter returns the menu collection, and PanelMenu returns one menu with
			// no key. get_PanelMenuByName looks a menu up by its own name, and
			// get_PanelMenuByChild by a child control's name.
			[System.Runtime.InteropServices.DispId(0x60030007)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// ZDG_PanelMenu オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030008)]
		IZDG_PanelMenu PanelMenu
		{
			// No key is passed here, so the server alone decides which menu is returned.
			[System.Runtime.InteropServices.DispId(0x60030008)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// 名前が [ bName ] である ZDG_PanelMenu オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60030009)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_PanelMenu get_PanelMenuByName([In] [MarshalAs(UnmanagedType.BStr)] string bName);

		// 子コントロールの名前が [ bName ] である ZDG_PanelMenu オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x6003000A)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_PanelMenu get_PanelMenuByChild([In] [MarshalAs(UnmanagedType.BStr)] string bName);

		// ZDG_DEMessageBar オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x6003000B)]
		IZDG_DEMessageBar MessageBar
		{
			// This getter is typed IZDG_DEMessageBar, unlike the LibMessageBar getter further
			// down, which returns IZDG_LibMessageBar, the base of IZDG_LEMessageBar2 below.
			[System.Runtime.InteropServices.DispId(0x6003000B)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// ZDG_Dialogs オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x6003000C)]
		IZDG_Dialogs Dialogs
		{
			// This is a collection getter. A named dialog is reached with get_Dialog, and the
			// marshaler allocates the name's BSTR for the call and frees it afterwards.
			[System.Runtime.InteropServices.DispId(0x6003000C)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// 名前が [ bName ] である ZDG_Dialog オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x6003000D)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_Dialog get_Dialog([In] [MarshalAs(UnmanagedType.BStr)] string bName);

		// ZDG_CommandBars オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x6003000E)]
		IZDG_CommandBars CommandBars
		{
			// CommandBars follows the same collection-plus-item pattern as Dialogs, with
			// get_CommandBar taking the bar's name.
			[System.Runtime.InteropServices.DispId(0x6003000E)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// 名前が [ bName ] である ZDG_CommandBar オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x6003000F)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_CommandBar get_CommandBar([In] [MarshalAs(UnmanagedType.BStr)] string bName);

		// [ Command ] を解釈実行します。
		[System.Runtime.InteropServices.DispId(0x60030010)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void InterpretCmd([In] [MarshalAs(UnmanagedType.BStr)] string Command);

		// ZDG_LEPartListEditor オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60040000)]
		IZDG_LEPartListEditor PartListEditor
		{
			// The members from PartListEditor through SelectedSymbolName use DispId high word
			// 0x6004, with low words 0x00 to 0x0A.
			[System.Runtime.InteropServices.DispId(0x60040000)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// ZDG_LECompListEditor オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60040001)]
		IZDG_LECompListEditor CompListEditor
		{
			// Pairs with get_CompEditor below, which takes a component file name and returns the
			// editor for that single file, just as get_PartEditor does for a part file.
			[System.Runtime.InteropServices.DispId(0x60040001)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// [ bPartName ] で示される部品ファイルの部品エディタ オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60040002)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_LEPartEditor get_PartEditor([In] [MarshalAs(UnmanagedType.BStr)] string bPartName);

		// [ bCompName ] で示される部品コンポーネント ファイルのエディタ オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60040003)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		[return: MarshalAs(UnmanagedType.Interface)]
		IZDG_LECompEditor get_CompEditor([In] [MarshalAs(UnmanagedType.BStr)] string bCompName);

		// ZDG_LibMessageBar オブジェクトを表す読み込み専用参照プロパティを取得します。
		[System.Runtime.InteropServices.DispId(0x60040004)]
		IZDG_LibMessageBar LibMessageBar
		{
			// To use the page, echo and error members of IZDG_LEMessageBar2, cast this result. The
			// cast makes the runtime QueryInterface for that interface's GUID and throws
			// InvalidCastException if the object lacks it.
			[System.Runtime.InteropServices.DispId(0x60040004)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// ウインドウを更新します。
		[System.Runtime.InteropServices.DispId(0x60040005)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void UpdateWindow();

		// 描画した表示画面を再描画するかどうかを設定します。
		[System.Runtime.InteropServices.DispId(0x60040006)]
		bool RedrawCanvas
		{
			// Only a setter is declared, so the current value cannot be read back. A caller that
			// turns redrawing off and on again has to remember the earlier setting itself.
			[System.Runtime.InteropServices.DispId(0x60040006)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}

		// シンボル一覧を更新します。
		[System.Runtime.InteropServices.DispId(0x60040007)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void UpdateSymbolList();

		// 現在選択している部品名を取得します。
		[System.Runtime.InteropServices.DispId(0x60040008)]
		string SelectedPartName
		{
			// The value is read from the server on every access and nothing is cached on the
			// managed side, so two reads can differ if the selection changes between them.
			[System.Runtime.InteropServices.DispId(0x60040008)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		// 現在選択している部品コンポーネント名を取得する。
		[System.Runtime.InteropServices.DispId(0x60040009)]
		string SelectedCompName
		{
			// Like SelectedPartName, the BSTR is copied into a new managed string on each read.
			[System.Runtime.InteropServices.DispId(0x60040009)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		// 現在選択している部品のシンボル名を取得する。
		[System.Runtime.InteropServices.DispId(0x6004000A)]
		string SelectedSymbolName
		{
			// This is the last member of the 0x6004 group. BeginWaitCursor, at 0x60050000, starts
			// the 0x6005 group.
			[System.Runtime.InteropServices.DispId(0x6004000A)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		// 待機カーソルを開始する際に呼び出します。
		[System.Runtime.InteropServices.DispId(0x60050000)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void BeginWaitCursor();

		// 待機カーソルを終了する際に呼び出します。
		[System.Runtime.InteropServices.DispId(0x60050001)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void EndWaitCursor();

		// 待機カーソルを復元します。
		[System.Runtime.InteropServices.DispId(0x60050002)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void RestoreWaitCursor();

		// メインウインドウが読み取り専用かどうかの設定を取得する。
		[System.Runtime.InteropServices.DispId(0x60050003)]
		bool ReadOnly
		{
			// ReadOnly is get-only, so it reports the window's read-only state but cannot change
			// it. If code between BeginWaitCursor and EndWaitCursor throws, EndWaitCursor is
			// skipped unless it sits in a finally block.
			[System.Runtime.InteropServices.DispId(0x60050003)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		// 処理実行可否を取得/設定します。
		[System.Runtime.InteropServices.DispId(0x60050004)]
		bool CommandLock
		{
			// Reads and writes share one DispId and differ only in COM invoke kind: property-get
			// versus property-put.
			[System.Runtime.InteropServices.DispId(0x60050004)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			get;
			// The setter takes a plain bool, whereas CommandLockStatus below reports the state as
			// a ZDG_DE_LOCK_STATUS value through a separate call.
			[System.Runtime.InteropServices.DispId(0x60050004)]
			[param: In]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		// 処理実行可否状態を表す列挙体 ZDG_DE_LOCK_STATUS を取得します。
		[System.Runtime.InteropServices.DispId(0x60050006)]
		[System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_DE_LOCK_STATUS")]
		ZDG_DE_LOCK_STATUS CommandLockStatus
		{
			// ComAliasName only records the type-library alias in metadata. The value still
			// travels as the enum's underlying integer, so a number the enum does not name arrives
			// as an unnamed enum value rather than an error.
			[System.Runtime.InteropServices.DispId(0x60050006)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: System.Runtime.InteropServices.ComAliasName("Lordalia.LE.ZDG_DE_LOCK_STATUS")]
			get;
		}

		// 標準コマンドをアドインのコマンドに置き換えます。
		[System.Runtime.InteropServices.DispId(0x60050007)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void ReplaceCommand([In] int stdCmdID, [In] int addinCmdID);

		// インターフェイス IZDG_Customize を取得します。
		[System.Runtime.InteropServices.DispId(0x60050008)]
		IZDG_Customize Customize
		{
			// ReplaceCommand above and get_CommandStatus below both work with command ids as plain
			// 32-bit ints. ReplaceCommand maps a standard id to an add-in id, and
			// get_CommandStatus returns an int status for one id.
			[System.Runtime.InteropServices.DispId(0x60050008)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		// [ CmdID ] で示されるコマンドの状態を取得します。
		[System.Runtime.InteropServices.DispId(0x60050009)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		[System.Runtime.CompilerServices.SpecialName]
		int get_CommandStatus([In] int CmdID);

		// インターフェイス ZDG_LE_DRAGDROP_TARGET のメソッドをドラッグアンドドロップターゲットに登録します。
		[System.Runtime.InteropServices.DispId(0x6005000A)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void RegisterDragDrop([In] _ZDG_LE_DRAGDROP_TARGET ddTarget);

		// ドラッグアンドドロップイベントが処理済みかどうかを設定/取得します。
		[System.Runtime.InteropServices.DispId(0x6005000B)]
		bool HandledDragDrop
		{
			// Pairs with RegisterDragDrop above, which hands the server a _ZDG_LE_DRAGDROP_TARGET
			// object. This flag reports whether a drag-and-drop event has been marked handled.
			[System.Runtime.InteropServices.DispId(0x6005000B)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			get;
			// The value crosses as VARIANT_BOOL, like the other bool setters in this file.
			[System.Runtime.InteropServices.DispId(0x6005000B)]
			[param: In]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		/// <summary>
		/// Runs the add-in numbered addinID with a command object. Var is an alias for object, and
		/// both objects are marshalled as IDispatch. Because ppResultXML is ref with [In][Out], the
		/// caller passes a variable and reads it after the call. Whatever pointer the server leaves
		/// there, possibly null or a different object, is written back. InterpretCmd2 and
		/// InterpretCmdOpt below take an echo flag before the command string.
		/// </summary>
		[System.Runtime.InteropServices.DispId(0x6005000D)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void ExecuteExtendedAddin([In] int addinID, [In] [MarshalAs(UnmanagedType.IDispatch)] Var pCommandXML, [In] [Out] [MarshalAs(UnmanagedType.IDispatch)] ref Var ppResultXML);

		// [ bEchoFlag ] を指定して Command文字列を解釈実行します。
		[System.Runtime.InteropServices.DispId(0x6005000E)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void InterpretCmd2([In] bool bEchoFlag, [In] [MarshalAs(UnmanagedType.BStr)] string Command);

		// [ bEchoFlag ] を指定して Command文字列をオプション付きで解釈実行します。
		[System.Runtime.InteropServices.DispId(0x6005000F)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void InterpretCmdOpt([In] bool bEchoFlag, [In] [MarshalAs(UnmanagedType.BStr)] string Command);
	}

	// メッセージバーのインターフェイスを表します。
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.TypeLibType(4288)]
	[System.Runtime.InteropServices.Guid("B84844C5-411D-44BC-B787-63B63A3BCDA4")]
	public interface IZDG_LEMessageBar2 : IZDG_LibMessageBar
	{
		// メッセージバー名を取得します。
		[System.Runtime.InteropServices.DispId(0x60020000)]
		string Name
		{
			// The message bar declares Name, Caption, Application, Parent and Visible with the
			// same DispIds, 0x60020000 to 0x60020004, as the main window. DispIds are scoped per
			// interface, so the overlap causes no clash.
			[System.Runtime.InteropServices.DispId(0x60020000)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		// メッセージバーのキャプションを取得します。
		[System.Runtime.InteropServices.DispId(0x60020001)]
		string Caption
		{
			// As on the main window, Caption can only be read through this interface.
			[System.Runtime.InteropServices.DispId(0x60020001)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		// 読み込み専用参照プロパティ [ Application ] を表します。
		[System.Runtime.InteropServices.DispId(0x60020002)]
		object Application
		{
			// This is an untyped IDispatch result; cast it or late-bind to use it.
			[System.Runtime.InteropServices.DispId(0x60020002)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		// 読み込み専用参照プロパティ [ Parent ] を表します。
		[System.Runtime.InteropServices.DispId(0x60020003)]
		object Parent
		{
			// A null pointer from the server arrives as null here as well.
			[System.Runtime.InteropServices.DispId(0x60020003)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		// BOOL 値プロパティ [ Visible ] を表します。
		[System.Runtime.InteropServices.DispId(0x60020004)]
		bool Visible
		{
			// Crosses as VARIANT_BOOL: -1 for true, 0 for false.
			[System.Runtime.InteropServices.DispId(0x60020004)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			get;
			// Setting Visible is a separate operation from Open, which the interface offers as its
			// own method.
			[System.Runtime.InteropServices.DispId(0x60020004)]
			[param: In]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		// Long 値プロパティ [ Type ] を取得します。
		[System.Runtime.InteropServices.DispId(0x60030000)]
		int Type
		{
			// A COM Long is 32 bits, so it maps to C# int. The interface defines no named values
			// for it.
			[System.Runtime.InteropServices.DispId(0x60030000)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		// string 値プロパティ [ ActivePage ] を取得/設定します。
		[System.Runtime.InteropServices.DispId(0x60040000)]
		string ActivePage
		{
			// Pages are identified by name strings. AppendPage adds a name with a class name,
			// AppendDefaultPage adds a name alone, RemovePage drops a page by name, and ActivePage
			// reads or selects the current page by name.
			[System.Runtime.InteropServices.DispId(0x60040000)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			// The setter's value is marshalled as a BSTR, so a null managed string goes over as a
			// null BSTR. The output methods below come as a Set or Echo call with a matching Reset
			// that clears the same page: SetBatchError/ResetBatchError,
			// SetBatchWarning/ResetBatchWarning, EchoMessage/ResetMessage, SetError/ResetError and
			// SetWarning/ResetWarning. EchoLine has no reset.
			[System.Runtime.InteropServices.DispId(0x60040000)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		// メソッド [ AppendPage ] 指定された名前およびクラスのページをリストに追加します。
		[System.Runtime.InteropServices.DispId(0x60040002)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void AppendPage([In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.BStr)] string ClassName);

		// メソッド [ AppendDefaultPage ] デフォルトのページをリストに追加します。
		[System.Runtime.InteropServices.DispId(0x60040003)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void AppendDefaultPage([In] [MarshalAs(UnmanagedType.BStr)] string Name);

		// メソッド [ RemovePage ] 指定された名前のページをリストから削除します。
		[System.Runtime.InteropServices.DispId(0x60040004)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void RemovePage([In] [MarshalAs(UnmanagedType.BStr)] string Name);

		// メソッド [ Open ] メッセージバーをオープンします。
		[System.Runtime.InteropServices.DispId(0x60050000)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void Open();

		// メソッド [ EchoLine ] 指定した文字列をメッセージバーに出力します。
		[System.Runtime.InteropServices.DispId(0x60050001)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void EchoLine([In] [MarshalAs(UnmanagedType.BStr)] string bstrMsg);

		// メソッド [ SetBatchError ] バッチエラーページに出力します。
		[System.Runtime.InteropServices.DispId(0x60050002)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void SetBatchError([In] [MarshalAs(UnmanagedType.BStr)] string bstrFileName);

		// メソッド [ ResetBatchError ] バッチエラーページをクリアします。
		[System.Runtime.InteropServices.DispId(0x60050003)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void ResetBatchError();

		// メソッド [ SetBatchWarning ] バッチ警告ページに出力します。
		[System.Runtime.InteropServices.DispId(0x60050004)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void SetBatchWarning([In] [MarshalAs(UnmanagedType.BStr)] string bstrFileName);

		// メソッド [ ResetBatchWarning ] バッチ警告ページをクリアします。
		[System.Runtime.InteropServices.DispId(0x60050005)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void ResetBatchWarning();

		// メソッド [ EchoMessage ] 結果ページに引数の文字列を出力します。
		[System.Runtime.InteropServices.DispId(0x60050006)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void EchoMessage([In] [MarshalAs(UnmanagedType.BStr)] string bstrMsg);

		// メソッド [ ResetMessage ] 結果ページをクリアします。
		[System.Runtime.InteropServices.DispId(0x60050007)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void ResetMessage();

		// メソッド [ SetError ] エラーページに出力します。
		[System.Runtime.InteropServices.DispId(0x60050008)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void SetError([In] [MarshalAs(UnmanagedType.BStr)] string bstrFileName);

		// メソッド [ ResetError ] エラーページをクリアします。
		[System.Runtime.InteropServices.DispId(0x60050009)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void ResetError();

		// メソッド [ SetWarning ] 警告ページに出力します。
		[System.Runtime.InteropServices.DispId(0x6005000A)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void SetWarning([In] [MarshalAs(UnmanagedType.BStr)] string bstrFileName);

		// メソッド [ ResetWarning ] 警告ページをクリアします。
		[System.Runtime.InteropServices.DispId(0x6005000B)]
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.InternalCall)]
		void ResetWarning();
	}

}
