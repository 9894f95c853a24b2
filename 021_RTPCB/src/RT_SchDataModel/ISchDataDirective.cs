using System.Runtime.InteropServices;

namespace RT_SchDataModel
{
    /// <summary>
    /// Interface for the concrete class RT_SchDataModel::TSchDataDirective
    /// </summary>
    /// <unguid>A7A2ED3787C949E58F06CC89F72DA1F3</unguid>
    [GuidAttribute("A7A2ED37-87C9-49E5-8F06-CC89F72DA1F3")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataDirective : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObject::GetOwner
        /// </summary>
        /// <unguid>4B12E847B72647DF902FCEA5C8BE92B7</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwner();
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObject::SetOwner
        /// </summary>
        /// <unguid>24ADAAB816F84A03B33AAA73A60B9468</unguid>
        void SetOwner([In, MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argValue);
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObject::GetOwnerContainer
        /// </summary>
        /// <unguid>EDB9859E71A14228A08B1B02587851A2</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataObject GetOwnerContainer();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OwnerContainer
        /// </summary>
        /// <unguid>1C28C5BC15AC4E0DAFB5D8104DAE76C8</unguid>
        void SetOwnerContainer([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OriginalContainer
        /// </summary>
        /// <unguid>B64A3B645ED847B88FC36A1B36ACAE30</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataObject GetOriginalContainer();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OriginalContainer
        /// </summary>
        /// <unguid>F2E7AC3A069944C2B1FA7DF7F8D0D08D</unguid>
        void SetOriginalContainer([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::IsAccessible
        /// </summary>
        /// <unguid>63E68296E9CD403A88135144ABB34051</unguid>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsAccessible();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::IsAccessible
        /// </summary>
        /// <unguid>FF8796FD171B417EBE97C81D108F401A</unguid>
        void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::IndexInSheetForSave
        /// </summary>
        /// <unguid>68CA3994F78E401B9CDA62EBF734A978</unguid>
        int GetIndexInSheetForSave();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::IndexInSheetForSave
        /// </summary>
        /// <unguid>0B6AEF821E7C41F6806D5482B910A03D</unguid>
        void SetIndexInSheetForSave(int argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::IgnoreOnLoad
        /// </summary>
        /// <unguid>BF1F04F63ED44D7684EA199E4A54BC8D</unguid>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIgnoreOnLoad();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::IgnoreOnLoad
        /// </summary>
        /// <unguid>8C0AC2B57BAB415EB27A0C3F02C9A2BD</unguid>
        void SetIgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::ObjectID
        /// </summary>
        /// <unguid>0A761DDC95E74C4C99B5E1F4B9DE8820</unguid>
        Rt_Schematic.TObjectId GetObjectID();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::InContainer
        /// </summary>
        /// <unguid>139067D7AEF641E5871055A556A63A08</unguid>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetInContainer();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::InContainer
        /// </summary>
        /// <unguid>11B025A0A0DC4BD69E8CB01A49C47C78</unguid>
        void SetInContainer([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OwnerIndexForSaveAdditionalList
        /// </summary>
        /// <unguid>4257F588391940F5B04F092B32FF22BD</unguid>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetOwnerIndexForSaveAdditionalList();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OwnerIndexForSaveAdditionalList
        /// </summary>
        /// <unguid>C5FD55B87A39460F85B3B640580DC29B</unguid>
        void SetOwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OwnerIndexForSave
        /// </summary>
        /// <unguid>38327476A3F24E38B5F8A03E7B881F94</unguid>
        int GetOwnerIndexForSave();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OwnerIndexForSave
        /// </summary>
        /// <unguid>5E0A130F9EF6403B9DCB2034F1AE5EB9</unguid>
        void SetOwnerIndexForSave(int argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::UniqueId
        /// </summary>
        /// <unguid>078954A35557494D98DBDA039DCF87EF</unguid>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::UniqueId
        /// </summary>
        /// <unguid>FB71426B55824F90886612A8A8BE43E5</unguid>
        void SetUniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::TopMostContainer
        /// </summary>
        /// <unguid>A97BFCAC069A455EA841B404A411E177</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataObject GetTopMostContainer();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::TopMostContainerOwner
        /// </summary>
        /// <unguid>5DD8DF0FF608498C88F71448BC62F527</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OriginalTopMostContainerOwner
        /// </summary>
        /// <unguid>CEEDF14428DE46C78F3B2B9FD1566D5E</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::Handle
        /// </summary>
        /// <unguid>801FD25E5E584DA5B2F9F20F2A61EBF6</unguid>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHandle();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::Handle
        /// </summary>
        /// <unguid>B8FF93BCC14C4F47BF61A7D595E5C600</unguid>
        void SetHandle([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OwnerDocumentOwner
        /// </summary>
        /// <unguid>0D71BF02BE474EB3B3A24E26D3F91FFC</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::DocumentOwner
        /// </summary>
        /// <unguid>F6573D38F068498391EA9CAD63406DD1</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetDocumentOwner();
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObject::UpdateOwner
        /// </summary>
        /// <unguid>2C2D9DF63D784415A53B23616A77BDC4</unguid>
        void UpdateOwner([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argList);
        /// <summary>
        /// Create a copy of the current object.
        /// </summary>
        /// <unguid>C1142CC61E994EEDBE23EDAA4DE29C1A</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataObject Replicate();
        /// <summary>
        /// Copies all data fields from this data object to the given data object.
        /// </summary>
        /// <unguid>ECF5926D56A5402C86003B08D396D9D3</unguid>
        void CopyFieldsTo([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argDataObject);
        /// <summary>
        /// Sets the default field values. Is called by a factory function to set default field values.
        /// </summary>
        /// <unguid>511838C8C37E412D9AA2B89F5FE51D47</unguid>
        void SetDefault(Rt_Schematic.TUnitSystem argUnit);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::OwnerContainerOwner
        /// </summary>
        /// <unguid>7316F2A2C13B47D58BB5E5BF56021B45</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataContainer::HandleNeeded
        /// </summary>
        /// <unguid>9BC20190F8C04EEA81AEA7B966F6263F</unguid>
        [return: MarshalAs(UnmanagedType.I1)]
        bool HandleNeeded();
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataContainer::CreateHandle
        /// </summary>
        /// <unguid>D5A4B09374F54FF4A8FCD8E695D6EC9F</unguid>
        void CreateHandle();
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataContainer::DestroyHandle
        /// </summary>
        /// <unguid>70255946D70840ABAC76A32873F900CD</unguid>
        void DestroyHandle();
        /// <summary>
        /// Add the argument object to this containers internal list. The internal list type is TSchDataObjectList.
        /// </summary>
        /// <unguid>DFB108B11525433FB8BE501DE08BC716</unguid>
        void Add([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
        /// <summary>
        /// Add the argument object to this containers internal list. The internal list type is TSchDataObjectList.
        /// </summary>
        /// <unguid>DD8C9C092B604714A0D9032886D9AE6C</unguid>
        void AddEx([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
        /// <summary>
        /// Remove the argument object from this containers internal list. The internal list type is TSchDataObjectList.
        /// </summary>
        /// <unguid>A8AC1F978A5F44E2A25FC40EBD0D412C</unguid>
        void Remove([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
        /// <summary>
        /// Remove the argument object from this containers internal list. The internal list type is TSchDataObjectList.
        /// </summary>
        /// <unguid>3F2F105AC5FE47BCB8B4B6A1472A0ED2</unguid>
        void RemoveEx([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
        /// <summary>
        /// Insert the argument object in this containers internal list. The internal list type is TSchDataObjectList.
        /// </summary>
        /// <unguid>2141458D4C9147F59216E8B3C5842961</unguid>
        void Insert([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild, int argIndex);
        /// <summary>
        /// Get the index of the argument object in this containers internal list.
        /// </summary>
        /// <unguid>25900FD6A1934108BABF428F3E010498</unguid>
        int IndexOf([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
        /// <summary>
        /// Get the object at argument index in this containers internal list.
        /// </summary>
        /// <unguid>2BE2822A0C194003BC6F3A1B382BB6FC</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataObject GetAt(int argIndex);
        /// <summary>
        /// Remove all objects from this containers internal list.
        /// </summary>
        /// <unguid>703EC8B0416F4AC0929080EDBDF4FE0B</unguid>
        void Clear();
        /// <summary>
        /// Returns the number of the children in this object list
        /// </summary>
        /// <unguid>C41595B1D1284318950B224A2FADD508</unguid>
        int Count();
        /// <summary>
        /// Returns the number total number of objects in this list
        /// </summary>
        /// <unguid>B6BD4BC78CD64B95921C65E2CA95DA11</unguid>
        int CountAllLevels();
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObjectList::MoveObjectToIndex
        /// </summary>
        /// <unguid>F0AF8E58BC6B492AAEA6F9B2D1EA51D9</unguid>
        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, int argIdx);
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObjectList::MoveObjectToEnd
        /// </summary>
        /// <unguid>96B4FE6ED8784E15B1FAFB9C8B1752AA</unguid>
        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObjectList::MoveObjectToBeginning
        /// </summary>
        /// <unguid>81C9325915DE4B99A9B6485F72FAA5C3</unguid>
        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObjectList::MoveObjectBehindReference
        /// </summary>
        /// <unguid>7D6F93F756DE42CC8E048AFBD4A17DB2</unguid>
        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argRef);
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObjectList::MoveObjectBeforeReference
        /// </summary>
        /// <unguid>B58F1ACC7CEA4A81B45C35961FE81CE2</unguid>
        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argRef);
        /// <summary>
        /// Add the argument data list to the end of the argument data lists object list. The argAdditionalList will be detroyed.
        /// </summary>
        /// <unguid>993E158979234905B9823521F34D7ECD</unguid>
        void AddToListForSave([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argBaseList, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argAdditionalList);
        /// <summary>
        /// Add the argument data list to the end of this data objects AdditionalObjectList. The argList will be detroyed.
        /// </summary>
        /// <unguid>BD0A8509D83C4D8893EDFEDB2E6657E5</unguid>
        void AddToAdditionalListForSave([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argList);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::GeneralField
        /// </summary>
        /// <unguid>DAF215DAAEC743038AE8E8F6C6F268E9</unguid>
        int GetGeneralField();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataObject::GeneralField
        /// </summary>
        /// <unguid>A168EBE39A084D7796217BAB2D3B8B2C</unguid>
        void SetGeneralField(int argValue);
        /// <summary>
        /// Set the owner fields of the given object to those of this data object.
        /// </summary>
        /// <unguid>E0C6395F6AF9477DA5FF8065C2A25E9E</unguid>
        void SetOwnershipFields([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
        /// <summary>
        /// Reset the owner fields of the given object to default values (empty owner, original owner and index).
        /// </summary>
        /// <unguid>CFC275D51D6246339CC2421DC60CC858</unguid>
        void ResetOwnershipFields([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
        /// <summary>
        /// Set the ownerContainer fields of the given object to those of this data object.
        /// </summary>
        /// <unguid>78D328793A8E4FEEA5E756BF55B60276</unguid>
        void SetOwnerContainerOnly([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
        /// <summary>
        /// Reset the owner fields of the given object to default values (empty owner, original owner).
        /// </summary>
        /// <unguid>A1244DB5D8F24442B3CADEB87CED9105</unguid>
        void ResetOwnerContainerOnly([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
        /// <summary>
        /// iterates through its field objects and sets (recursively) owner container fields of every field object to this data object.
        /// </summary>
        /// <unguid>623B0BCD359D4E23A24EFA2011B0D942</unguid>
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataObject::GetParameterByName
        /// </summary>
        /// <unguid>DF8B1A9E2DCD41B898D28CB26AF63A31</unguid>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataParameter GetParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::OwnerPartId
        /// </summary>
        /// <unguid>898D712A471A4CE5910C7EFD497BE565</unguid>
        int GetOwnerPartId();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::OwnerPartId
        /// </summary>
        /// <unguid>57938C960B8346018E6BFEE25CE607D8</unguid>
        void SetOwnerPartId(int argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::OwnerPartDisplayMode
        /// </summary>
        /// <unguid>AE283A3AF852404EBE227255FDE85B33</unguid>
        byte GetOwnerPartDisplayMode();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::OwnerPartDisplayMode
        /// </summary>
        /// <unguid>E6F8E87DC36C423FA55919ECC435722A</unguid>
        void SetOwnerPartDisplayMode(byte argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::SelectionMemoryFlags
        /// </summary>
        /// <unguid>3BD294E7EB8A437BA0806B70F05796E7</unguid>
        byte GetSelectionMemoryFlags();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::SelectionMemoryFlags
        /// </summary>
        /// <unguid>A96750A518194A7699BD4689D1D3F327</unguid>
        void SetSelectionMemoryFlags(byte argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::UnionIndex
        /// </summary>
        /// <unguid>3C0130BB4C1F42DC8A4AA3E6CAFD5F05</unguid>
        int GetUnionIndex();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::UnionIndex
        /// </summary>
        /// <unguid>620CA4412399457480FBBDF1E5FEA017</unguid>
        void SetUnionIndex(int argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::GraphicallyLocked
        /// </summary>
        /// <unguid>C6786686A4C44C6F8A3B874AAE36FBB9</unguid>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetGraphicallyLocked();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::GraphicallyLocked
        /// </summary>
        /// <unguid>723C8B803BDC4B708C71AE11A9FC45A0</unguid>
        void SetGraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::Location
        /// </summary>
        /// <unguid>E4A30BF888E442898E143E0196FF3977</unguid>
        rt_basic.TLocation GetLocation();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::Location
        /// </summary>
        /// <unguid>07DC446B0C84409DBFF10C584C47D554</unguid>
        void SetLocation(rt_basic.TLocation argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::Color
        /// </summary>
        /// <unguid>38E04DB474104F9A888DFA20847977D2</unguid>
        uint GetColor();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::Color
        /// </summary>
        /// <unguid>DB2FA78EE9E44DBC96E6CCF3C5CFD7C2</unguid>
        void SetColor(uint argValue);
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::AreaColor
        /// </summary>
        /// <unguid>4A2ADB9F941A4834BC3BE12A29E17F50</unguid>
        uint GetAreaColor();
        /// <summary>
        /// Method for accessing the property RT_SchDataModel::TSchDataGraphicalObject::AreaColor
        /// </summary>
        /// <unguid>B962105FB5AD4666B23BF6090F3D2F77</unguid>
        void SetAreaColor(uint argValue);
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataGraphicalObject::MarkFontEntryInFontTable
        /// </summary>
        /// <unguid>DE9E87DE08FB400D99C85968EFC73649</unguid>
        void MarkFontEntryInFontTable();
        /// <summary>
        /// Method for accessing the overridden function RT_SchDataModel::TSchDataGraphicalObject::MoveByXY
        /// </summary>
        /// <unguid>57ECB8CE300F415AB1271F02BB727E27</unguid>
        void MoveByXY(int argX, int argY);
        /// <summary>
        /// Method for accessing the function RT_SchDataModel::TSchDataGraphicalObject::MoveToXY
        /// </summary>
        /// <unguid>998A818700A74B9DB98C9C491C917CD8</unguid>
        void MoveToXY(int argX, int argY);
    }
}
