/*
 * Declares COM interop interfaces through which managed code drives native schematic objects:
 * junctions, images, implementations with model links, an iterator over container contents, and a
 * set of junction conversion settings. Each interface is IUnknown-based with a fixed IID, so the
 * runtime calls its members through vtable slots in declaration order rather than by name.
 * Container objects hand out an ISch_Iterator from SchIterator_Create, and its FirstSchObject and
 * NextSchObject yield ISch_BasicContainer references. The same iterator is passed back by
 * reference to SchIterator_Destroy. ISch_Junction, ISch_Image and ISch_Implementation open with
 * the same run of container members, and the two graphical interfaces share a longer run before
 * their own members.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
    /// <summary>
    /// A cast on a runtime-callable wrapper asks for the IID in the Guid attribute through
    /// QueryInterface, so that IID must match the native interface exactly. InterfaceIsIUnknown
    /// allows only early-bound vtable calls, with no IDispatch. Inserting, removing or reordering
    /// any member shifts every later slot, and calls would then land on the wrong native method.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2D44EFF1-DC24-4D45-96EF-3BC9274ECC11")]
    public interface ISch_Junction : ISch_GraphicalObject, ISch_BasicContainer {
        /// <summary>
        /// In COM interop, a .NET interface's vtable holds only the members declared in it, not the
        /// ones it inherits. The container and graphical members are therefore declared again here,
        /// starting from SetState_Text. The run up to ExportToParameters is identical at the start
        /// of ISch_Implementation and ISch_Image.
        /// </summary>
        void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        TObjectId GetState_ObjectId();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        /// <summary>
        /// The iterator returned here is the same type that SchIterator_Destroy takes back. Its
        /// filters and iteration depth are configured through ISch_Iterator's own members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();
        /// <summary>
        /// The iterator goes by ref and is marshaled as a pointer to the interface pointer. The
        /// native side can therefore overwrite the caller's variable, so after the call the local
        /// may hold a different reference than before.
        /// </summary>
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
        void DeleteAll();
        void FreeAllContainedObjects();
        void SetState_Default(TUnitSystem argUnit);
        /// <summary>
        /// MarshalAs I1 makes the bool a single byte. Without it, the interop default for a bool
        /// return is a four-byte Win32 BOOL, and the value would be read with the wrong width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer Replicate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameters();
        /// <summary>
        /// TLocation is returned by value as a structure rather than through an interface pointer,
        /// so its field layout has to match the native layout.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();
        /// <summary>
        /// OwnerPartId is an int and OwnerPartDisplayMode a byte, the same types that
        /// AddFilter_PartPrimitives on ISch_Iterator takes for its part and display mode arguments.
        /// </summary>
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        RT_Workspace.TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        /// <summary>
        /// The setters from here to SetState_GraphicallyLocked take the same types as the getters
        /// above, in the same order. Their bool arguments are likewise one-byte I1 values.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argx, int argy);
        void MoveToXY(int argx, int argy);
        void Mirror(rt_basic.TLocation argxis);
        void SetState_xSizeySize();
        void GraphicallyInvalidate();
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangle_Full();
        /// <summary>
        /// Unlike the other bool parameters in this file, argtEnd is marshaled as
        /// UnmanagedType.Bool, a four-byte Win32 BOOL. The native slot therefore receives a 32-bit
        /// value here, not one byte.
        /// </summary>
        void AddErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argErrorString,
            [MarshalAs(UnmanagedType.Bool)] bool argtEnd);
        void ResetErrorFields();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// From here the members belong to ISch_Junction alone: a size and a lock flag, placed
        /// after the graphical run that ends at GetHash.
        /// </summary>
        void SetState_Size(TSize argSize);
        void SetState_Locked([MarshalAs(UnmanagedType.I1)] bool argLocked);
        TSize GetState_Size();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Locked();
    }

    /// <summary>
    /// Exposes getter and setter pairs for a conversion kind, a miter size and two flags, plus
    /// persistence through an options writer and reader. It declares no base interface, so its
    /// slots begin right after IUnknown's three methods with GetJunctionConversion.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4BC006EC-B5D6-4498-A243-498627CC1107")]
    public interface ISch_JunctionConvertSettings {
        TJunctionConversionKind GetJunctionConversion();
        void SetJunctionConversion(TJunctionConversionKind argValue);
        int GetMiterSize();
        void SetMiterSize(int argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetBatchMode();
        void SetBatchMode([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowDialog();
        void SetShowDialog([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Export_ToIniFile writes through an IOptionsWriter and Import_FromIniFile reads through
        /// an IOptionsReader, both supplied by the caller as interface pointers. [In] marks each
        /// pointer as input only, so no reference is marshaled back.
        /// </summary>
        void Export_ToIniFile([In] [MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IOptionsWriter argOptionsWriter);
        void Import_FromIniFile([In] [MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IOptionsReader argOptionsReader);
    }

    /// <summary>
    /// ISch_Iterator declares no base interface, so it holds only these slots. The AddFilter_ and
    /// SetState_ members configure it, and FirstSchObject and NextSchObject walk it.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F68BE4A0-130B-4552-A273-20E8420210DB")]
    public interface ISch_Iterator {
        void SetState_FilterAll();
        /// <summary>
        /// TObjectSet goes by reference, so the native side receives its address instead of a copy.
        /// [In] limits marshaling to the inbound direction.
        /// </summary>
        void AddFilter_ObjectSet([In] ref TObjectSet argObjectSet);
        void AddFilter_CurrentPartPrimitives();
        void AddFilter_CurrentDisplayModePrimitives();
        void AddFilter_PartPrimitives(int argPartId, byte argDisplayMode);
        void AddFilter_Area(int argx1, int argy1, int argx2, int argy2);
        void SetState_IterationDepth(TIterationDepth argIterationDepth);
        /// <summary>
        /// Objects come back typed as ISch_BasicContainer. To reach junction, image or
        /// implementation members, a caller casts the reference, which issues QueryInterface with
        /// that interface's IID. The cast throws InvalidCastException when the native object does
        /// not support the interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer FirstSchObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer NextSchObject();
        /// <summary>
        /// SetContainer takes an ISch_BasicContainer as an [In] interface pointer, the same base
        /// type that FirstSchObject and NextSchObject return.
        /// </summary>
        void SetContainer([In] [MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argContainer);
    }

    /// <summary>
    /// ISch_Implementation derives only from ISch_BasicContainer. After the shared container run it
    /// goes straight to its own members, with no location, colour or error state.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D9FAC7C2-2E26-4C33-BA7F-9A4184D70F17")]
    public interface ISch_Implementation : ISch_BasicContainer {
        void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        TObjectId GetState_ObjectId();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
        void DeleteAll();
        void FreeAllContainedObjects();
        void SetState_Default(TUnitSystem argUnit);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer Replicate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameters();
        /// <summary>
        /// Setters for the description, model name and type, the model and lock flags, the current
        /// flag and the map string come first. Their getters follow in the same order, and datafile
        /// link access comes after them.
        /// </summary>
        void SetState_Description([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ModelName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ModelType([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_IntegratedModel([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DatabaseModel([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DatalinksLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_DatabaseDatalinksLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IsCurrent([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_MapAsString([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Description();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IntegratedModel();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DatabaseModel();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DatalinksLocked();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DatabaseDatalinksLocked();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsCurrent();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_MapAsString();
        /// <summary>
        /// GetState_DatafileLinkCount gives the number of links, and GetState_SchDatafileLink takes
        /// an int index. The range that index accepts is not fixed by this declaration.
        /// </summary>
        int GetState_DatafileLinkCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_MapDefiner GetState_SchDefinerByInterfaceDesignator([MarshalAs(UnmanagedType.BStr)] string argS);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_ModelDatafileLink GetState_SchDatafileLink(int argI);
        /// <summary>
        /// The three values for a new link go across as separate BSTR strings.
        /// ClearAllDatafileLinks removes links as a group, with no per-index removal declared.
        /// </summary>
        void AddDataFileLink([MarshalAs(UnmanagedType.BStr)] string argnEntityName,
            [MarshalAs(UnmanagedType.BStr)] string argLocation, [MarshalAs(UnmanagedType.BStr)] string argFileKind);
        void ClearAllDatafileLinks();
        /// <summary>
        /// The single I1 flag is the only input to this user import. Its bool result comes back as
        /// one byte, like the other I1 returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Map_Import_FromUser([MarshalAs(UnmanagedType.I1)] bool arglowOneToMany);
        void LockImplementation();
        void SetState_UseComponentLibrary([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseComponentLibrary();
        /// <summary>
        /// The vault, item and revision GUIDs travel as BSTR text, not as System.Guid. Callers
        /// therefore handle them as strings, and any parsing is left to them.
        /// </summary>
        void SetState_ModelVaultGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ModelItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ModelRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelVaultGUID();
    }
    /// <summary>
    /// ISch_Image lists ISch_Rectangle first among its bases. It repeats the container and
    /// graphical runs, then the rectangle members, then its own image members.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B18E2720-98D7-469D-AA7D-D1BBACFA4F84")]
    public interface ISch_Image : ISch_Rectangle, ISch_GraphicalObject, ISch_BasicContainer {
        void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        TObjectId GetState_ObjectId();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer GetState_SchBasicContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Document GetState_OwnerSchDocument();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_Iterator SchIterator_Create();
        void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
        void DeleteAll();
        void FreeAllContainedObjects();
        void SetState_Default(TUnitSystem argUnit);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_BasicContainer Replicate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportToParameters();
        rt_basic.TLocation GetState_Location();
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        RT_Workspace.TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argx, int argy);
        void MoveToXY(int argx, int argy);
        void Mirror(rt_basic.TLocation argxis);
        void SetState_xSizeySize();
        void GraphicallyInvalidate();
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangle_Full();
        void AddErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argErrorString,
            [MarshalAs(UnmanagedType.Bool)] bool argtEnd);
        void ResetErrorFields();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// The corner, line width, solid and transparent members come from the rectangle part. They
        /// follow GetHash here, and their slot order has to stay as declared.
        /// </summary>
        void SetState_Corner(rt_basic.TLocation argLocation);
        void SetState_LineWidth(TSize argSize);
        void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argB);
        rt_basic.TLocation GetState_Corner();
        TSize GetState_LineWidth();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
        /// <summary>
        /// The image-specific setters mark their arguments [In]. EmbedImage and KeepAspect are
        /// one-byte I1 booleans, like the other flags.
        /// </summary>
        void SetState_FileName([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_EmbedImage([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_KeepAspect([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_FileName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EmbedImage();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_KeepAspect();
        /// <summary>
        /// FullPath is a separate slot from GetState_FileName, and both return BSTR strings.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string FullPath();
        void SaveImageToFile([MarshalAs(UnmanagedType.BStr)] string argFileName);
        /// <summary>
        /// DrawToHDC takes the native handle as an IntPtr, which is pointer-sized in both 32-bit
        /// and 64-bit processes. Four int arguments and an Rt_Util.TPaintColorMode value follow.
        /// </summary>
        void DrawToHDC(IntPtr argHandle, int argx, int argy, int argWidth, int argHeight,
            Rt_Util.TPaintColorMode argColorMode);
    }
}
