/*
 * Identifies a part by four strings: part source GUID, part ID, MPN and manufacturer name. The
 * object is exposed to COM through IPartIdentifier. The constructor sets all four, and each Get
 * and Set pair reads or replaces one of them with no validation, so null and empty values pass
 * through unchanged.
 */
using System.Runtime.InteropServices;
using RT_Catalog2;
namespace PartCatalog
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PartIdentifier : IPartIdentifier
    {
        private string partSourceGUID;
        private string partId;
        private string mpn;
        private string manufacturerName;

        /// <summary>
        /// The argument order is source GUID, part ID, MPN, then manufacturer. Because all four are
        /// strings, a swapped pair still compiles, so callers must match this order.
        /// </summary>
        public PartIdentifier(string argPartSourceGUID, string argPartId, string argMpn, string argManufacturerName)
        {
            partSourceGUID = argPartSourceGUID;
            partId = argPartId;
            mpn = argMpn;
            manufacturerName = argManufacturerName;
        }
        public string GetPartSourceGUID()
        {
            return partSourceGUID;
        }
        public string GetPartID()
        {
            return partId;
        }
        public string GetManufacturerName()
        {
            return manufacturerName;
        }
        public void SetPartSourceGUID(string argValue)
        {
            partSourceGUID = argValue;
        }
        public void SetPartID(string argValue)
        {
            partId = argValue;
        }
        public void SetManufacturerName(string argValue)
        {
            manufacturerName = argValue;
        }
        public string GetMPN()
        {
            return mpn;
        }
        public void SetMPN(string argValue)
        {
            mpn = argValue;
        }
    }
}
