/*
 * Holds footprint and component data behind the RT_MBA data model interfaces. The footprint model
 * stores library name, name, three GUID strings and a description, each behind a getter/setter
 * pair that marshals the text as a COM BSTR. The component model joins a footprint model and a PCB
 * parameter model by reference. Callers fill objects through the setters and read them back
 * through the getters; nothing is computed or checked in between.
 */
using MultiBoardAssembly;
using MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel;
using RT_MBA;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CSharpPlugin
{
    public partial class MBA2FootprintDataModel : MBACoreObjectDataModel, RT_MBA.DataModel.IMBA_FootprintDataModel
    {
        /// <summary>
        /// All six fields start as null, so each getter returns null until its setter has run.
        /// </summary>
        private string libraryName, name, vaultGUID, itemGUID, itemRevisionGUID, description;

        /// <summary>
        /// Marshals the return value as a BSTR when it is called through COM interop; managed
        /// callers just get the string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetVaultGUID()
        {
            return vaultGUID;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetItemGUID()
        {
            return itemGUID;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetItemRevisionGUID()
        {
            return itemRevisionGUID;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetDescription()
        {
            return description;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetLibraryName()
        {
            return libraryName;
        }

        /// <summary>
        /// The [In] argument flows only into the method, and it is stored as given, including null
        /// or empty.
        /// </summary>
        public void SetVaultGUID([In,MarshalAs(UnmanagedType.BStr)]string argValue)
        {
            this.vaultGUID = argValue;
        }

        public void SetItemGUID([In,MarshalAs(UnmanagedType.BStr)]string argValue)
        {
            this.itemGUID = argValue;
        }

        public void SetItemRevisionGUID([In,MarshalAs(UnmanagedType.BStr)]string argValue)
        {
            this.itemRevisionGUID = argValue;
        }

        public void SetDescription([In,MarshalAs(UnmanagedType.BStr)]string argValue)
        {
            this.description = argValue;
        }

        public void SetLibraryName([In,MarshalAs(UnmanagedType.BStr)]string argValue)
        {
            this.libraryName = argValue;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetName()
        {
            return name;
        }

        public void SetName([In, MarshalAs(UnmanagedType.BStr)]string argName)
        {
            this.name = argName;
        }
    
        /// <summary>
        /// Reports the footprint kind from the base-class override regardless of which fields are
        /// set.
        /// </summary>
        public override RT_MBA.Types.TMBAObjectKind GetObjectKind()
        {
            return RT_MBA.Types.TMBAObjectKind.MBAOK_FOOTPRINT;
        }
    }

    public partial class MBA2ComponentDataModel : MBACoreObjectDataModel, RT_MBA.DataModel.IMBA_ComponentDataModel
    {
        /// <summary>
        /// Both fields hold references shared with the caller, so later changes to those objects
        /// show through the getters.
        /// </summary>
        private RT_MBA.DataModel.IMBA_ComponentPCBParamsDataModel pcbParams;
        private RT_MBA.DataModel.IMBA_FootprintDataModel footprint;

        public RT_MBA.DataModel.IMBA_FootprintDataModel GetFootprint()
        {
            return this.footprint;
        }

        public RT_MBA.DataModel.IMBA_ComponentPCBParamsDataModel GetPCBParams()
        {
            return this.pcbParams;
        }

        /// <summary>
        /// With no null check, passing null clears the footprint, and GetFootprint then returns
        /// null.
        /// </summary>
        public void SetFootprint(RT_MBA.DataModel.IMBA_FootprintDataModel argValue)
        {
            this.footprint = argValue;
        }

        public void SetPCBParams(RT_MBA.DataModel.IMBA_ComponentPCBParamsDataModel argValue)
        {
            this.pcbParams = argValue;
        }
    }
}
