/*
 * Declares COM interop interfaces, enums and a struct across several namespaces, so managed code
 * can call objects implemented outside the CLR through IUnknown-based vtables. Each interface
 * carries a fixed IID in its Guid attribute and lists its methods in the order of their vtable
 * slots, so the declaration order, the signatures and the MarshalAs settings must match the native
 * side exactly. Strings cross as BSTRs, object references as interface pointers, and booleans as
 * either one-byte or VARIANT_BOOL values. Several interfaces return others declared here: the
 * layer stack manager hands out documents and providers, and providers hand out stack and layer
 * info.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using Rt_ComponentLibrary;
using Rt_ConstraintsManager.Interfaces;
using Rt_CsvFile.Interfaces;
using Rt_IDMObjectList;
using Rt_LayerStackManager.Interfaces;
namespace Rt_ConstraintsManager.Interfaces
{
    /// <summary>
    /// With InterfaceIsIUnknown, the runtime builds a vtable with the three IUnknown slots first
    /// and then one slot per method in declaration order. Inserting or reordering methods shifts
    /// every later slot, so calls land on the wrong native function.
    /// </summary>
    [ComVisible(true)]
    [Guid("FEC2C458-743B-4B9E-846C-B7FBFD15621C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IConstraintsManagerServerDocumentHelper
    {
        /// <summary>
        /// The board comes back as a marshaled interface pointer wrapped by the runtime, not as
        /// board data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Board GetBoard();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_ClientServerInterface.IServerDocument GetParentPcbDocument();
    }
}
namespace Rt_CsvFile.Interfaces
{
    /// <summary>
    /// The Guid is the IID used by QueryInterface. Changing it makes casts from a native object to
    /// this interface fail.
    /// </summary>
    [ComVisible(true)]
    [Guid("55F9FABE-FD94-4273-8008-4CDD88386F96")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICsvReader : ICsvBase
    {
        /// <summary>
        /// The delimiter crosses as a BSTR string, whereas the quote and comment characters below
        /// are single char values, so at the type level only the delimiter can hold more than one
        /// character.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDelimiter();
        void SetDelimiter([MarshalAs(UnmanagedType.BStr), In] string argValue);
        char GetQuoteChar();
        void SetQuoteChar(char argValue);
        char GetCommentChar();
        void SetCommentChar(char argValue);
        void Open();
        void Close();
        /// <summary>
        /// FieldCount and Fields(argIndex) form a count and an indexed getter, while FieldByName
        /// gives a second way to look up a field, by its name.
        /// </summary>
        int FieldCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        ICsvField Fields(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)]
        ICsvField FieldByName([MarshalAs(UnmanagedType.BStr), In] string argFieldName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHeader();
        /// <summary>
        /// VariantBool marshals the result as a two-byte VARIANT_BOOL, where true is -1 and false
        /// is 0. This differs from the one-byte I1 booleans used by the layer stack interfaces
        /// below, so the two kinds of native method are not interchangeable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool GetEof();
        void Next();
    }
}
namespace Rt_IDMObjectList
{
    /// <summary>
    /// The eleven methods take no arguments and return nothing in this declaration, so calls
    /// through it carry no data. The suffixes 0 to 10 follow the declaration order, and that order
    /// fixes their vtable slots.
    /// </summary>
    [ComVisible(true)]
    [Guid("C0C18117-55E4-4D51-BF3C-DBDFFE83394C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDMObjectList
    {
        void DoNotUse_GetCount_0();
        void DoNotUse_GetObject_1();
        void DoNotUse_SetObject_2();
        void DoNotUse_Clear_3();
        void DoNotUse_Delete_4();
        void DoNotUse_AddObject_5();
        void DoNotUse_FindObject_6();
        void DoNotUse_ForEachObject_7();
        void DoNotUse_GetCompareObjectsFunction_8();
        void DoNotUse_GetDocument_9();
        void DoNotUse_ImportContentsFromAnotherList_10();
    }
}
namespace Rt_ComponentLibrary
{
    /// <summary>
    /// The byte underlying type makes each value one byte wide when passed across the interop
    /// boundary. The explicit numbers 0 to 16 are the values the native side sees, so adding a
    /// member must not renumber the existing ones.
    /// </summary>
    public enum TParameterType : byte
    {
        eParameterType_Text = 0,
        eParameterType_Voltage = 1,
        eParameterType_Current = 2,
        eParameterType_Resistance = 3,
        eParameterType_Conductance = 4,
        eParameterType_Capacitance = 5,
        eParameterType_Charge = 6,
        eParameterType_Inductance = 7,
        eParameterType_Power = 8,
        eParameterType_Impedance = 9,
        eParameterType_Frequency = 10,
        eParameterType_Temperature = 11,
        eParameterType_Decibels = 12,
        eParameterType_Percent = 13,
        eParameterType_Millimeters = 14,
        eParameterType_Kilograms = 15,
        eParameterType_Time = 16,
    }
    /// <summary>
    /// The alias members share values with the originals, so eModel_PCBLIB and eSystemModel_PcbLib
    /// are both 1 and compare equal. Because of this, ToString on such a value may return either
    /// name.
    /// </summary>
    public enum TSystemModelKind : byte
    {
        eSystemModel_SchLib = 0,
        eSystemModel_PcbLib = 1,
        // Names the callers use for these members.
        eModel_PCBLIB = eSystemModel_PcbLib,
        eModel_SCHLIB = eSystemModel_SchLib,
    }
    /// <summary>
    /// The same aliasing applies here: eComment equals 0 and eDescription equals 1. A switch
    /// statement therefore cannot list an original and its alias as separate cases, because the
    /// compiler rejects duplicate case values.
    /// </summary>
    public enum TSystemParameterKind : byte
    {
        eSystemParameter_Comment = 0,
        eSystemParameter_Description = 1,
        // Names the callers use for these members.
        eComment = eSystemParameter_Comment,
        eDescription = eSystemParameter_Description,
    }
    /// <summary>
    /// Sequential layout keeps the nine string fields in declaration order, and Pack 8 caps field
    /// alignment at 8 bytes. Reordering the fields changes the layout the native side reads.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TItemLinkParameters
    {
        public string DoNotUse_GUID;
        public string DoNotUse_VaultGUID;
        public string DoNotUse_ItemGUID;
        public string DoNotUse_ItemLinkGUID;
        public string DoNotUse_FileName;
        public string DoNotUse_FileHash;
        public string DoNotUse_FileSize;
        public string DoNotUse_FileCaption;
        public string DoNotUse_State;
    }
    /// <summary>
    /// Deriving from IAbstractObjectList and IAbstractObject does not put their methods into this
    /// interface's COM vtable, because the runtime lays out only the methods declared here. The
    /// slots after IUnknown therefore start with I_ObjectAddress.
    /// </summary>
    [ComVisible(true)]
    [Guid("6C54358E-3AE0-445A-BE61-74F0C45D0414")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRequiredPartChoiceList : IAbstractObjectList, IAbstractObject
    {
        /// <summary>
        /// The IntPtr return is a raw address with no marshaling or reference counting, so the
        /// runtime does nothing to keep the object it points at alive.
        /// </summary>
        IntPtr I_ObjectAddress();
        int Count();
        int Add([MarshalAs(UnmanagedType.Interface)] IRequiredPartChoice argItem);
        void Delete(int argI);
        [return: MarshalAs(UnmanagedType.Interface)]
        IRequiredPartChoice Get(int argI);
        [return: MarshalAs(UnmanagedType.Interface)]
        IRequiredPartChoice Find([MarshalAs(UnmanagedType.BStr), In] string argName);
    }
    /// <summary>
    /// Getters and setters are separate methods rather than C# properties, so each pair takes two
    /// consecutive vtable slots in the listed order. As with the interface above, members of the
    /// base interfaces do not add slots here.
    /// </summary>
    [ComVisible(true)]
    [Guid("1760F7BB-1554-4017-A53A-F8897A8D1802")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITopGroup : IGroup, IAbstractGroup, IAbstractItem, IGloballyIdentifiedObject, IAbstractObject
    {
        IntPtr I_ObjectAddress();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
        void SetGUID([MarshalAs(UnmanagedType.BStr)]  string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetID();
        void SetID([MarshalAs(UnmanagedType.BStr)]  string argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAbstractGroup GetParentGroup();
        void SetParentGroup([MarshalAs(UnmanagedType.Interface)] IAbstractGroup argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IModelChoiceList ModelChoices();
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameterList Parameters();
        [return: MarshalAs(UnmanagedType.Interface)]
        IComponentType ComponentTypes();
        [return: MarshalAs(UnmanagedType.Interface)]
        IParameter FindParameterByName([MarshalAs(UnmanagedType.BStr), In] string argName);
        int GetStateIndex();
        void SetStateIndex(int argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemNamingScheme();
        void SetItemNamingScheme([MarshalAs(UnmanagedType.BStr)]  string argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IComponentSet GetComponentSet();
        void SetComponentSet([MarshalAs(UnmanagedType.Interface)] IComponentSet argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IGroupList Groups();
        [return: MarshalAs(UnmanagedType.Interface)]
        IComponentDefinitionList ComponentDefinitions();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPath();
        /// <summary>
        /// SetPAth is the setter paired with GetPath, and callers must use this exact spelling. The
        /// vtable slot, not the name, decides which native method runs.
        /// </summary>
        void SetPAth([MarshalAs(UnmanagedType.BStr)]  string argValue);
    }
    /// <summary>
    /// ValidateComponent returns its results as an rt_basic.IInterfaceList. The two library methods
    /// instead take such a list, named as a checks result, as an argument together with a document
    /// name, and they return nothing.
    /// </summary>
    [ComVisible(true)]
    [Guid("BFBA55BA-91F3-4958-9AD8-4B0945EA8F78")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUnifiedComponentValidator
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        rt_basic.IInterfaceList ValidateComponent([MarshalAs(UnmanagedType.Interface)] IComponentLibraryDocument argComponentLibraryDocument);
        void ValidatePcbLibrary([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IServerDocument argPcbSrvDoc, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argChecksResult, [MarshalAs(UnmanagedType.BStr), In] string argDocumentName);
        void ValidateSchLibrary([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Lib argSch_Lib, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argChecksResult, [MarshalAs(UnmanagedType.BStr), In] string argDocumentName);
    }
}
namespace Rt_LayerStackManager.Interfaces
{
    /// <summary>
    /// Every member is a GetState_ getter with no setter, so this interface offers no way to change
    /// the layer's values.
    /// </summary>
    [ComVisible(true)]
    [Guid("69EAEB21-B5F5-420D-BC51-6475378F9889")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILsmSdkLayer : RT_XLibrariesInterfaces.IXLibEntity, RT_XLibrariesInterfaces.IXLibObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Id();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TypeId();
        int GetState_RevisionId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Source();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_XLibrariesInterfaces.IXLibEntityReference GetState_Reference();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_XLibrariesInterfaces.IXLibTypeMetadata GetState_TypeMetadata();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DisplayName();
        /// <summary>
        /// I1 marshals the boolean as a single byte, so the native method must return a one-byte
        /// bool, not a four-byte BOOL or a two-byte VARIANT_BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsReadOnly();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_XLibrariesInterfaces.IXLibReadOnlyDictionaryByString GetState_Properties();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CategoryId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEnabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_HasPrimitives();
    }
    [ComVisible(true)]
    [Guid("C369B638-0506-4539-BC63-1C2C05727D98")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILsmSdkDrillSpan
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Id();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CustomName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_AutoName();
        /// <summary>
        /// The enum is returned by value with no MarshalAs, so it crosses as its underlying type,
        /// and that type must match the native definition.
        /// </summary>
        TLsmSdkDrillSpanType GetState_Type();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSymmetric();
    }
    [ComVisible(true)]
    [Guid("6C19AB67-DC8A-4C4E-A486-F6DC475E3A4B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILsmSdkImpedanceProfile
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Id();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CustomName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_AutoName();
        TLsmSdkImpedanceProfileType GetState_Type();
        /// <summary>
        /// Both values come back as plain 8-byte doubles with no marshaling conversion.
        /// </summary>
        double GetState_Impedance_ohm();
        double GetState_TolerancePercent();
    }
    [ComVisible(true)]
    [Guid("8763FCB2-1785-4278-BF92-DA8110B0410D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILayerStackDocument
    {
        void LoadFromFile([In] [MarshalAs(UnmanagedType.BStr)] string argPath, [In] TLayerStackDocumentFormat argFormat);
        /// <summary>
        /// Each Guid is passed by value as a 16-byte GUID structure, and [In] marks it as flowing
        /// only into the call.
        /// </summary>
        void LoadFromVault([In] Guid argVaultGuid, [In] Guid argRevisionGuid);
        void LoadFromPcb([MarshalAs(UnmanagedType.BStr)] string argBoardPath);
        void SaveToFile([In] [MarshalAs(UnmanagedType.BStr)] string argPath, [In] TLayerStackDocumentFormat argFormat);
        void SaveToVault([In] Guid argVaultGuid, [In] Guid argFolderGuid, [In] Guid argItemGuid, [In] Guid argRevisionGuid);
        [return: MarshalAs(UnmanagedType.BStr)]
        string SerializeToString([In] TLayerStackDocumentFormat argFormat);
        /// <summary>
        /// The three Guids share one type and are told apart only by position: profile, then layer,
        /// then stack. Swapping two arguments still compiles but sends the wrong identifiers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransmissionLineImageBase64([In] Guid argProfileGuid, [In] Guid argLayerGuid, [In] Guid argStackGuid, int argWidth, int argHeight);
        void ApplyToPcb([MarshalAs(UnmanagedType.BStr)] string argBoardPath);
        void ShowDialog();
        void CloseDialog();
        [return: MarshalAs(UnmanagedType.Interface)]
        ILsmSdkStackup GetState_Stackup();
        void ComputeImpedance();
    }
    /// <summary>
    /// GetBoard and GetParentPcbDocument have the same signatures as on
    /// IConstraintsManagerServerDocumentHelper but sit at different slots here, because the two
    /// workspace methods come between them. The two helper interfaces are therefore not
    /// interchangeable even though the method names match.
    /// </summary>
    [ComVisible(true)]
    [Guid("7C4F514A-4F08-46DB-AFC6-5C8DFBA3395E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILayerStackServerDocumentHelper
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Board GetBoard();
        void AddToDxpWorkspace();
        void RemoveDocumentFromWorkspace();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_ClientServerInterface.IServerDocument GetParentPcbDocument();
    }
    [ComVisible(true)]
    [Guid("A4569D73-884E-4CD8-AD97-187C7F250017")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILayerInfo
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_GUID();
        Basic.TV7_Layer GetState_Id();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Number();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Material();
        int GetState_Thickness();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DielectricConstant();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CustomProperty([MarshalAs(UnmanagedType.BStr)] string argPropertyName);
    }
    /// <summary>
    /// GetLayersCount with GetLayerInfo(argLayerNum) forms one count-and-index pair, and
    /// GetLayerPropertiesCount with GetLayerProperty forms another. The valid index ranges are set
    /// by the native implementation, not by these declarations.
    /// </summary>
    [ComVisible(true)]
    [Guid("DA2C5BBC-DDDF-43AD-A859-24F79194F6C3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILayerStackInfo
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        int GetLayersCount();
        int GetState_TotalThickness();
        [return: MarshalAs(UnmanagedType.Interface)]
        ILayerInfo GetLayerInfo([In] int argLayerNum);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsLayerInLayerStack([In] [MarshalAs(UnmanagedType.Interface)] ILayerInfo argLayerInfo);
        int GetLayerPropertiesCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLayerProperty(int argPropertyNum);
    }
    /// <summary>
    /// GetLayerStackProvider and RemoveLayerStackProvider both take an IPCB_Board interface pointer
    /// marked [In], so the board reference is passed into the call and not marshaled back.
    /// </summary>
    [ComVisible(true)]
    [Guid("76BFADC9-C063-4198-8D33-6A799E978255")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILayerStackManager
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        ILayerStackDocument CreateDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_LayerStackupDocumentPainterView CreateLayerStackPainterView();
        [return: MarshalAs(UnmanagedType.Interface)]
        ILayerStackProvider GetLayerStackProvider([In] [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
        void RemoveLayerStackProvider([In] [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
    }
    /// <summary>
    /// GetDefaultStack returns one ILayerStackInfo directly, while GetLayerStacksCount and
    /// GetLayerStackInfo(argStackNum) reach stacks by count and index.
    /// </summary>
    [ComVisible(true)]
    [Guid("2E4F049A-A1F7-4BC2-A14B-EE09876261CE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILayerStackProvider
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        ILayerStackInfo GetDefaultStack();
        int GetLayerStacksCount();
        [return: MarshalAs(UnmanagedType.Interface)]
        ILayerStackInfo GetLayerStackInfo(int argStackNum);
    }
}
