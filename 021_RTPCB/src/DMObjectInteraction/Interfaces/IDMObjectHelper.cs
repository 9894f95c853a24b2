using System;
using RT_Workspace;

namespace DMObjectInteraction.Interfaces
{
    /// <summary>
    /// Helper operations on design model objects of the DXP Framework.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("5002F897-CF16-4B5D-B2D7-14096BBFCFB7")]
    public interface IDMObjectHelper
    {
        /// <summary>
        /// Sets the original implementation.
        /// </summary>
        /// <param name="argoriginalHelper">The member object.</param>
        void SetOriginalImplementation([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObjectHelper argoriginalHelper);

        /// <summary>
        /// Checks the object validity.
        /// </summary>
        /// <param name="argObject">The member object.</param>
        /// <returns>bool</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsValidForComparision([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Retrieves the location of the compared object 
        /// </summary>
        /// <param name="argObject">Current object.</param>
        /// <returns>Location</returns>
        rt_basic.TLocation GetLocation([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Count of members of the specified object.
        /// </summary>
        /// <param name="argObject">The object.</param>
        /// <returns>int.</returns>
        int MemberCount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Gets the member object.
        /// </summary>
        /// <param name="argObject">The member object.</param>
        /// <param name="argIndex">Index of the arg.</param>
        /// <returns>IDMObject.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDMObject GetMemberObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject, int argIndex);

        /// <summary>
        /// Checks if the object has schematic entity.
        /// </summary>
        /// <param name="argObject">The member object.</param>
        /// <returns>bool.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasSchEntity([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Gets the schematic entity object id 
        /// </summary>
        /// <param name="argObject">The member object.</param>
        /// <returns>TObjectId</returns>
        Rt_Schematic.TObjectId SchEntity_ObjectId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Gets the schematic entity identifier string.
        /// </summary>
        /// <param name="argObject">The member object.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SchEntity_IdentifierString([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Checks if the schematic entity object is a graphical one.
        /// </summary>
        /// <param name="argObject">The object.</param>
        /// <returns>bool.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SchEntity_IsGraphicalObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Checks if the schematic entity object is a polygon one.
        /// </summary>
        /// <param name="argObject">The object.</param>
        /// <returns>bool.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SchEntity_IsPolygonObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Checks if the schematic entity object is a polyline one.
        /// </summary>
        /// <param name="argObject">The object.</param>
        /// <returns><c>true</c> if the specified argument object is a polyline object, <c>false</c> otherwise.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SchEntity_IsPolyLine([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Checks if the object has Pcb entity.
        /// </summary>
        /// <param name="argObject">The member object.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasPcbEntity([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Checks if the object was selected.
        /// </summary>
        /// <param name="argProject">The proj.</param>
        /// <param name="argObject">The member object.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool WasSelected([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IProject argProject, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Gets the number of polyline schematic entity vertices.
        /// </summary>
        /// <param name="argObject">The object.</param>
        /// <returns>System.Int32.</returns>
        int PolyLineSchEntity_VerticesCount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Gets the polyline schematic entity Vertices at.
        /// </summary>
        /// <param name="argObject">The object.</param>
        /// <param name="argVertexIndex">Index of the arg vertex.</param>
        /// <returns>TVertex.</returns>
        rt_basic.TLocation PolyLineSchEntity_Vertex([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject, int argVertexIndex);

        /// <summary>
        /// Parameters the is system parameter.
        /// </summary>
        /// <param name="argParameter">The arg parameter.</param>
        /// <returns>bool.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Parameter_IsSystemParameter([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameter argParameter);

        /// <summary>
        /// Parameters the build full name.
        /// </summary>
        /// <param name="argParameter">The arg parameter.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Parameter_BuildFullName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameter argParameter);

        /// <summary>
        /// Parameters the is variedest values equals.
        /// </summary>
        /// <param name="argParameter1">The arg parameter1.</param>
        /// <param name="argParameter2">The arg parameter2.</param>
        /// <returns>bool.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Parameter_IsVariedValuesEquals([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameter argParameter1, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameter argParameter2);

        /// <summary>
        /// Counts the number of Document object clusters.
        /// </summary>
        /// <param name="argDocument">The document.</param>
        /// <returns>System.Int32.</returns>
        int Document_ClassClusterCount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Document objects clusters.
        /// </summary>
        /// <param name="argDocument">The document.</param>
        /// <param name="argClusterIndex">Index of the arg cluster.</param>
        /// <returns>IObjectClassCluster.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IObjectClassCluster Document_ClassClusters([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, int argClusterIndex);

        /// <summary>
        /// Documents the reset.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        void Document_Reset([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Documents the compile.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        void Document_Compile([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Documents the elaborate.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        void Document_Elaborate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Documents the reset compile elaborate.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        void Document_ResetCompileElaborate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Documents the is device sheet.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>bool.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Document_IsDeviceSheet([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Documents the set physical room name.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <param name="argValue">The arg value.</param>
        void Document_SetPhysicalRoomName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Documents the get designator path.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Document_GetDesignatorPath_AsNames([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Documents the matching variant component list create.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        void Document_MatchingVariantComponentList_Create([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Documents the matching variant component list clear.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        void Document_MatchingVariantComponentList_Clear([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Determines whether the specified argument 1 is Document file less editing.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Document_IsFileLessEditing([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Parts the get unique identifier name.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Part_GetUniqueIdName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart);

        /// <summary>
        /// Parts the set unique identifier name.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetUniqueIdName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Parts the set unique identifier path.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetUniqueIdPath([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Determines whether the specified argument has unique id.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Part_HasUniqueId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart);

        /// <summary>
        /// Parts the set designator locked.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetDesignatorLocked([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Parts the set part identifier locked.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetPartIdLocked([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Parts the set old designator.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetOldDesignator([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Parts the set new designator.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetNewDesignator([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Parts the set old physical designator.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetOldPhysicalDesignator([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Parts the set calculated designator.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetCalculatedDesignator([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Parts the set has designator record.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetHasDesignatorRecord([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Parts the old has designator record.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Part_OldHasDesignatorRecord([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart);
        /// <summary>
        /// Parts the set old has designator record.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetOldHasDesignatorRecord([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Parts the set logical designator.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argValue">The arg value.</param>
        void Part_SetLogicalDesignator([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// Parts the set band identifier.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argBandId">The arg band id.</param>
        void Part_SetBandId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart, int argBandId);

        /// <summary>
        /// Parts the get model changes.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>UpdateOptions.Interfaces.IModelChanges.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        UpdateOptions.Interfaces.IModelChanges Part_GetModelChanges([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart);

        /// <summary>
        /// Parts the get lib pt update options.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>UpdateOptions.Interfaces.ILibraryUpdatePartOptions.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        UpdateOptions.Interfaces.ILibraryUpdatePartOptions Part_GetLibraryUpdatePartOptions([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart);

        /// <summary>
        /// Parts the update library paths, delete lib part.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <param name="argNewLibFullIdentifier">New name of the arg lib full identifier.</param>
        /// <param name="argNewDesignItemID">New name of the arg design item identifier.</param>
        /// <param name="argNewSymbolLibraryPath">The new arg symbol library path.</param>
        /// <param name="argNewSymbolReference">The new arg symbol reference.</param>
        /// <param name="argNewLifeCycleState">New state of the arg life cycle.</param>
        /// <param name="argNewFootprint">The new arg footprint.</param>
        void Part_UpdateLibraryOptionsAndDeleteLibPart([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNewLibFullIdentifier,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNewDesignItemID,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNewSymbolLibraryPath,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNewSymbolReference,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNewLifeCycleState,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argNewFootprint);

        /// <summary>
        /// Parts the schematic entity simple calculated string.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Part_SchEntity_SimpleCalculatedString([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart);

        /// <summary>
        /// Part properties the get capabilities by device name.
        /// </summary>
        /// <param name="argPartProperties">The arg part properties.</param>
        /// <param name="argCapabilities">The arg capabilities.</param>
        void PartProperties_GetCapabilitiesByDeviceName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPartProperties argPartProperties, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICapabilityList argCapabilities);

        /// <summary>
        /// Components the physical components clear.
        /// </summary>
        /// <param name="argComponent">The arg component.</param>
        void Component_PhysicalComponentsClear([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponent argComponent);

        /// <summary>
        /// Components the physical components add.
        /// </summary>
        /// <param name="argComponent">The arg component.</param>
        /// <param name="argPhysicalComponent">The arg physical component.</param>
        void Component_PhysicalComponentsAdd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponent argComponent, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponent argPhysicalComponent);

        /// <summary>
        /// Sets the identifier of the given net item to argValue. Both arguments are input-only,
        /// and the value crosses the COM boundary as a BSTR, so the implementation receives its own
        /// string rather than a reference into managed memory. Like every member of this
        /// IUnknown-based interface, it keeps its place in the vtable by declaration order. Moving,
        /// inserting or removing it shifts every later slot and breaks callers that were built
        /// against the current layout.
        /// </summary>
        void NetItem_SetId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetItem argNetItem, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Nets the item full net name.
        /// </summary>
        /// <param name="argNetItem">The arg net item.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string NetItem_FullNetName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetItem argNetItem);

        /// <summary>
        /// Rules the get defined by logical document.
        /// </summary>
        /// <param name="argRule">The arg rule.</param>
        /// <returns><c>true</c> if [is rule defined by logical document] [the specified arg rule]; otherwise, <c>false</c>.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Rule_GetDefinedByLogicalDocument([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IRule argRule);

        /// <summary>
        /// Rules the set defined by logical document.
        /// </summary>
        /// <param name="argRule">The arg rule.</param>
        /// <param name="argValue">if set to <c>true</c> [arg value].</param>
        void Rule_SetDefinedByLogicalDocument([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IRule argRule, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Objects the class get member object.
        /// </summary>
        /// <param name="argObjectClass">The arg object class.</param>
        /// <param name="argIndex">Index of the arg.</param>
        /// <returns>IDMObject.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDMObject ObjectClass_GetMemberObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IObjectClass argObjectClass, int argIndex);

        /// <summary>
        /// Classes the cluster get member object.
        /// </summary>
        /// <param name="argClassCluster">The arg class cluster.</param>
        /// <param name="argMemberKind">Kind of the arg member.</param>
        /// <param name="argIndex">Index of the arg.</param>
        /// <returns>IDMObject.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDMObject ClassCluster_GetMemberObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IObjectClassCluster argClassCluster, TPCBClassMemberKind argMemberKind, int argIndex);

        /// <summary>
        /// Classes the cluster same as.
        /// </summary>
        /// <param name="argClassCluster1">The arg class cluster1.</param>
        /// <param name="argClassCluster2">The arg class cluster2.</param>
        /// <returns>bool.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ClassCluster_SameAs([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IObjectClassCluster argClassCluster1, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IObjectClassCluster argClassCluster2);

        /// <summary>
        /// Externals the object kind.
        /// </summary>
        /// <param name="argExternalObject">The arg external object.</param>
        /// <returns>TExternalObjectKind.</returns>
        int ExternalObject_Kind([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argExternalObject);

        /// <summary>
        /// Externals the object bounding rectangle.
        /// </summary>
        /// <param name="argExternalObject">The arg external object.</param>
        /// <returns>TRectangle.</returns>
        IntPtr ExternalObject_BoundingRectangle([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argExternalObject);

        /// <summary>
        /// Externals the object hash.
        /// </summary>
        /// <param name="argExternalObject">The arg external object.</param>
        /// <returns>Int32.</returns>
        int ExternalObject_Hash([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argExternalObject);

        /// <summary>
        /// Externals the object identifier.
        /// </summary>
        /// <param name="argExternalObject">The arg external object.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ExternalObject_Identifier([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argExternalObject);

        /// <summary>
        /// Externals the object xstended description.
        /// </summary>
        /// <param name="argExternalObject">The arg external object.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ExternalObject_ExtendedDescription([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argExternalObject);

        /// <summary>
        /// Externals the object layer.
        /// </summary>
        /// <param name="argExternalObject">The arg external object.</param>
        /// <returns>TLayer.</returns>
        int ExternalObject_Layer([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argExternalObject);

        /// <summary>
        /// Externals the object move by.
        /// </summary>
        /// <param name="argExternalObject">The arg external object.</param>
        /// <param name="argDeltaX">The arg delta x.</param>
        /// <param name="argDeltaY">The arg delta y.</param>
        void ExternalObject_MoveBy([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argExternalObject, int argDeltaX, int argDeltaY);
        /// <summary>
        /// Externals the object add grouped sch object.
        /// </summary>
        /// <param name="argExternalObject">The arg external object.</param>
        /// <param name="argSchObject">The arg sch object.</param>
        void ExternalObject_AddGroupedSchObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argExternalObject, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IWrapper argSchObject);

        /// <summary>
        /// Externals the object create.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>IWrapper.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IWrapper ExternalObject_Create([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Gets the sch external objects.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <param name="argExternalObjects">The arg external objects.</param>
        void GetSchExternalObjects([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argExternalObjects);

        /// <summary>
        /// Gets the PCB external objects.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <param name="argExternalObjects">The arg external objects.</param>
        void GetPcbExternalObjects([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argExternalObjects);

        /// <summary>
        /// Gets the sch lib hashed objects.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <param name="argHashedObjects">The arg hashed objects.</param>
        void GetSchLibHashedObjects([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argHashedObjects);

        /// <summary>
        /// Gets the PCB lib hashed objects.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <param name="argHashedObjects">The arg hashed objects.</param>
        void GetPcbLibHashedObjects([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] rt_basic.IInterfaceList argHashedObjects);

        /// <summary>
        /// Systems the design object unique identifier name.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SystemDesignObject_UniqueIdName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SystemDesign.ECO.IDM_SystemDesignObject argObject);

        /// <summary>
        /// Systems the design document module count.
        /// </summary>
        /// <param name="argSystemDesignDocument">The arg system design document.</param>
        /// <returns>System.Int32.</returns>
        int SystemDesignDocument_ModuleCount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argSystemDesignDocument);

        /// <summary>
        /// Systems the design document modules.
        /// </summary>
        /// <param name="argSystemDesignDocument">The arg system design document.</param>
        /// <param name="argModuleIndex">Index of the arg module.</param>
        /// <returns>IDM_SystemDesignModule.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SystemDesign.ECO.IDM_SystemDesignModule SystemDesignDocument_Modules([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argSystemDesignDocument, int argModuleIndex);

        /// <summary>
        /// Systems the design module part count.
        /// </summary>
        /// <param name="argModule">The arg module.</param>
        /// <returns>System.Int32.</returns>
        int SystemDesignModule_PartCount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SystemDesign.ECO.IDM_SystemDesignModule argModule);

        /// <summary>
        /// Systems the design module parts.
        /// </summary>
        /// <param name="argModule">The arg module.</param>
        /// <param name="argPartIndex">Index of the arg part.</param>
        /// <returns>IPart.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPart SystemDesignModule_Parts([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SystemDesign.ECO.IDM_SystemDesignModule argModule, int argPartIndex);

        /// <summary>
        /// Systems the design module entry is system.
        /// </summary>
        /// <param name="argEntry">The arg entry.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SystemDesignModuleEntry_IsSystem([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SystemDesign.ECO.IDM_SystemDesignModuleEntry argEntry);

        /// <summary>
        /// Systems the design module entry component.
        /// </summary>
        /// <param name="argEntry">The arg entry.</param>
        /// <returns>IComponent.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IComponent SystemDesignModuleEntry_Component([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SystemDesign.ECO.IDM_SystemDesignModuleEntry argEntry);

        /// <summary>
        /// Designators the is in external net.
        /// </summary>
        /// <param name="argPin">The arg pin.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSdPinInExternalNet([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPin argPin);

        /// <summary>
        /// Designators the get external net name.
        /// </summary>
        /// <param name="argPin">The arg pin.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetSdPinExternalNetName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPin argPin);

        /// <summary>
        /// Systems the design functional block title.
        /// </summary>
        /// <param name="argBlock">The arg block.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SdFunctionalBlock_Title([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SystemDesign.ECO.IDM_SystemDesignObject argBlock);

        /// <summary>
        /// Systems the design functional block source.
        /// </summary>
        /// <param name="argBlock">The arg block.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string SdFunctionalBlock_Source([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SystemDesign.ECO.IDM_SystemDesignObject argBlock);

        /// <summary>
        /// Gets the comparison options.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <param name="argObjectId">The arg object id.</param>
        /// <returns>Comparators.Interfaces.IComparisonOption.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Comparators.Interfaces.IComparisonOption GetComparisonOptions([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IProject argProject, TWorkspaceObjectId argObjectId);

        /// <summary>
        /// Determines whether the specified argument object is hashed object.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns><c>true</c> if the specified argument object is hashed object; otherwise, <c>false</c>.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHashedObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the object bounding rectangle.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>TRectangle.</returns>
        IntPtr HashedObject_BoundingRectangle([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the object kind.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>System.Int32.</returns>
        int HashedObject_Kind([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the object count of contained objects.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>System.Int32.</returns>
        int HashedObject_ContainedObjectCount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the object contained objects at.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <param name="argIndex">Index of the arg.</param>
        /// <returns>IDMObject.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDMObject HashedObject_ContainedObjects([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject, int argIndex);

        /// <summary>
        /// Hasheds the object identifier.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string HashedObject_Identifier([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the object description.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string HashedObject_Description([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the object hash total.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>System.Int32.</returns>
        int HashedObject_Hash_Total([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Determines whether the specified argument object is hashed PCB object.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns><c>true</c> if the specified argument object is hashed PCB object; otherwise, <c>false</c>.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHashedPcbObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the PCB object fill object content parameters.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        void HashedPcbObject_FillObjectContentParameters([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the PCB object PCB parameter count.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>System.Int32.</returns>
        int HashedPcbObject_PcbParameterCount([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Hasheds the PCB object PCB parameter name.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <param name="argParameterIndex">Index of the arg parameter.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string HashedPcbObject_PcbParameterName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject, int argParameterIndex);

        /// <summary>
        /// Hasheds the PCB object PCB parameter value.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <param name="argParameterIndex">Index of the arg parameter.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string HashedPcbObject_PcbParameterValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject, int argParameterIndex);

        /// <summary>
        /// Gets the image index from schematic object.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>System.Int32.</returns>
        int GetImageIndexFromSchematicObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Schematics the entity display unit.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>Rt_Schematic.TUnit.</returns>
        Rt_Schematic.TUnit SchEntityDisplayUnit([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Clones the object.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>IDMObject.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDMObject CloneObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Destroys the object.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        void DestroyObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ref IDMObject argObject);

        /// <summary>
        /// Parameters the changes.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns>IParameterChanges.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IParameterChanges ParameterChanges([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Brings the differences panel to front.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        void BringDifferencesPanelToFront([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IProject argProject);
        /// <summary>
        /// Creates the differences panel.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <returns>Rt_TreeListAdapter.ITree.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_TreeListAdapter.ITree GetProjectTreeViewDifferences([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IProject argProject);

        /// <summary>
        /// Checks if the sheet symbol is part of a multi-chennel project.
        /// </summary>
        /// <param name="argSheetSymbol">The arg sheet symbol.</param>
        /// <returns><c>true</c> if [is multi chanel expansion] [the specified arg sheet symbol]; otherwise, <c>false</c>.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SheetSymbol_IsMultiChannelExpansion([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.ISheetSymbol argSheetSymbol);

        /// <summary>
        /// Checks if the object is a diagram pin.
        /// </summary>
        /// <param name="argObject">The arg object.</param>
        /// <returns><c>true</c> if the specified argument object is diagram pin; otherwise, <c>false</c>.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsDiagramPin([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);
        /// <summary>
        /// Project modifieds level.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <param name="argModificationKind">Kind of the arg modification.</param>
        /// <returns>Return Type: int32</returns>
        IntPtr Project_GetModificationLevel([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject, TModificationKind argModificationKind);

        /// <summary>
        /// Determines whether the object is a parameter variation.
        /// </summary>
        /// <param name="argObject">The object or interface to test.</param>
        /// <returns><c>true</c> if the specified object is a parameter variation; otherwise, <c>false</c>.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsParameterVariation([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Systems the design document find owner module.
        /// </summary>
        /// <param name="argSdDocument">The arg sd document.</param>
        /// <param name="argObject">The arg object.</param>
        /// <returns>IDM_SystemDesignModule.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SystemDesign.ECO.IDM_SystemDesignModule FindOwnerModule([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argSdDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDMObject argObject);

        /// <summary>
        /// Checks if the room has componentClass.
        /// </summary>
        /// <param name="argRoom">The arg room.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Room_HasComponentClass([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IRoom argRoom);

        /// <summary>
        /// Gets the Room class id.
        /// </summary>
        /// <param name="argRoom">The arg room.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Room_ComponentClassId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IRoom argRoom);

        /// <summary>
        /// Gets the document physical document index.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.Int32.</returns>
        int Document_PhysicalDocumentIndex([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Violations the manager contains violations greater than or equal to level.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <param name="argErrorLevel">The arg error level.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ViolationManager_ContainsViolationsGreaterThanOrEqualToLevel([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject, RT_ClientServerInterface.TErrorLevel argErrorLevel);

        /// <summary>
        /// Violations the manager export to messages panel.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <param name="argShowMessagePanel">if set to <c>true</c> [arg show message panel].</param>
        void ViolationManager_ExportToMessagesPanel([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argShowMessagePanel);

        /// <summary>
        /// Projects the compile update panel views.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        void Project_Compile_UpdatePanelViews([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject);
        /// <summary>
        /// Projects the compile if needed.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <param name="argDocument">The arg document.</param>
        void Project_CompileIfNeeded([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDocument argDocument);

        /// <summary>
        /// Projects the begin update.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        void Project_BeginUpdate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject);
        /// <summary>
        /// Projects the end update.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        void Project_EndUpdate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject);

        /// <summary>
        /// Gets the parameter variab new name of the variant value.
        /// </summary>
        /// <param name="argParameterVariation">The arg parameter variation.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ParameterVariation_NewVariantValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameterVariation argParameterVariation);

        /// <summary>
        /// Parameters the variation set new variant value.
        /// </summary>
        /// <param name="argParameterVariation">The arg parameter variation.</param>
        /// <param name="argValue">The arg value.</param>
        void ParameterVariation_SetNewVariantValue([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameterVariation argParameterVariation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Gets the parameter variab new name of the parameter.
        /// </summary>
        /// <param name="argParameterVariation">The arg parameter variation.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ParameterVariation_NewParameterName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameterVariation argParameterVariation);

        /// <summary>
        /// Sets the parameter variation new name of the parameter.
        /// </summary>
        /// <param name="argParameterVariation">The arg parameter variation.</param>
        /// <param name="argValue">The arg value.</param>
        void ParameterVariation_SetNewParameterName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IParameterVariation argParameterVariation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Gets the net item SCH entity part pin swap identifier.
        /// </summary>
        /// <param name="argNetItem">The arg net item.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string NetItemSchEntity_PartPinSwapId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetItem argNetItem);

        /// <summary>
        /// Creates the net.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>INet.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        INet CreateNet([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);
        /// <summary>
        /// Nets the set override net name.
        /// </summary>
        /// <param name="argNet">The arg net.</param>
        /// <param name="argValue">The arg value.</param>
        void Net_SetOverrideNetName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INet argNet, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Schematics the multi arrangment get MBA components.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <param name="argSuperAssId">The arg super ass identifier.</param>
        /// <returns>rt_basic.IInterfaceList.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        rt_basic.IInterfaceList GetMbaComponents([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argSuperAssId);

        /// <summary>
        /// Projects the get implementation document by index.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <param name="argIndex">Index of the arg.</param>
        /// <returns>RT_Workspace.IDocument.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDocument Project_GetImplementationDocumentByIndex([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IProject argProject, int argIndex);

        /// <summary>
        /// Projects the add as logical document.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <param name="argDocumentPath">The arg document path.</param>
        /// <returns>RT_Workspace.IDocument.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IDocument Project_AddAsLogicalDocument([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IProject argProject, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argDocumentPath);

        /// <summary>
        /// Projects the is valid implementation document.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Project_IsValidImplementationDocument([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IProject argProject, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument);

        /// <summary>
        /// Componentclasses the room.
        /// </summary>
        /// <param name="argComponentClass">The arg component class.</param>
        /// <returns>RT_Workspace.IRoom.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IRoom ComponentClass_Room([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponentClass argComponentClass);

        /// <summary>
        /// Components the add configuration parameters.
        /// </summary>
        /// <param name="argComponent">The arg component.</param>
        void Component_AddConfigurationParameters([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponent argComponent);
        /// <summary>
        /// Gets the component model footprint.
        /// </summary>
        /// <param name="argComponent">The arg component.</param>
        /// <returns>RT_Workspace.IComponentImplementation.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IComponentImplementation Component_ModelFootprint([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponent argComponent);
        /// <summary>
        /// Get vault model component implementations the model data.
        /// </summary>
        /// <param name="argComponentImplementation">The arg component implementation.</param>
        /// <param name="argItemGUID">The arg item unique identifier.</param>
        /// <param name="argVaultGUID">The arg vault unique identifier.</param>
        /// <param name="argRevisionGUID">The arg revision unique identifier.</param>
        void ComponentImplementation_GetModelData([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponentImplementation argComponentImplementation, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string argItemGUID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string argVaultGUID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string argRevisionGUID);
        /// <summary>
        /// Vault model component implementations the is current.
        /// </summary>
        /// <param name="argComponentImplementation">The arg component implementation.</param>
        /// <param name="argValue">The arg value.</param>
        void ComponentImplementation_SetIsCurrent([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponentImplementation argComponentImplementation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Vault model component implementations the cross probe to model.
        /// </summary>
        /// <param name="argComponentImplementation">The arg component implementation.</param>
        /// <param name="argValue">The arg value.</param>
        void ComponentImplementation_SetCrossProbeToModel([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponentImplementation argComponentImplementation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Vault model component implementations the SCH handle.
        /// </summary>
        /// <param name="argComponentImplementation">The arg component implementation.</param>
        /// <param name="argSchImplementation">The arg SCH implementation.</param>
        void ComponentImplementation_SetSchHandle([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponentImplementation argComponentImplementation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchImplementation);
        /// <summary>
        /// Vault model component implementations the copy from.
        /// </summary>
        /// <param name="argOriginalImplementation">The arg original implementation.</param>
        /// <param name="argSchImplementation">The arg SCH implementation.</param>
        /// <param name="argClearSCHEntity">if set to <c>true</c> [arg clear SCH entity].</param>
        void ComponentImplementation_CopyFrom([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponentImplementation argOriginalImplementation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchImplementation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argClearSCHEntity);
        /// <summary>
        /// Vault model component implementations the replicate.
        /// </summary>
        /// <param name="argOriginalImplementation">The arg original implementation.</param>
        /// <param name="argDocument">The arg document.</param>
        /// <param name="argClearSCHEntity">if set to <c>true</c> [arg clear SCH entity].</param>
        /// <param name="argPart">The arg part.</param>
        /// <returns>RT_Workspace.IComponentImplementation.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IComponentImplementation ComponentImplementation_Replicate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponentImplementation argOriginalImplementation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argClearSCHEntity, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPart argPart);
        /// <summary>
        /// Vault model component implementations the addd file linn.
        /// </summary>
        /// <param name="argComponentImplementation">The arg component implementation.</param>
        /// <param name="argEntityName">Name of the arg entity.</param>
        /// <param name="argLocation">The arg location.</param>
        /// <param name="argFileKind">Kind of the arg file.</param>
        void ComponentImplementation_AddDataFileLink([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponentImplementation argComponentImplementation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argEntityName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argLocation, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argFileKind);

        /// <summary>
        /// Creates the component implementation.
        /// </summary>
        /// <param name="argComponent">The arg component.</param>
        /// <param name="argDescription">The arg description.</param>
        /// <param name="argUseCompLibrary">if set to <c>true</c> [arg use comp library].</param>
        /// <param name="argModelName">Name of the arg model.</param>
        /// <param name="argModelType">Type of the arg model.</param>
        /// <param name="argPortMap">The arg port map.</param>
        /// <param name="argIsCurrent">if set to <c>true</c> [arg is current].</param>
        /// <param name="argCrossProbeToModel">if set to <c>true</c> [arg cross probe to model].</param>
        /// <returns>RT_Workspace.IComponentImplementation.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IComponentImplementation CreateComponentImplementation([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IComponent argComponent, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argDescription, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argUseCompLibrary, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argModelName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argModelType, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argPortMap, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsCurrent, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argCrossProbeToModel);

        /// <summary>
        /// Gets the SheetSymbol library update part options.
        /// </summary>
        /// <param name="argSheetSymbol">The arg SheetSymbol.</param>
        /// <returns>UpdateOptions.Interfaces.ILibraryUpdatePartOptions.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        UpdateOptions.Interfaces.ILibraryUpdatePartOptions SheetSymbol_GetLibraryUpdatePartOptions([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.ISheetSymbol argSheetSymbol);
        /// <summary>
        /// Gives whether the directive IsNoERC is true.
        /// </summary>
        /// <param name="argDirective">The arg directive.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Directive_IsNoERC([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.INetItem argDirective);
        /// <summary>
        /// Gets the directive get directive data.
        /// </summary>
        /// <param name="argDirective">The arg directive.</param>
        /// <returns>Rt_Schematic.IDirectiveData.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.IDirectiveData Directive_GetDirectiveData([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetItem argDirective);
        /// <summary>
        /// Nets the item replicate.
        /// </summary>
        /// <param name="argNetItem">The arg net item.</param>
        /// <param name="argData">The arg data.</param>
        /// <returns>RT_Workspace.INetItem.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        INetItem NetItem_Replicate([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetItem argNetItem, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_Schematic.IDirectiveData argData);

        /// <summary>
        /// Nets the item destroy.
        /// </summary>
        /// <param name="argNetItem">The arg net item.</param>
        void NetItem_Destroy([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ref INetItem argNetItem);

        /// <summary>
        /// Documents the custom x zones.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.Int32.</returns>
        int Document_CustomXZones([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDocument argDocument);

        /// <summary>
        /// Documents the custom y zones.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.Int32.</returns>
        int Document_CustomYZones([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDocument argDocument);

        /// <summary>
        /// Documents the physical instance unique identifier path.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Document_PhysicalInstanceUniqueIdPath([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDocument argDocument);

        /// <summary>
        /// Documents the get physical document index.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.Int32.</returns>
        int Document_GetPhysicalDocumentIndex([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDocument argDocument);

        /// <summary>
        /// Documents the get physical sheet number.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Document_GetPhysicalSheetNumber([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDocument argDocument);

        /// <summary>
        /// Documents the get physical document number.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Document_GetPhysicalDocumentNumber([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDocument argDocument);

        /// <summary>
        /// Does the compile components only.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        void DoCompileComponentsOnly([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDocument argDocument);

        /// <summary>
        /// Parts the get band identifier.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>System.Int32.</returns>
        int Part_GetBandId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IPart argPart);

        /// <summary>
        /// Parts the old designator.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Part_GetOldDesignator([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IPart argPart);
        /// <summary>
        /// Parts the old physical designator.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>System.String.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string Part_GetOldPhysicalDesignator([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IPart argPart);
        /// <summary>
        /// Parts the get designator locked.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Part_GetNewDesignatorLocked([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IPart argPart);

        /// <summary>
        /// Parts the get has designator record.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Part_GetHasDesignatorRecord([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IPart argPart);

        /// <summary>
        /// Parts the get old has designator record.
        /// </summary>
        /// <param name="argPart">The arg part.</param>
        /// <returns>System.Boolean.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Part_GetOldHasDesignatorRecord([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IPart argPart);

        /// <summary>
        /// Documents the object do cross probe.
        /// </summary>
        /// <param name="argDMObject">The arg dm object.</param>
        void DMObject_DoCrossProbe([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IDMObject argDMObject);

        /// <summary>
        /// Gets the image index from document kind.
        /// </summary>
        /// <param name="argDocumentKind">Kind of the arg document.</param>
        /// <returns>System.Int32.</returns>
        int GetImageIndexFromDocumentKind([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argDocumentKind);

        /// <summary>
        /// Determines whether a cross reference was added to the project.
        /// </summary>
        /// <param name="argProject">The arg project.</param>
        /// <returns><c>true</c> if [is cross reference added to project] [the specified arg project]; otherwise, <c>false</c>.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsCrossRefAddedToProject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_Workspace.IProject argProject);

        /// <summary>
        /// Gets the link object.
        /// </summary>
        /// <param name="argDocument">The arg document.</param>
        /// <param name="argNetItem">The arg net item.</param>
        /// <returns>RT_Workspace.INetItem.</returns>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        INetItem GetLinkObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDocument argDocument, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] INetItem argNetItem);
    }
}
