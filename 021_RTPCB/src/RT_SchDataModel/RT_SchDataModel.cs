/*
 * Declares COM interfaces for a schematic data model. These are a factory that maps data objects
 * or object ids to Rt_Schematic containers and documents, two event interfaces carrying the data
 * of particular events, and the full member list of an arc data object. The interfaces pass each
 * other as COM pointers, so an ISchDataObject or ISchDataObjectList taken from one call can be
 * handed to another, such as CreateObjectByDataObject or the arc's container members. All are
 * InterfaceIsIUnknown, so each member list's order is its vtable layout; strings cross as BSTR and
 * booleans as single bytes.
 */
namespace RT_SchDataModel
{
    /// <summary>
    /// CreateObjectByDataObject returns an ISch_BasicContainer for a given ISchDataObject and unit
    /// system. The id-based methods instead take TObjectId and TExtendedObjectId values.
    /// GetSchDocumentBySchDocID maps an int id to an ISch_Document.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("C6EEA004-59B6-4609-8551-5216C05E8DBD")]
    public interface IObjectsFactory
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer CreateObjectByDataObject(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argDataObject, 
            Rt_Schematic.TUnitSystem argUnitSystem);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_Document GetSchDocumentBySchDocID(int argSchDocID);
        /// <summary>
        /// GetGlobalObject and GetGlobalCopy take the same three arguments in the same order, so
        /// swapping one call for the other still compiles. CreateObjectById, unlike both, takes no
        /// unit system.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetGlobalObject(
            Rt_Schematic.TObjectId argObjectId, 
            Rt_Schematic.TUnitSystem argUnitSystem, 
            Rt_Schematic.TExtendedObjectId argExtendedObjectId);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetGlobalCopy(
            Rt_Schematic.TObjectId argObjectId, 
            Rt_Schematic.TUnitSystem argUnitSystem, 
            Rt_Schematic.TExtendedObjectId argExtendedObjectId);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer CreateObjectById(Rt_Schematic.TObjectId argObjectId, Rt_Schematic.TExtendedObjectId argExtendedObjectId);
        /// <summary>
        /// Both take the file name as an In BSTR and return nothing. A failure can only surface as
        /// a failing HRESULT, which interop rethrows as an exception.
        /// </summary>
        void SaveDefaultPrimitives(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
            string argFileName);
        void LoadDefaultPrimitives(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
            string argFileName);
        void CreateGlobalObjects();
    }
    
    /// <summary>
    /// Delivers a component with six simulation strings, each fetched by its own getter. A handler
    /// reads only the ones it needs, and each BSTR arrives as a managed string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("89B9A3ED-3C7B-4CE6-B0C3-DE530DA46501")]
    public interface ISchDataAddComponentSimImplementationEvent : RT_SchDataModel.ISchDataEvent
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataComponent GetComponent();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSimulationType();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSimulationModel();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSimulationFile();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSimulationPins();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSimulationNetlist();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSimulationDefaults();
    }
    
    /// <summary>
    /// Carries the imported document with a base and an additional data object list. The same pair
    /// of list kinds is passed to ISchDataArc.AddToListForSave.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("DDAC6211-E63C-43EA-B527-044054DE4068")]
    public interface ISchDataAfterImportDocumentEvent : RT_SchDataModel.ISchDataEvent
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObjectList GetAdditionalDataObjectList();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObjectList GetBaseDataObjectList();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataDocument GetDocument();
    }
    
    /// <summary>
    /// Declares, in one flat list, the members for ownership, saving, handles, child containment,
    /// part data, location and color, and ends with the arc's own geometry. With
    /// InterfaceIsIUnknown, interop builds this interface's vtable only from members declared here.
    /// The list's order is therefore the slot order, and a new member can only go after
    /// SetLineWidth without moving existing slots.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("4809778D-D576-41C9-A2AD-7D70BE16F949")]
    public interface ISchDataArc : RT_SchDataModel.ISchDataGraphicalObject, RT_SchDataModel.ISchDataContainer, RT_SchDataModel.ISchDataObject
    {
        /// <summary>
        /// Owner is an Rt_Schematic container, while OwnerContainer and OriginalContainer are
        /// ISchDataObject values. The arc thus holds links both to a schematic-side object and to
        /// data-model containers.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwner();
        void SetOwner(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            Rt_Schematic.ISch_BasicContainer argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetOwnerContainer();
        void SetOwnerContainer(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetOriginalContainer();
        void SetOriginalContainer(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argValue);
        /// <summary>
        /// Every bool parameter and result in this interface carries UnmanagedType.I1, so each
        /// crosses as one byte. A bool member added without it would marshal at a different width.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsAccessible();
        void SetIsAccessible(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] 
            bool argValue);
        /// <summary>
        /// The save-related values are the sheet index, the owner index and the IgnoreOnLoad flag.
        /// Each has its own getter and setter, so setting one leaves the others unchanged.
        /// </summary>
        int GetIndexInSheetForSave();
        void SetIndexInSheetForSave(int argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIgnoreOnLoad();
        void SetIgnoreOnLoad(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] 
            bool argValue);
        Rt_Schematic.TObjectId GetObjectID();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetInContainer();
        void SetInContainer(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] 
            bool argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetOwnerIndexForSaveAdditionalList();
        void SetOwnerIndexForSaveAdditionalList(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] 
            bool argValue);
        int GetOwnerIndexForSave();
        void SetOwnerIndexForSave(int argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetUniqueId();
        void SetUniqueId(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
            string argValue);
        /// <summary>
        /// The three top-most getters have no setters here, so these links can only be read through
        /// this interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetTopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();
        /// <summary>
        /// HandleNeeded, CreateHandle and DestroyHandle are declared apart from GetHandle and
        /// SetHandle and pass no handle value themselves. The handle itself is a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHandle();
        void SetHandle(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
            string argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetDocumentOwner();
        void UpdateOwner(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObjectList argList);
        /// <summary>
        /// Replicate takes no argument and returns an ISchDataObject. CopyFieldsTo instead writes
        /// into a target the caller already holds. SetDefault takes a unit system, as the factory's
        /// create methods do.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject Replicate();
        void CopyFieldsTo(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argDataObject);
        void SetDefault(Rt_Schematic.TUnitSystem argUnit);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HandleNeeded();
        void CreateHandle();
        void DestroyHandle();
        /// <summary>
        /// Add and Remove each have an Ex form with the identical signature, so the two forms can
        /// be swapped without a compile error. Insert takes the child first and the index second,
        /// in the same order as MoveObjectToIndex.
        /// </summary>
        void Add(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argChild);
        void AddEx(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argChild);
        void Remove(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argChild);
        void RemoveEx(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argChild);
        void Insert(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argChild, 
            int argIndex);
        int IndexOf(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argChild);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetAt(int argIndex);
        void Clear();
        /// <summary>
        /// Count and CountAllLevels take no arguments. IndexOf and GetAt map between a child and
        /// its int position.
        /// </summary>
        int Count();
        int CountAllLevels();
        void MoveObjectToIndex(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj, 
            int argIdx);
        void MoveObjectToEnd(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj);
        void MoveObjectToBeginning(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj);
        /// <summary>
        /// Both reference moves take the object first and the reference second, each as a separate
        /// In pointer of the same type. Swapping the two arguments still type-checks.
        /// </summary>
        void MoveObjectBehindReference(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argRef);
        void MoveObjectBeforeReference(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argRef);
        /// <summary>
        /// AddToListForSave takes a base and an additional list, while AddToAdditionalListForSave
        /// takes one list. Neither returns a list, so any filling happens on the list objects the
        /// caller passed in.
        /// </summary>
        void AddToListForSave(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObjectList argBaseList, 
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObjectList argAdditionalList);
        void AddToAdditionalListForSave(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObjectList argList);
        int GetGeneralField();
        void SetGeneralField(int argValue);
        /// <summary>
        /// Ownership setters come in Set and Reset pairs, each taking the object concerned.
        /// SetOwnerContainerForFieldObjects takes no object at all.
        /// </summary>
        void SetOwnershipFields(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj);
        void ResetOwnershipFields(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj);
        void SetOwnerContainerOnly(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj);
        void ResetOwnerContainerOnly(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            RT_SchDataModel.ISchDataObject argObj);
        void SetOwnerContainerForFieldObjects();
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataParameter GetParameterByName(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] 
            string argValue);
        /// <summary>
        /// OwnerPartId and UnionIndex are int, while OwnerPartDisplayMode and SelectionMemoryFlags
        /// are byte. The byte members cross as one unsigned byte, so only values from 0 to 255 can
        /// pass through them.
        /// </summary>
        int GetOwnerPartId();
        void SetOwnerPartId(int argValue);
        byte GetOwnerPartDisplayMode();
        void SetOwnerPartDisplayMode(byte argValue);
        byte GetSelectionMemoryFlags();
        void SetSelectionMemoryFlags(byte argValue);
        int GetUnionIndex();
        void SetUnionIndex(int argValue);
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetGraphicallyLocked();
        void SetGraphicallyLocked(
            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] 
            bool argValue);
        rt_basic.TLocation GetLocation();
        void SetLocation(rt_basic.TLocation argValue);
        /// <summary>
        /// The line color and area color are separate plain uint values, as net colors are in
        /// INetProperties.
        /// </summary>
        uint GetColor();
        void SetColor(uint argValue);
        uint GetAreaColor();
        void SetAreaColor(uint argValue);
        void MarkFontEntryInFontTable();
        /// <summary>
        /// MoveByXY and MoveToXY both take X then Y as int, so the signature alone does not tell
        /// the two calls apart.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// The radius is an int, while StartAngle and EndAngle are doubles that can carry
        /// fractions. Line width uses Rt_Schematic.TSize rather than a plain number.
        /// </summary>
        int GetRadius();
        void SetRadius(int argValue);
        double GetStartAngle();
        void SetStartAngle(double argValue);
        double GetEndAngle();
        void SetEndAngle(double argValue);
        Rt_Schematic.TSize GetLineWidth();
        void SetLineWidth(Rt_Schematic.TSize argValue);
    }
}
