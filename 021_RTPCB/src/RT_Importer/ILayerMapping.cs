/*
 * Declares a COM-visible record for one layer mapping. It holds a BSTR layer name, a mapped layer
 * in both a TV6_Layer and a TV7_Layer form, and CopyTo, which transfers the mapping into another
 * one.
 */
namespace RT_Importer
{
    using System.Runtime.InteropServices;
    using RT_PCB;
    using Basic;

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("47A72D37-B3DE-4A77-B6D4-FF9D72899231")]
    public interface ILayerMapping
    {
        [return: System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] 
        string Get_LayerName();

        void Set_LayerName(
            [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] System.String argValue);

        TV6_Layer Get_MappedPCBLayer();

        void Set_MappedPCBLayer(TV6_Layer argValue);

        TV7_Layer Get_MappedPCBLayer_V7();

        void Set_MappedPCBLayer_V7(TV7_Layer argValue);

        /// <summary>
        /// The target mapping arrives as an interface pointer, and In sets the marshaling direction
        /// of that pointer only.
        /// </summary>
        void CopyTo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.Interface)]
            ILayerMapping argLayerMapping);
    }
}
