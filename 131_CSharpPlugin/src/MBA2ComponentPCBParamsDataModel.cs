/*
 * Stores one component's PCB parameters, such as identifiers, designators, placement, layer,
 * library and vault references, kind and handle, in private fields. Each field is exposed through
 * a Get/Set pair required by IMBA_ComponentPCBParamsDataModel. Setters overwrite without any
 * validation, and getters return exactly what was last stored. The logical designator, PCB handle
 * and hierarchical path members carry BSTR marshalling attributes for calls through COM.
 */
using System.Runtime.InteropServices;
using F3Dutils;
using RT_Workspace;
using RT_MBA.DataModel;

namespace CSharpPlugin
{
	public class MBA2ComponentPCBParamsDataModel : IMBA_ComponentPCBParamsDataModel
	{
        #region Instance fields

        /// <summary>
        /// Every field starts at its type's default until its setter runs: null for strings, 0 for
        /// numbers, and the default value for TVecI2 and TComponentKind. A getter called before its
        /// setter returns that default rather than failing.
        /// </summary>
        private string componentID;

        private string designator;

        /// <summary>
        /// The location is stored as the caller supplied it and is not converted or checked.
        /// </summary>
        private TVecI2 location;

        private double rotation;

        private string logicalDesignator;

        private string schematicId;

        private string hierarchicalPath;

        private string comment;

        /// <summary>
        /// The layer id is kept as a plain integer and is not checked against any layer list.
        /// </summary>
        private int layerID;

        private string description;

        private string libraryName;

        private string libraryItemID;

        private string vaultGUID;

        private string itemGUID;

        private string itemRevisionGUID;

        private TComponentKind kind;

        private string pcbHandle;

		#endregion

		public string GetComment()
        {
            return comment;
        }

        public string GetComponentID()
        {
            return componentID;
        }

        public string GetDescription()
        {
            return description;
        }

        public string GetDesignator()
        {
            return designator;
        }

        /// <summary>
        /// No field backs top orientation, so any caller that reaches this through the interface
        /// receives NotSupportedException.
        /// </summary>
        public bool GetIsTopOriented()
        {
            throw new System.NotSupportedException();
        }

        public string GetLibraryName()
        {
            return libraryName;
        }

        public string GetLibraryItemID()
        {
            return libraryItemID;
        }

        public string GetItemGUID()
        {
            return itemGUID;
        }

        public string GetItemRevisionGUID()
        {
            return itemRevisionGUID;
        }

        public TComponentKind GetKind()
        {
            return kind;
        }

        public int GetLayerID()
        {
            return layerID;
        }

        public TVecI2 GetLocation()
        {
            return location;
        }

        public double GetRotation()
        {
            return rotation;
        }

        public string GetSchematicID()
        {
            return schematicId;
        }

        public string GetVaultGUID()
        {
            return vaultGUID;
        }

        public void SetComment(string argValue)
        {
            comment = argValue;
        }

        public void SetComponentID(string argValue)
        {
            componentID = argValue;
        }

        public void SetDescription(string argValue)
        {
            description = argValue;
        }

        public void SetDesignator(string argValue)
        {
            designator = argValue;
        }

        /// <summary>
        /// This throws NotSupportedException for the same reason as the getter, so the orientation
        /// value is never stored.
        /// </summary>
        public void SetIsTopOriented(bool argValue)
        {
            throw new System.NotSupportedException();
        }

        public void SetLibraryName(string argValue)
        {
            libraryName = argValue;
        }

        public void SetLibraryItemID(string argValue)
        {
            libraryItemID = argValue;
        }

        public void SetItemGUID(string argValue)
        {
            itemGUID = argValue;
        }

        public void SetItemRevisionGUID(string argValue)
        {
            itemRevisionGUID = argValue;
        }

        public void SetKind(TComponentKind argKind)
        {
            kind = argKind;
        }

        public void SetLayerID(int argValue)
        {
            layerID = argValue;
        }

        public void SetLocation(TVecI2 argValue)
        {
            location = argValue;
        }

        public void SetRotation(double argValue)
        {
            rotation = argValue;
        }

        public void SetSchematicID(string argValue)
        {
            schematicId = argValue;
        }

        public void SetVaultGUID(string argValue)
        {
            vaultGUID = argValue;
        }

        /// <summary>
        /// When the method is called through COM, the return value is converted to a BSTR, and a
        /// null field becomes a null BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetLogicalDesignator()
        {
            return logicalDesignator;
        }

        /// <summary>
        /// The In attribute marshals the BSTR argument into the call only. The string is stored as
        /// given, with null allowed.
        /// </summary>
        public void SetLogicalDesignator([MarshalAs(UnmanagedType.BStr), In] string argValue)
        {
            logicalDesignator = argValue;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetPCBHandle()
        {
            return pcbHandle;
        }

        public void SetPCBHandle([MarshalAs(UnmanagedType.BStr), In] string argValue)
        {
            pcbHandle = argValue;
        }

        /// <summary>
        /// The getter declares no marshalling attribute of its own, so its return value uses the
        /// interop default, unlike the setter below.
        /// </summary>
        public string GetHierarchicalPath()
        {
            return hierarchicalPath;
        }

        public void SetHierarchicalPath([MarshalAs(UnmanagedType.BStr), In] string argValue)
        {
            hierarchicalPath = argValue;
        }
    }
}
