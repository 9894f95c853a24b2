using System;
using System.Runtime.InteropServices;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using rt_basic;
using Basic;

namespace SCHInterfaces
{
    /// <summary>
    /// Represents a bus in the schematic.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("091E66C5-6FE0-47AC-AD14-6DB31CDD68EB")]
    public interface ISchBus : IWire, IBasicPolyline, IPolygon, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// Sets the general state field.
        /// </summary>
        /// <param name="argValue">The value to set.</param>
        void SetState_GeneralField(ushort argValue);

        /// <summary>
        /// Sets the second general state field.
        /// </summary>
        /// <param name="argValue">The value to set.</param>
        void SetState_GeneralField2(ushort argValue);

        /// <summary>
        /// Sets the long general state field.
        /// </summary>
        /// <param name="argValue">The value to set.</param>
        void SetState_LongGeneralField(int argValue);

        /// <summary>
        /// Sets the second long general state field.
        /// </summary>
        /// <param name="argValue">The value to set.</param>
        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// Sets the graphical object field.
        /// </summary>
        /// <param name="argValue">The value to set.</param>
        void SetState_GraphicalObjectField(
            [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// Sets the accessibility state.
        /// </summary>
        /// <param name="argValue">True to allow access, otherwise false.</param>
        void SetState_IsAccessible(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the text field.
        /// </summary>
        /// <param name="argValue">The text to set.</param>
        void SetState_Text(
            [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Sets the text for find/replace operations.
        /// </summary>
        /// <param name="argValue">The text to set.</param>
        void SetState_TextForFindReplace(
            [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Sets the index in sheet for save.
        /// </summary>
        /// <param name="argValue">The index to set.</param>
        void SetState_IndexInSheetForSave(
            int argValue);

        /// <summary>
        /// Sets the owner index for save.
        /// </summary>
        /// <param name="argValue">The index to set.</param>
        void SetState_OwnerIndexForSave(
            int argValue);

        /// <summary>
        /// Sets the owner index for save in the additional list.
        /// </summary>
        /// <param name="argValue">True to enable, otherwise false.</param>
        void SetState_OwnerIndexForSaveAdditionalList(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the index at deletion.
        /// </summary>
        /// <param name="argValue">The index to set.</param>
        void SetState_IndexAtDeletion(
            int argValue);

        /// <summary>
        /// Sets the unique identifier.
        /// </summary>
        /// <param name="argS">The unique identifier string.</param>
        void SetState_UniqueId(
            [In][MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// Gets the object identifier.
        /// </summary>
        /// <returns>The object identifier.</returns>
        TObjectId GetState_ObjectId();

        /// <summary>
        /// Gets the original bus container.
        /// </summary>
        /// <returns>The original bus container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_Original();

        /// <summary>
        /// Gets the bus container.
        /// </summary>
        /// <returns>The bus container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_Container();

        /// <summary>
        /// Gets the original container for the bus.
        /// </summary>
        /// <returns>The original container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalContainer();

        /// <summary>
        /// Gets the top-most container for the bus.
        /// </summary>
        /// <returns>The top-most container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_TopMostContainer();

        /// <summary>
        /// Gets the original top-most container for the bus.
        /// </summary>
        /// <returns>The original top-most container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalTopMostContainer();

        /// <summary>
        /// Checks if the bus is in a container.
        /// </summary>
        /// <returns>True if in a container, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsInContainer();

        /// <summary>
        /// Gets a parameter by name.
        /// </summary>
        /// <param name="argName">The name of the parameter.</param>
        /// <returns>The requested parameter.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName(
            [In][MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// Gets the number of parameters.
        /// </summary>
        /// <returns>The parameter count.</returns>
        int GetState_ParameterCount();

        /// <summary>
        /// Gets the parameter string.
        /// </summary>
        /// <returns>The parameter string.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();

        /// <summary>
        /// Gets the general state field.
        /// </summary>
        /// <returns>The general state field value.</returns>
        ushort GetState_GeneralField();

        /// <summary>
        /// Gets the second general state field.
        /// </summary>
        /// <returns>The second general state field value.</returns>
        ushort GetState_GeneralField2();

        /// <summary>
        /// Gets the long general state field.
        /// </summary>
        /// <returns>The long general state field value.</returns>
        int GetState_LongGeneralField();

        /// <summary>
        /// Gets the second long general state field.
        /// </summary>
        /// <returns>The second long general state field value.</returns>
        int GetState_LongGeneralField2();

        /// <summary>
        /// Gets the graphical object field.
        /// </summary>
        /// <returns>The graphical object field.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();

        /// <summary>
        /// Checks if the bus is accessible.
        /// </summary>
        /// <returns>True if accessible, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAccessible();

        /// <summary>
        /// Gets the text field.
        /// </summary>
        /// <returns>The text field value.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();

        /// <summary>
        /// Gets the text for find/replace operations.
        /// </summary>
        /// <returns>The text for find/replace.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();

        /// <summary>
        /// Gets the index in sheet for save.
        /// </summary>
        /// <returns>The index in sheet for save.</returns>
        int GetState_IndexInSheetForSave();

        /// <summary>
        /// Gets the owner index for save.
        /// </summary>
        /// <returns>The owner index for save.</returns>
        int GetState_OwnerIndexForSave();

        /// <summary>
        /// Checks if the owner index for save is in the additional list.
        /// </summary>
        /// <returns>True if in the additional list, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();

        /// <summary>
        /// Gets the index at deletion.
        /// </summary>
        /// <returns>The index at deletion.</returns>
        int GetState_IndexAtDeletion();

        /// <summary>
        /// Gets the graphical container.
        /// </summary>
        /// <returns>The graphical container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();

        /// <summary>
        /// Checks if the bus should be ignored on load.
        /// </summary>
        /// <returns>True if ignored, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();

        /// <summary>
        /// Checks if the bus is editable.
        /// </summary>
        /// <returns>True if editable, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditable();

        /// <summary>
        /// Sets whether the bus should be ignored on load.
        /// </summary>
        /// <param name="argValue">True to ignore, otherwise false.</param>
        void SetState_IgnoreOnLoad(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        /// <returns>The unique identifier.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        /// <summary>
        /// Gets the handle to the bus.
        /// </summary>
        /// <returns>The handle string.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// Sets the original bus as the container.
        /// </summary>
        /// <returns>The bus container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        /// <summary>
        /// Forgets the original bus container.
        /// </summary>
        /// <returns>The bus container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        /// <summary>
        /// Transfers the original bus container.
        /// </summary>
        /// <returns>The bus container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// Restores the bus from a copy.
        /// </summary>
        /// <param name="argCopyContainer">The copy container.</param>
        void I_RestoreFromCopy(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        /// <summary>
        /// Copies the bus to another container, forgetting the original.
        /// </summary>
        /// <param name="argContainer">The target container.</param>
        void I_CopyTo_ForgetOriginal(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        /// <summary>
        /// Copies the bus to another container, keeping the original.
        /// </summary>
        /// <param name="argContainer">The target container.</param>
        void I_CopyTo_KeepOriginal(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        /// <summary>
        /// Gets the index of an object in the container.
        /// </summary>
        /// <param name="argObject">The object to find.</param>
        /// <returns>The index of the object.</returns>
        int I_IndexOfObject(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Adds a contained object to the bus.
        /// </summary>
        /// <param name="argObject">The object to add.</param>
        void AddContainedObject(
            [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Removes a contained object from the bus.
        /// </summary>
        /// <param name="argObject">The object to remove.</param>
        void RemoveContainedObject(
            [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Inserts an object at a specific index.
        /// </summary>
        /// <param name="argObject">The object to insert.</param>
        /// <param name="argi">The index to insert at.</param>
        void InsertObjectAt(
            [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

        /// <summary>
        /// Restores the bus to its original state.
        /// </summary>
        void RestoreOriginal();

        /// <summary>
        /// Checks if the bus is contained in a specific container.
        /// </summary>
        /// <param name="argObject">The container to check against.</param>
        /// <returns>True if contained, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn(
            [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Checks if an object is contained as a field in the bus.
        /// </summary>
        /// <param name="argObject">The object to check.</param>
        /// <returns>True if contained, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject(
            [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Deletes all contained objects in the bus.
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// Frees all contained objects in the bus.
        /// </summary>
        void FreeAllContainedObjects();

        /// <summary>
        /// Removes and frees specified child objects.
        /// </summary>
        /// <param name="argObjectSet">The set of objects to process.</param>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

        /// <summary>
        /// Sets the default state of the bus.
        /// </summary>
        /// <param name="argUnit">The unit system.</param>
        /// <param name="argIsNewObject">True if the object is new.</param>
        /// <param name="argByDataObject">True if created by data object.</param>
        void SetState_Default(TUnitSystem argUnit,
            [MarshalAs(UnmanagedType.I1)] bool argIsNewObject,
            [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// Adds a parameter to the bus.
        /// </summary>
        /// <returns>The added parameter.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        /// <summary>
        /// Adds a parameter with specified type, name, and value.
        /// </summary>
        /// <param name="argParamType">The parameter type.</param>
        /// <param name="argName">The parameter name.</param>
        /// <param name="argValue">The parameter value.</param>
        /// <returns>The added parameter.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(TParameterType argParamType,
            [In][MarshalAs(UnmanagedType.BStr)] string argName,
            [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Removes a parameter from the bus.
        /// </summary>
        /// <param name="argParameter">The parameter to remove.</param>
        void RemoveParameter(
            [In][MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

        /// <summary>
        /// Imports bus data from user input.
        /// </summary>
        /// <returns>True if successful, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();

        /// <summary>
        /// Imports bus data from user input in read-only mode.
        /// </summary>
        /// <returns>True if successful, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();

        /// <summary>
        /// Performs preprocessing for user import.
        /// </summary>
        void PreProcess_Import_FromUser();

        /// <summary>
        /// Performs post-processing for user import.
        /// </summary>
        void PostProcess_Import_FromUser();

        /// <summary>
        /// Gets the identifier string for the bus.
        /// </summary>
        /// <returns>The identifier string.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();

        /// <summary>
        /// Gets the description string for the bus.
        /// </summary>
        /// <returns>The description string.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();

        /// <summary>
        /// Increments the bus according to the specified increment strings.
        /// </summary>
        /// <param name="argIncStringA">The first increment string.</param>
        /// <param name="argIncStringB">The second increment string.</param>
        /// <param name="argRemoveLeadingZero">True to remove leading zero.</param>
        void IncrementString(
            [In][MarshalAs(UnmanagedType.BStr)] string argIncStringA,
            [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB,
            [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        /// <summary>
        /// Resets unique identifiers for the bus.
        /// </summary>
        void ResetUniqueIds();

        /// <summary>
        /// Gets the count of objects in the bus.
        /// </summary>
        /// <returns>The number of objects.</returns>
        int ObjectsCount();

        /// <summary>
        /// Gets the count of objects across all levels.
        /// </summary>
        /// <returns>The number of objects.</returns>
        int ObjectsCount_AllLevels();

        /// <summary>
        /// Moves an object to a specific index.
        /// </summary>
        /// <param name="argObject">The object to move.</param>
        /// <param name="argIndex">The target index.</param>
        void MoveObjectToIndex(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);

        /// <summary>
        /// Moves an object to the end of the bus.
        /// </summary>
        /// <param name="argObject">The object to move.</param>
        void MoveObjectToEnd(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Moves an object to the beginning of the bus.
        /// </summary>
        /// <param name="argObject">The object to move.</param>
        void MoveObjectToBeginning(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Moves an object after a reference object.
        /// </summary>
        /// <param name="argObjectToMove">The object to move.</param>
        /// <param name="argReferenceObject">The reference object.</param>
        void MoveObjectBehindReference(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove,
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        /// <summary>
        /// Moves an object before a reference object.
        /// </summary>
        /// <param name="argObjectToMove">The object to move.</param>
        /// <param name="argReferenceObject">The reference object.</param>
        void MoveObjectBeforeReference(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove,
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        /// <summary>
        /// Sets owner containers for field objects.
        /// </summary>
        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// Gets iterated objects based on the iteration depth.
        /// </summary>
        /// <param name="argIterationDepth">The depth of iteration.</param>
        /// <param name="argList">The list to store objects.</param>
        void GetIteratedObjects(TIterationDepth argIterationDepth,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        /// <summary>
        /// Adds all objects to a list for saving.
        /// </summary>
        /// <param name="argOldObjectsList">The list of original objects.</param>
        /// <param name="argNewObjectsList">The list of new objects.</param>
        void AddAllToListForSave(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

        /// <summary>
        /// Adds all objects to a list for additional saving.
        /// </summary>
        /// <param name="argList">The list of objects.</param>
        void AddAllToListForSave_Additional(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        /// <summary>
        /// Checks if object attributes are the same as another object.
        /// </summary>
        /// <param name="argG">The other object to compare.</param>
        /// <param name="argSkipServerParameters">True to skip server parameters.</param>
        /// <returns>True if attributes are the same, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame(
            [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
            [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// Reports differences in attributes compared to another object.
        /// </summary>
        /// <param name="argG">The other object to compare.</param>
        /// <param name="argIgnoreSpatialAttributes">True to ignore spatial attributes.</param>
        /// <param name="argDiffDescription">The description of differences.</param>
        /// <returns>The count of differences.</returns>
        int ReportAttributesDifferences(
            [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
            [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes,
            [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

        /// <summary>
        /// Exports the bus details to debug output.
        /// </summary>
        void ExportToDebug();

        /// <summary>
        /// Sets the owner container for a specific container.
        /// </summary>
        /// <param name="argContainer">The container to set.</param>
        void SetOwnerContainerFor(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        /// <summary>
        /// Performs actions before removing the bus as a contained object.
        /// </summary>
        void BeforeRemoveAsContainedObject();

        /// <summary>
        /// Gets the document associated with the bus.
        /// </summary>
        /// <returns>The document.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        /// <summary>
        /// Gets the owner document extension for the bus.
        /// </summary>
        /// <returns>The owner document extension.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        /// <summary>
        /// Copies unique IDs from another container.
        /// </summary>
        /// <param name="argSourceContainer">The source container.</param>
        void CopyUniqueIds(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

        /// <summary>
        /// Destroys the bus object.
        /// </summary>
        void DestroyObject();

        /// <summary>
        /// Gets the schematic data container.
        /// </summary>
        /// <returns>The schematic data container.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// Sets the index at deletion.
        /// </summary>
        /// <param name="argIndex">The index to set.</param>
        void SetIndexAtDeletion(int argIndex);

        /// <summary>
        /// Gets the index at deletion.
        /// </summary>
        /// <returns>The index at deletion.</returns>
        int GetIndexAtDeletion();

        /// <summary>
        /// Gets the location of the bus.
        /// </summary>
        /// <returns>The location of the bus.</returns>
        TLocation GetState_Location();

        /// <summary>
        /// Gets the color of the bus.
        /// </summary>
        /// <returns>The color of the bus.</returns>
        uint GetState_Color();

        /// <summary>
        /// Gets the area color of the bus.
        /// </summary>
        /// <returns>The area color of the bus.</returns>
        uint GetState_AreaColor();
        /// <summary>
        /// Checks if the bus is selected.
        /// </summary>
        /// <returns>True if selected, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();

        /// <summary>
        /// Checks if drawing is enabled for the bus.
        /// </summary>
        /// <returns>True if drawing is enabled, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();

        /// <summary>
        /// Checks if the bus is disabled.
        /// </summary>
        /// <returns>True if disabled, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();

        /// <summary>
        /// Checks if the bus is dimmed.
        /// </summary>
        /// <returns>True if dimmed, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();

        /// <summary>
        /// Checks if the bus is thickened.
        /// </summary>
        /// <returns>True if thickened, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Thickened();

        /// <summary>
        /// Gets the owner part ID.
        /// </summary>
        /// <returns>The owner part ID.</returns>
        int GetState_OwnerPartId();

        /// <summary>
        /// Gets the owner part display mode.
        /// </summary>
        /// <returns>The owner part display mode.</returns>
        byte GetState_OwnerPartDisplayMode();

        /// <summary>
        /// Gets the live highlight value for the bus.
        /// </summary>
        /// <returns>The live highlight value.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        /// <summary>
        /// Gets the popup string for the bus.
        /// </summary>
        /// <returns>The popup string.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();

        /// <summary>
        /// Gets the error kind for the bus.
        /// </summary>
        /// <returns>The error kind.</returns>
        TErrorKind GetState_ErrorKind();

        /// <summary>
        /// Gets the error color for the bus.
        /// </summary>
        /// <returns>The error color.</returns>
        uint GetState_ErrorColor();

        /// <summary>
        /// Checks if the bus displays an error.
        /// </summary>
        /// <returns>True if displaying error, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        /// <summary>
        /// Gets the error string for the bus.
        /// </summary>
        /// <returns>The error string.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();

        /// <summary>
        /// Checks if the bus is compilation masked.
        /// </summary>
        /// <returns>True if masked, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        /// <summary>
        /// Gets the selection memory flags for the bus.
        /// </summary>
        /// <returns>The selection memory flags.</returns>
        byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// Checks if the bus is in selection memory at a specific index.
        /// </summary>
        /// <param name="argMemoryIndex">The memory index.</param>
        /// <returns>True if in selection memory, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);

        /// <summary>
        /// Checks if adding to hot spots is enabled for the bus.
        /// </summary>
        /// <returns>True if enabled, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();

        /// <summary>
        /// Gets the context help topic name for the bus.
        /// </summary>
        /// <returns>The context help topic name.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();

        /// <summary>
        /// Gets the union index for the bus.
        /// </summary>
        /// <returns>The union index.</returns>
        int GetState_UnionIndex();

        /// <summary>
        /// Checks if the bus is graphically locked.
        /// </summary>
        /// <returns>True if locked, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        /// <summary>
        /// Sets the location of the bus.
        /// </summary>
        /// <param name="argLocation">The location to set.</param>
        void SetState_Location(TLocation argLocation);

        /// <summary>
        /// Sets the color of the bus.
        /// </summary>
        /// <param name="argColor">The color to set.</param>
        void SetState_Color(uint argColor);

        /// <summary>
        /// Sets the area color of the bus.
        /// </summary>
        /// <param name="argColor">The color to set.</param>
        void SetState_AreaColor(uint argColor);

        /// <summary>
        /// Sets the selection state of the bus.
        /// </summary>
        /// <param name="argB">True to select, otherwise false.</param>
        void SetState_Selection(
            [MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Enables or disables drawing for the bus.
        /// </summary>
        /// <param name="argB">True to enable, otherwise false.</param>
        void SetState_EnableDraw(
            [MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Disables the bus.
        /// </summary>
        /// <param name="argB">True to disable, otherwise false.</param>
        void SetState_Disabled(
            [MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Dims the bus.
        /// </summary>
        /// <param name="argB">True to dim, otherwise false.</param>
        void SetState_Dimmed(
            [MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Thickens the bus.
        /// </summary>
        /// <param name="argB">True to thicken, otherwise false.</param>
        void SetState_Thickened(
            [MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Sets the owner part ID.
        /// </summary>
        /// <param name="argValue">The part ID.</param>
        void SetState_OwnerPartId(
            int argValue);

        /// <summary>
        /// Sets the owner part display mode.
        /// </summary>
        /// <param name="argValue">The display mode.</param>
        void SetState_OwnerPartDisplayMode(
            byte argValue);

        /// <summary>
        /// Sets the live highlight value for the bus.
        /// </summary>
        /// <param name="argValue">The live highlight value.</param>
        void SetState_LiveHighlightValue(
            [MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Sets the error kind for the bus.
        /// </summary>
        /// <param name="argValue">The error kind.</param>
        void SetState_ErrorKind(
            TErrorKind argValue);

        /// <summary>
        /// Sets the error color for the bus.
        /// </summary>
        /// <param name="argValue">The error color.</param>
        void SetState_ErrorColor(
            uint argValue);

        /// <summary>
        /// Sets whether the bus should display an error.
        /// </summary>
        /// <param name="argValue">True to display an error, otherwise false.</param>
        void SetState_DisplayError(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the error string for the bus.
        /// </summary>
        /// <param name="argValue">The error string.</param>
        void SetState_ErrorString(
            [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Sets whether the bus is compilation masked.
        /// </summary>
        /// <param name="argValue">True to mask, otherwise false.</param>
        void SetState_CompilationMasked(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the selection memory flags for the bus.
        /// </summary>
        /// <param name="argValue">The selection memory flags.</param>
        void SetState_SelectionMemoryFlags(
            byte argValue);

        /// <summary>
        /// Sets whether the bus is in selection memory at a specific index.
        /// </summary>
        /// <param name="argMemoryIndex">The memory index.</param>
        /// <param name="argValue">True to add to memory, otherwise false.</param>
        void SetState_InSelectionMemory(
            int argMemoryIndex,
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Enables or disables adding to hot spots for the bus.
        /// </summary>
        /// <param name="argValue">True to enable, otherwise false.</param>
        void SetState_EnableAddToHotSpots(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the union index for the bus.
        /// </summary>
        /// <param name="argValue">The union index.</param>
        void SetState_UnionIndex(
            int argValue);

        /// <summary>
        /// Sets whether the bus is graphically locked.
        /// </summary>
        /// <param name="argValue">True to lock, otherwise false.</param>
        void SetState_GraphicallyLocked(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        // --- Miscellaneous Methods ---
        
        /// <summary>
        /// Checks if changes affect the owner container.
        /// </summary>
        /// <returns>True if changes affect the owner container, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        /// <summary>
        /// Gets the disable status of the bus.
        /// </summary>
        /// <returns>True if disabled, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        /// <summary>
        /// This member has no parameters and no return value. The interface is IUnknown-based, so
        /// COM binds every method to a vtable slot by its place in declaration order, counting the
        /// inherited interfaces' methods first. Moving, removing or inserting a member anywhere
        /// here shifts every later slot, and native callers would then reach the wrong method.
        /// </summary>
        void SetState_xSizeySize();

        /// <summary>
        /// Sets drawing enabled state for the bus.
        /// </summary>
        /// <param name="argB">True to enable, otherwise false.</param>
        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Gets the own bounding rectangle for the bus.
        /// </summary>
        /// <returns>The own bounding rectangle.</returns>
        TCoordRect GetState_OwnBoundingRectangle();

        /// <summary>
        /// Checks if the bus has its own bounding rectangle.
        /// </summary>
        /// <returns>True if it has its own bounding rectangle, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        /// <summary>
        /// Invalidates the graphical display of the bus.
        /// </summary>
        void GraphicallyInvalidate();

        /// <summary>
        /// Gets the location as a string for the bus.
        /// </summary>
        /// <returns>The location string.</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        /// <summary>
        /// Gets the center location of the bus.
        /// </summary>
        /// <returns>The center location of the bus.</returns>
        TLocation GetState_CenterLocation();

        /// <summary>
        /// Resets error fields for the bus.
        /// </summary>
        void ResetErrorFields();

        /// <summary>
        /// Rotates the bus by 90 degrees at a specified location.
        /// </summary>
        /// <param name="argCenter">The center of rotation.</param>
        /// <param name="arg">The rotation by 90 degrees type.</param>
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);

        /// <summary>
        /// Moves the bus by a specified offset.
        /// </summary>
        /// <param name="argX">The x-coordinate offset.</param>
        /// <param name="argY">The y-coordinate offset.</param>
        void MoveByXY(int argX, int argY);

        /// <summary>
        /// Moves the bus to a specific location.
        /// </summary>
        /// <param name="argX">The x-coordinate.</param>
        /// <param name="argY">The y-coordinate.</param>
        void MoveToXY(int argX, int argY);

        /// <summary>
        /// Mirrors the bus.
        /// </summary>
        /// <param name="argxis">The axis of mirroring.</param>
        void Mirror(TLocation argxis);

        /// <summary>
        /// Sets the state of the bus from a parameter string.
        /// </summary>
        /// <param name="argParameters">The parameter string.</param>
        /// <returns>True if successful, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters(
            [MarshalAs(UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// Initiates the placement process for the bus.
        /// </summary>
        /// <param name="argGraphicalObject">The graphical object associated with the bus.</param>
        void InitiatePlacementProcess(
            [In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        /// <summary>
        /// Finalizes the placement process for the bus.
        /// </summary>
        /// <param name="argGraphicalObject">The graphical object associated with the bus.</param>
        void FinalizePlacementProcess(
            [In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        /// <summary>
        /// Sets the selection flag for the bus.
        /// </summary>
        /// <param name="argB">True to set as selected, otherwise false.</param>
        void SetState_SelectionFlag(
            [MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Sets the selection state of the bus with hit location.
        /// </summary>
        /// <param name="argValue">True to select, otherwise false.</param>
        /// <param name="argLocation">The location of the hit.</param>
        void SetSelectionWithHitLocation(
            [MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);

        /// <summary>
        /// Shifts the position of the bus by a specified offset.
        /// </summary>
        /// <param name="argX">The x-coordinate offset.</param>
        /// <param name="argY">The y-coordinate offset.</param>
        void ShiftPositionByXY(int argX, int argY);

        /// <summary>
        /// Updates highlighted spots for the bus.
        /// </summary>
        void UpdateHighlightedSpots();

        /// <summary>
        /// Checks if wires can be dragged.
        /// </summary>
        /// <returns>True if wires can be dragged, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();

        /// <summary>
        /// Checks if the object is classified as a bus.
        /// </summary>
        /// <returns>True if it is a bus, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();

        /// <summary>
        /// Marks the font entry in the font table for the bus.
        /// </summary>
        void MarkFontEntryInFontTable();

        /// <summary>
        /// Marks the style entry in the style table for the bus.
        /// </summary>
        void MarkStyleEntryInStyleTable();

        /// <summary>
        /// Handles actions after undo or redo for placement.
        /// </summary>
        void AfterUndoRedoPlace();

        /// <summary>
        /// Handles actions after undo or redo for modification.
        /// </summary>
        void AfterUndoRedoModify();

        /// <summary>
        /// Handles actions after undo or redo for deletion.
        /// </summary>
        void AfterUndoRedoDelete();

        /// <summary>
        /// Checks if the bus can be deleted.
        /// </summary>
        /// <returns>True if it can be deleted, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDelete();

        /// <summary>
        /// Imports bus data from the user within a physical document context.
        /// </summary>
        /// <returns>True if import is successful, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();

        /// <summary>
        /// Checks if the bus is editable in a physical document.
        /// </summary>
        /// <returns>True if it is editable, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();

        /// <summary>
        /// Invalidates the bounding rectangle of the bus.
        /// </summary>
        /// <param name="argWithChildren">Indicates whether to invalidate child objects.</param>
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        /// <summary>
        /// Get a hash string that is calculated based on object attributes
        /// </summary>
        /// <returns>The calculated hash string value</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// Pushes the owner container onto the container stack.
        /// </summary>
        void PushOwnerContainer();

        /// <summary>
        /// Pops the owner container from the container stack.
        /// </summary>
        /// <returns>Returns true if the container could be successfully popped from the stack</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        // --- Size (TSize) Related Methods --- 

        /// <summary>
        /// Sets the line width of the wire.
        /// </summary>
        /// <param name="argValue">The line width to set.</param>
        void SetState_LineWidth(
            TSize argValue);

        /// <summary>
        /// Sets the line style of the wire.
        /// </summary>
        /// <param name="argValue">The line style to set.</param>
        void SetState_LineStyle(
            TLineStyle argValue);

        /// <summary>
        /// Sets whether the wire is solid or not.
        /// </summary>
        /// <param name="argValue">True to make it solid, otherwise false.</param>
        void SetState_IsSolid(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the transparency state of the wire.
        /// </summary>
        /// <param name="argValue">True to make it transparent, otherwise false.</param>
        void SetState_Transparent(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the index of the selected vertex.
        /// </summary>
        /// <param name="argValue">The index of the selected vertex.</param>
        void SetState_SelectedVertexIndex(
            int argValue);

        /// <summary>
        /// Sets the location of a vertex at a specific index.
        /// </summary>
        /// <param name="argi">The index of the vertex.</param>
        /// <param name="argLocation">The location to set.</param>
        void SetState_Vertex(
            int argi, TLocation argLocation);

        /// <summary>
        /// Sets the number of vertices.
        /// </summary>
        /// <param name="argValue">The number of vertices.</param>
        void SetState_VerticesCount(
            int argValue);

        // --- Size (TSize) Related Methods --- 

        /// <summary>
        /// Gets the line width of the wire.
        /// </summary>
        /// <returns>The line width of the wire.</returns>
        TSize GetState_LineWidth();

        /// <summary>
        /// Gets the line style of the wire.
        /// </summary>
        /// <returns>The line style of the wire.</returns>
        TLineStyle GetState_LineStyle();

        /// <summary>
        /// Checks if the wire is solid.
        /// </summary>
        /// <returns>True if the wire is solid, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();

        /// <summary>
        /// Checks if the wire is transparent.
        /// </summary>
        /// <returns>True if transparent, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();

        /// <summary>
        /// Gets the index of the selected vertex.
        /// </summary>
        /// <returns>The index of the selected vertex.</returns>
        int GetState_SelectedVertexIndex();

        /// <summary>
        /// Gets the location of a vertex at a specific index.
        /// </summary>
        /// <param name="argi">The index of the vertex.</param>
        /// <returns>The location of the vertex.</returns>
        TLocation GetState_Vertex(int argi);

        /// <summary>
        /// Gets the number of vertices.
        /// </summary>
        /// <returns>The number of vertices.</returns>
        int GetState_VerticesCount();

        /// <summary>
        /// Gets the second selected vertex index.
        /// </summary>
        /// <returns>The index of the second selected vertex.</returns>
        int GetState_SelectedVertexIndex2();

        /// <summary>
        /// Checks if currently editing the wire.
        /// </summary>
        /// <returns>True if editing, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditing();

        /// <summary>
        /// Sets the editing state of the wire.
        /// </summary>
        /// <param name="argState">The editing state.</param>
        void SetState_IsEditing(
            [MarshalAs(UnmanagedType.I1)] bool argState);

        /// <summary>
        /// Inserts a new vertex at the specified index.
        /// </summary>
        /// <param name="argIndex">The index to insert the vertex at.</param>
        /// <returns>True if the vertex was successfully inserted, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool InsertVertex(int argIndex);

        /// <summary>
        /// Removes the vertex at the specified index.
        /// </summary>
        /// <param name="argIndex">The index of the vertex to remove.</param>
        /// <returns>True if the vertex was successfully removed, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveVertex(ref int argIndex);

        /// <summary>
        /// Checks if the vertices are the same as another polygon.
        /// </summary>
        /// <param name="argP">The other polygon to compare.</param>
        /// <returns>True if the vertices are the same, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SameVerticesAs(
            [MarshalAs(UnmanagedType.Interface)] IPolygon argP);

        /// <summary>
        /// Checks if the vertices are the same as another polygon, reversed.
        /// </summary>
        /// <param name="argP">The other polygon to compare.</param>
        /// <returns>True if the vertices are the same, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SameVerticesAs_Reverse(
            [MarshalAs(UnmanagedType.Interface)] IPolygon argP);

        /// <summary>
        /// Checks if the vertices match another polygon.
        /// </summary>
        /// <param name="argP">The other polygon to compare.</param>
        /// <returns>True if the vertices match, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool VerticesMatch(
            [MarshalAs(UnmanagedType.Interface)] IPolygon argP);

        /// <summary>
        /// Reverses the order of the vertices.
        /// </summary>
        void ReverseVertices();

        /// <summary>
        /// Clears all vertices.
        /// </summary>
        void ClearAllVertices();

        /// <summary>
        /// Clears redundant vertices.
        /// </summary>
        /// <returns>True if any redundant vertices were removed, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ClearRedundantVertices();

        /// <summary>
        /// Checks the selected vertex state.
        /// </summary>
        void CheckSelectedVertex();

        /// <summary>
        /// Determines if a hit location is on a segment.
        /// </summary>
        /// <param name="argHitLocation">The hit location.</param>
        /// <param name="argTolerance">The tolerance for hitting.</param>
        /// <returns>The index of the hit segment, otherwise -1.</returns>
        int GetState_HitSegment(TLocation argHitLocation, int argTolerance);

        /// <summary>
        /// Determines if a hit location is on a vertex.
        /// </summary>
        /// <param name="argHitLocation">The hit location.</param>
        /// <param name="argHitSegment">The hit segment, if applicable.</param>
        /// <returns>The index of the hit vertex, otherwise -1.</returns>
        int GetState_HitVertex(TLocation argHitLocation, int argHitSegment);

        /// <summary>
        /// Imports a vertex from the user input.
        /// </summary>
        /// <param name="argVertexIndex">The index of the vertex.</param>
        /// <returns>True if the import is successful, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Vertex(int argVertexIndex);

        /// <summary>
        /// Imports a vertex from the user input in read-only mode.
        /// </summary>
        /// <returns>True if the import is successful, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_VertexReadOnly();

        /// <summary>
        /// Synchronizes the location count from the inner data.
        /// </summary>
        void SynchronizeLocationCountFromInner();

        /// <summary>
        /// Synchronizes the location count to the inner data.
        /// </summary>
        void SynchronizeLocationCountToInner();

        /// <summary>
        /// Checks if the wire is suitable for optimization.
        /// </summary>
        /// <returns>True if suitable for optimization, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSuitableForOptimization();

        /// <summary>
        /// Sets the auto-wire state.
        /// </summary>
        /// <param name="argValue">True to enable auto-wire, otherwise false.</param>
        void SetState_AutoWire([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the editing end point state.
        /// </summary>
        /// <param name="argValue">True to enable editing end point, otherwise false.</param>
        void SetState_EditingEndPoint([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Sets the underline color for the wire.
        /// </summary>
        /// <param name="argValue">The underline color.</param>
        void SetState_UnderlineColor(uint argValue);

        /// <summary>
        /// Sets the compilation mask state for a specific segment.
        /// </summary>
        /// <param name="argIndex">The index of the segment.</param>
        /// <param name="argValue">True to mask the segment, otherwise false.</param>
        void SetState_CompilationMaskedSegment(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Gets the auto-wire state.
        /// </summary>
        /// <returns>True if auto-wire is enabled, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AutoWire();


        /// <summary>
        /// Gets the editing end point state.
        /// </summary>
        /// <returns>True if editing end point is enabled, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EditingEndPoint();

        /// <summary>
        /// Gets the array containing crossovers of the wire.
        /// </summary>
        /// <returns>The crossover array.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        ICrossOversArray GetState_CrossOversArray();

        /// <summary>
        /// Gets the underline color for the wire.
        /// </summary>
        /// <returns>The underline color.</returns>
        uint GetState_UnderlineColor();

        /// <summary>
        /// Gets the compilation mask state for a specific segment.
        /// </summary>
        /// <param name="argIndex">The index of the segment.</param>
        /// <returns>True if the segment is masked, otherwise false.</returns>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMaskedSegment(int argIndex);

        /// <summary>
        /// Orders the crossover array.
        /// </summary>
        void OrderCrossOverArray();

        /// <summary>
        /// Resets compilation masked segments.
        /// </summary>
        void ResetCompilationMaskedSegments();

        /// <summary>
        /// Gets the underline color used for drawing the wire.
        /// </summary>
        /// <returns>The underline color.</returns>
        uint GetState_UnderlineColorForDrawing();

        /// <summary>
        /// Sets the underline color used for drawing the wire.
        /// </summary>
        /// <param name="argValue">The underline color.</param>
        void SetState_UnderlineColorForDrawing(uint argValue);
    }
}
