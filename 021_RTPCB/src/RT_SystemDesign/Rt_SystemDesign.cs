/*
 * Declares the COM contracts for the system design drawing model: a drawing document with grid,
 * snap, color, font, sheet and parameter settings; connection objects with wires, nets, net groups
 * and entries; connection entries with pins, addresses, mated parts and a part; and named dash
 * patterns. It also declares two enums for entries. Both drawing object interfaces expose their
 * designator through IDesignatorHolder, which they inherit. Every interface here is IUnknown-based
 * with a fixed GUID, so the unmanaged side reaches methods by slot position, not by name.
 */
namespace Rt_SystemDesign {
    
    
    /// <summary>
    /// The GUID is the identity QueryInterface looks for. With InterfaceIsIUnknown, calls land on
    /// vtable slots in declaration order, so inserting, removing or reordering a member below makes
    /// calls reach a different unmanaged method.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("19B10F49-DF7A-445A-B6D8-F16F7653320C")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConnectionDrawingObject : Rt_SystemDesign.IParametrizedDrawingPrimitive, Rt_SystemDesign.IDrawingPrimitive, Rt_SystemDesign.IDesignatorHolder, Rt_SystemDesign.ILineStyleHolder {
        
        /// <summary>
        /// BStr passes the string as a BSTR. Strings here with no attribute, such as
        /// GetSourceRelativePath's parameter, also cross as BSTR, because that is the COM interop
        /// default for interface methods.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSource();
        
        void SetSource([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string value);
        
        string[] GetSources();
        
        /// <summary>
        /// The type comes from RT_SystemDesign.ECO. That is a separate namespace from
        /// Rt_SystemDesign, because C# namespace names are case-sensitive.
        /// </summary>
        RT_SystemDesign.ECO.TSdConnectionType GetConnectionType();
        
        void SetConnectionType(RT_SystemDesign.ECO.TSdConnectionType connectionType);
        
        /// <summary>
        /// Nets, net groups and entries come back as three separate arrays of interface pointers.
        /// The int keys taken by AddNet and the Remove methods are chosen by the implementation,
        /// and nothing in this interface ties a key to an index in these arrays.
        /// </summary>
        Rt_SystemDesign.IDrawingObjectConnectionNet[] GetConnectionNets();
        
        Rt_SystemDesign.IDrawingObjectConnectionNetGroup[] GetConnectionNetGroups();
        
        Rt_SystemDesign.IDrawingObjectConnectionEntry[] GetConnectionEntries();
        
        int GetNumberOfConnections();
        
        string GetSourceRelativePath(string fileName);
        
        void AddWire();
        
        /// <summary>
        /// CanAddWire takes no arguments, like AddWire, so a caller can query it just before
        /// calling AddWire.
        /// </summary>
        bool CanAddWire();
        
        void RemoveWire(int key);
        
        void AddPartToEntry();
        
        void RemovePartFromEntry(int key);
        
        void AddNet(int key);
        
        void AddNetGroup();
        
        void RemoveNet(int key);
        
        void RemoveNetGroup(int key);
        
        void SetSelectedEntry(Rt_SystemDesign.IDrawingObjectConnectionEntry selectedEntry);
    }
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("1A3272B3-F3A3-4FC8-9686-8D610D00DED0")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConnectionEntryDrawingObject : Rt_SystemDesign.IParametrizedDrawingPrimitive, Rt_SystemDesign.IDrawingPrimitive, Rt_SystemDesign.IDesignatorHolder {
        
        /// <summary>
        /// Bools with no MarshalAs in this file cross COM as the two-byte VARIANT_BOOL default. The
        /// signal integrity interfaces instead use one-byte I1, so adding or changing an attribute
        /// here changes the binary contract.
        /// </summary>
        bool GetIsSystem();
        
        void SetIsSystem(bool isSystem);
        
        bool CanChangeIsSystem();
        
        Rt_SystemDesign.EntryType GetEntryType();
        
        void SetEntryType(Rt_SystemDesign.EntryType entryType);
        
        int GetNumberOfPins();
        
        int GetEntryNumber();
        
        Rt_SystemDesign.IDrawingObjectAddress[] GetAddresses();
        
        Rt_SystemDesign.IDrawingObjectMatedPartMap[] GetMatedParts();
        
        /// <summary>
        /// MapPins takes a map of the same type that GetMatedParts returns, together with the
        /// PinMappingType to apply to it.
        /// </summary>
        void MapPins(Rt_SystemDesign.IDrawingObjectMatedPartMap selectedMatedPartMap, Rt_SystemDesign.PinMappingType mappingType);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPart();
        
        void AddPartToEntry();
        
        void RemovePartFromEntry();
    }
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("85AE99FD-04FF-4DBE-9D25-567D9AD24FDF")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDesignatorHolder {
        
        /// <summary>
        /// The designator is returned as a linked property source interface rather than as a plain
        /// string.
        /// </summary>
        Rt_SystemDesign.ILinkedPropertySource GetDesignator();
    }
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("FF7D5309-E97A-4FF6-B74B-18F78865EAD7")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDrawingDocument : Rt_SystemDesign.IDrawingPrimitive {
        
        Rt_SystemDesign.ISelectableObject[] GetSelectableObjects();
        
        void BeginUpdate();
        
        void EndUpdate();
        
        RT_ClientServerInterface.IServerDocument GetServerDocument();
        
        Rt_SystemDesign.LineStyleSettings GetLineSettings();
        
        double GetGridSize();
        
        void SetGridSize(double length);
        
        bool GetShowGrid();
        
        void SetShowGrid(bool value);
        
        uint GetGridColor();
        
        void SetGridColor(uint colorCode);
        
        bool GetSnapEnabled();
        
        void SetSnapEnabled(bool value);
        
        double GetSnapDistance();
        
        void SetSnapDistance(double value);
        
        Rt_SystemDesign.FontStyle GetFontStyle();
        
        void SetFontStyle(Rt_SystemDesign.FontStyle fontStyle);
        
        uint GetSheetBorderColor();
        
        void SetSheetBorderColor(uint colorCode);
        
        uint GetSheetColor();
        
        void SetSheetColor(uint colorCode);
        
        /// <summary>
        /// AddParameter takes no name, while RemoveParameter selects by name, so a parameter's name
        /// is the only key available for removing it.
        /// </summary>
        void AddParameter();
        
        void RemoveParameter([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string parameterName);
        
        Rt_SystemDesign.IDrawingDocumentParameter[] GetParameters();
        
        Rt_SystemDesign.IDrawingDocumentUnits GetDocumentUnits();
        
        Rt_SystemDesign.IDrawingDocumentOptions GetDocumentOptions();
        
        Rt_SystemDesign.IDrawingDocumentStyles GetDocumentStyles();
    }
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("DD97B6E6-3881-441A-9DF4-7AEBA51F6A8D")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDrawingDocumentDashPattern {
        
        int GetId();
        
        bool GetIsSystem();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetName();
        
        void SetName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string name);
        
        /// <summary>
        /// A pattern is an array of doubles. Name and pattern have setters, but GetIsSystem has
        /// none in this interface.
        /// </summary>
        double[] GetPattern();
        
        void SetPattern(double[] pattern);
    }
    
    public enum EntryState : int {
        Normal = 0,
        Splited = 1,
        Merged = 2,
    }
    
    /// <summary>
    /// Every member has its own int value, 0 to 6, so Input, Output, Plug and Socket never compare
    /// equal to Male or Female.
    /// </summary>
    public enum EntryType : int {
        Male = 0,
        Female = 1,
        // Names the callers use for these members.
        Input = 2,
        Output = 3,
        Plug = 4,
        Socket = 5,
        // The type a free connection point starts with, before it is pinned to an entry.
        Horizontal = 6,
    }
}
