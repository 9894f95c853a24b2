/*
 * Declares managed views of COM interfaces so .NET code can read property spec records,
 * properties, property viewers, collections of spec records and circuits, and send commands to a
 * graphics object. Every interface is ComImport with MethodImpl InternalCall and
 * MethodCodeType.Runtime, so none has a managed body: the runtime forwards each call to the COM
 * object behind the reference and turns failing HRESULTs into exceptions. The interfaces keep no
 * state of their own. The collection interfaces hand back items as untyped IDispatch objects,
 * which the caller casts to the interface it expects, and they expose an enumerator that foreach
 * can use.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;

namespace Lordalia.LE
{
	#region Interface
	#region IZDG_PropSpecRec
   /// <summary>
   /// Read-only view of one property spec record: every property has only a getter, and Compare is
   /// the one method. The type library flags make it dual, so calls go through the vtable and
   /// IDispatch is also available; FNonExtensible says the object adds no members at run time. In a
   /// ComImport interface the order of declaration sets the vtable slot order, so reordering or
   /// inserting members here shifts every later call onto the wrong slot. IndexerName exposes the
   /// indexer as valueSelection, and valueSelectionSize is read beside it. Compare marshals both
   /// strings as BSTR and returns an int whose meaning is set by the COM server.
   /// </summary>
   [ComImport, 
   GuidAttribute("FFE0C5F8-DDDE-11D3-A795-00A0C96E4F98"),
   TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   public interface IZDG_PropSpecRec
   {
      #region  Attribute
      /// isValid
      [DispId(0x60020000)]
      bool isValid{[DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// propertyName
      [DispId(0x60020001)]
      string propertyName{[DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// valueType
      [DispId(0x60020002)]
      int valueType{[DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// displayString
      [DispId(0x60020003)]
      string displayString{[DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// displayFlag
      [DispId(0x60020004)]
      bool displayFlag{[DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// propPlace
      [DispId(0x60020005)]
      int propPlace{[DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// viewerColor
      [DispId(0x60020006)]
      int viewerColor{[DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// valueSelection
      [IndexerName("valueSelection"), DispId(0x60020007)]
      string this[[In] int Index]{[DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// valueSelectionSize
      [DispId(0x60020008)]
      int valueSelectionSize{[DispId(0x60020008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// editFlag
      [DispId(0x60020009)]
      bool editFlag{[DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// viewerLockFlag
      [DispId(0x6002000a)]
      _ZDG_DE_VIEWER_LOCK_FLAG viewerLockFlag{[DispId(0x6002000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      #endregion // Attribute

      #region  Function
      /// Compare
      [DispId(0x6002000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      int Compare([In] [MarshalAs(UnmanagedType.BStr)] string value1, [In] [MarshalAs(UnmanagedType.BStr)] string value2);
      #endregion // Function
   } // IZDG_PropSpecRec
   #endregion // IZDG_PropSpecRec
	#region IZDG_PropSpecRec2
   /// <summary>
   /// Inherits IZDG_PropSpecRec and redeclares all of its members with the same DispIds and
   /// signatures, in the same order. COM interop builds a ComImport interface's vtable only from
   /// the members that interface declares, not from the members it inherits. Without the repeated
   /// list, calls made through this interface would land on the wrong slots. It adds no member of
   /// its own, so it differs from the base only by its GUID and by which interface is queried on
   /// the COM object. Any change to the base member list has to be copied here in the same order.
   /// </summary>
   [ComImport, 
   GuidAttribute("E95863AE-9FE1-4580-953D-5C7C6D1313D9"), 
   TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   public interface IZDG_PropSpecRec2 : IZDG_PropSpecRec
   {
      #region Interface 
      #region  Attribute
      /// isValid
      [DispId(0x60020000)]
      bool isValid{[DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// propertyName
      [DispId(0x60020001)]
      string propertyName{[DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// valueType
      [DispId(0x60020002)]
      int valueType{[DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// displayString
      [DispId(0x60020003)]
      string displayString{[DispId(0x60020003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// displayFlag
      [DispId(0x60020004)]
      bool displayFlag{[DispId(0x60020004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// propPlace
      [DispId(0x60020005)]
      int propPlace{[DispId(0x60020005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// viewerColor
      [DispId(0x60020006)]
      int viewerColor{[DispId(0x60020006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// valueSelection
      [IndexerName("valueSelection"), DispId(0x60020007)]
      string this[[In] int Index]{[DispId(0x60020007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// valueSelectionSize
      [DispId(0x60020008)]
      int valueSelectionSize{[DispId(0x60020008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// editFlag
      [DispId(0x60020009)]
      bool editFlag{[DispId(0x60020009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// viewerLockFlag
      [DispId(0x6002000a)]
      _ZDG_DE_VIEWER_LOCK_FLAG viewerLockFlag{[DispId(0x6002000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      #endregion // Attribute

      #region  Function
      /// Compare
      [DispId(0x6002000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      int Compare([In] [MarshalAs(UnmanagedType.BStr)] string value1, [In] [MarshalAs(UnmanagedType.BStr)] string value2);
      #endregion // Function
      #endregion  // Interface
   } // IZDG_PropSpecRec2
   #endregion // IZDG_PropSpecRec2

	#region IZDG_PropSpecRecs
   /// <summary>
   /// Collection of property spec records. It redeclares Application, Parent, Count and
   /// GetEnumerator with new, which hides the IZDG_EnumObj versions and gives this interface its
   /// own vtable entries in the order listed. Item uses DispId 0, the COM default member, so
   /// late-bound callers can index the collection without naming Item. Each item comes back as a
   /// plain IDispatch object, and the caller must cast it. GetEnumerator uses DispId -4, the
   /// standard COM enumeration member. EnumeratorToEnumVariantMarshaler wraps the server's
   /// IEnumVARIANT as a System.Collections.IEnumerator, so a foreach over this interface walks the
   /// COM enumerator. How ulID maps to items and what happens when it is out of range are decided
   /// by the server.
   /// </summary>
   [ComImport, 
   GuidAttribute("FFE0C5F9-DDDE-11D3-A795-00A0C96E4F98"), 
   TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   public interface IZDG_PropSpecRecs : IZDG_EnumObj
   {
      #region Interface IZDG_PropSpecRecs
      #region  Attribute
      /// Application
      [DispId(0x60020000)]
      new object Application{[DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get;}
      /// Parent
      [DispId(0x60020001)]
      new object Parent{[DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get;}
      /// Count
      [DispId(0x60020002)]
      new int Count{[DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Item
      [DispId(0)]
      object this[[In] int ulID]{[DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get;}
      #endregion // Attribute

      #region  Function
      /// GetEnumerator
      [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.CustomMarshaler, 
                         MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
         new System.Collections.IEnumerator GetEnumerator();
      #endregion // Function
      #endregion // Interface IZDG_PropSpecRecs
   } // IZDG_PropSpecRecs
   #endregion // IZDG_PropSpecRecs
	#region IZDG_Property
   /// <summary>
   /// Named property on an object, read-only. It derives from IZDG_Object and first repeats
   /// ObjectId, objectType and Owner, using the same DispIds they carry in IZDG_PropertyViewer. It
   /// then adds Name, Value and IsAuto under a separate 0x6003 DispId range. Owner and ObjectId are
   /// marshaled as interface pointers rather than IDispatch, so the caller receives typed
   /// references. Unlike the record interfaces above, it leaves out FNonExtensible. Value is a BSTR
   /// string, so any numeric value arrives as text and the caller must parse it.
   /// </summary>
   [ComImport, 
   GuidAttribute("FC028D4E-A8AD-433B-87D9-19FB201E5E81"), 
   TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
   public interface IZDG_Property : IZDG_Object
   {
      #region Interface IZDG_Property
      #region  Attribute
      /// ObjectId
      [DispId(0x60020000)]
      IZDG_ObjectId ObjectId{[DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;}
      /// objectType
      [DispId(0x60020001), ComAliasName("Lordalia.LE.ZDG_OBJECT_TYPE")]
      ZDG_OBJECT_TYPE objectType{[DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("Lordalia.LE.ZDG_OBJECT_TYPE")] get;}
      /// Owner
      [DispId(0x60020002)]
      IZDG_Object Owner{[DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;}
      /// Name
      [DispId(0x60030000)]
      string Name{[DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// Value
      [DispId(0x60030001)]
      string Value{[DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// IsAuto
      [DispId(0x60030002)]
      bool IsAuto{[DispId(0x60030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      #endregion // Attribute
      #endregion // Interface IZDG_Property
   } // IZDG_Property
   #endregion // IZDG_Property
	#region IZDG_PropertyViewer
   /// <summary>
   /// Figure that displays a property, derived from IZDG_Figure, with members in three DispId
   /// ranges: 0x6002 for the object identity members, 0x6003 for DrawFlag, Boundary and Contains,
   /// and 0x6004 for the text layout members. Boundary, Position and CenterPoint return coordinates
   /// through out parameters. PositionX/PositionY and CenterPointX/CenterPointY return the same
   /// kinds of coordinates one value per call. The Contains indexer takes another IZDG_Figure and
   /// returns a bool, and IndexerName publishes it under that name. Color and Font are ints read
   /// together with IsDefaultColor and IsDefaultFont. Angle is the only double. Slot order matters
   /// here just as it does in the other ComImport interfaces.
   /// </summary>
   [ComImport, 
   GuidAttribute("1A0BED08-38F5-44F4-84D9-6DF3D6759565"), 
   TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
   public interface IZDG_PropertyViewer : IZDG_Figure
   {
      #region Interface IZDG_PropertyViewer
      /// ObjectId
      [DispId(0x60020000)]
      IZDG_ObjectId ObjectId{[DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;}
      /// objectType
      [DispId(0x60020001), ComAliasName("Lordalia.LE.ZDG_OBJECT_TYPE")]
      ZDG_OBJECT_TYPE objectType{[DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("Lordalia.LE.ZDG_OBJECT_TYPE")] get;}
      /// Owner
      [DispId(0x60020002)]
      IZDG_Object Owner{[DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get;}
      /// DrawFlag
      [DispId(0x60030000)]
      bool DrawFlag{[DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Boundary
      [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      void Boundary(out int left, out int top, out int right, out int bottom);
      /// Contains
      [IndexerName("Contains"), DispId(0x60030002)]
      bool this[[In] [MarshalAs(UnmanagedType.Interface)] IZDG_Figure pFigure]{[DispId(0x60030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Id
      [DispId(0x60040000)]
      int Id{[DispId(0x60040000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Style
      [DispId(0x60040001), ComAliasName("Lordalia.LE.ZDG_PVIEWER_STYLE")]
      ZDG_PVIEWER_STYLE Style{[DispId(0x60040001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("Lordalia.LE.ZDG_PVIEWER_STYLE")] get;}
      /// Color
      [DispId(0x60040002)]
      int Color{[DispId(0x60040002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// IsDefaultColor
      [DispId(0x60040003)]
      bool IsDefaultColor{[DispId(0x60040003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Font
      [DispId(0x60040004)]
      int Font{[DispId(0x60040004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// IsDefaultFont
      [DispId(0x60040005)]
      bool IsDefaultFont{[DispId(0x60040005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// CharWidth
      [DispId(0x60040006)]
      int CharWidth{[DispId(0x60040006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// CharHeight
      [DispId(0x60040007)]
      int CharHeight{[DispId(0x60040007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// CharSpace
      [DispId(0x60040008)]
      int CharSpace{[DispId(0x60040008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// LineSpace
      [DispId(0x60040009)]
      int LineSpace{[DispId(0x60040009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// StrokeWidth
      [DispId(0x6004000a)]
      int StrokeWidth{[DispId(0x6004000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Justify
      [DispId(0x6004000b), ComAliasName("Lordalia.LE.ZDG_TEXT_JUSTIFY")]
      ZDG_TEXT_JUSTIFY Justify{[DispId(0x6004000b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("Lordalia.LE.ZDG_TEXT_JUSTIFY")] get;}
      /// Angle
      [DispId(0x6004000c)]
      double Angle{[DispId(0x6004000c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Position
      [DispId(0x6004000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      void Position(out int x, out int y);
      /// CenterPoint
      [DispId(0x6004000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      void CenterPoint(out int x, out int y);
      /// CharCount
      [DispId(0x6004000f)]
      int CharCount{[DispId(0x6004000f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// LineCount
      [DispId(0x60040010)]
      int LineCount{[DispId(0x60040010), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Width
      [DispId(0x60040011)]
      int Width{[DispId(0x60040011), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Height
      [DispId(0x60040012)]
      int Height{[DispId(0x60040012), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Name
      [DispId(0x60040013)]
      string Name{[DispId(0x60040013), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// Value
      [DispId(0x60040014)]
      string Value{[DispId(0x60040014), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// IdString
      [DispId(0x60040015)]
      string IdString{[DispId(0x60040015), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// HierarchyIdString
      [DispId(0x60040016)]
      string HierarchyIdString{[DispId(0x60040016), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.BStr)] get;}
      /// PositionX
      [DispId(0x60040017)]
      int PositionX{[DispId(0x60040017), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// PositionY
      [DispId(0x60040018)]
      int PositionY{[DispId(0x60040018), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// CenterPointX
      [DispId(0x60040019)]
      int CenterPointX{[DispId(0x60040019), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// CenterPointY
      [DispId(0x6004001a)]
      int CenterPointY{[DispId(0x6004001a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      #endregion // Interface IZDG_PropertyViewer
   } // IZDG_PropertyViewer
   #endregion // IZDG_PropertyViewer

	#region IZDG_SEGraphics
   /// <summary>
   /// Stand-alone dual interface, not derived from any other shown here, with three methods and no
   /// properties. Window creation takes hParent as a 32-bit int and returns an int, and the COM
   /// server decides what that int holds. The only text it accepts is the command string, which is
   /// marshaled as a BSTR.
   /// </summary>
   [ComImport, 
   GuidAttribute("2D6C1FB1-5F88-11D3-8295-00E02932A7B8"), 
   TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   public interface IZDG_SEGraphics
   {
      #region Interface 
      #region Function 
      /// <summary>
      /// Passes hParent straight to the server and returns the server's int unchanged.
      /// </summary>
      [DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] 
      int CreateSymbolWnd([In] int hParent);
      /// <summary>
      /// Has the same signature as CreateSymbolWnd and differs only in its DispId and vtable slot.
      /// Swapping the two declarations would make each name call the other method.
      /// </summary>
      [DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] 
      int CreateSchematicWnd([In] int hParent);
      /// <summary>
      /// Returns void, so success is not reported through a return value. Because PreserveSig is
      /// not set, a failing HRESULT from the server reaches the caller as an exception, typically
      /// COMException.
      /// </summary>
      [DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] 
      void InterpretCmd([In] [MarshalAs(UnmanagedType.BStr)] string bstrCmd);
      #endregion // Function
      #endregion // Interface 
   }	// IZDG_SEGraphics
   #endregion // IZDG_SEGraphics

	#region IZDG_SchCircuits
   /// <summary>
   /// Collection of circuits, laid out exactly like IZDG_PropSpecRecs: the same members, DispIds,
   /// hiding with new, IDispatch items at DispId 0 and an enumerator at DispId -4 through
   /// EnumeratorToEnumVariantMarshaler. Only the GUID differs, and the GUID decides which interface
   /// is requested from the COM object. Items must be cast by the caller. Enumeration happens
   /// through foreach over the wrapped COM enumerator.
   /// </summary>
   [ComImport, 
   GuidAttribute("A0D6ABC8-B0F1-11D3-A787-00A0C96E4F98"),
   TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
   public interface IZDG_SchCircuits : IZDG_EnumObj
   {
      #region Interface IZDG_SchCircuits
      #region  Attribute
      /// Application
      [DispId(0x60020000)]
      new object Application{[DispId(0x60020000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get;}
      /// Parent
      [DispId(0x60020001)]
      new object Parent{[DispId(0x60020001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.IDispatch)] get;}
      /// Count
      [DispId(0x60020002)]
      new int Count{[DispId(0x60020002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get;}
      /// Item
      [DispId(0)]
      object this[[In] int ulID]{[DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.IDispatch)] get;}
      #endregion // Attribute

      #region  Function
      /// GetEnumerator
      [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
      [return: MarshalAs(UnmanagedType.CustomMarshaler, 
                         MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
         new System.Collections.IEnumerator GetEnumerator();
      #endregion // Function
      #endregion // Interface IZDG_SchCircuits
   } // IZDG_SchCircuits
	#endregion // IZDG_SchCircuits

	#endregion // Interface
}
// end namespace Lordalia.LE
