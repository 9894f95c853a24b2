/*
 * Holds one part choice as plain mutable fields, exposed to COM through IPartChoice2. The
 * constructor fills every field. Each Get and Set pair then reads or overwrites exactly one field,
 * with no validation, trimming or conversion, so null and empty strings are stored and returned as
 * given. PartChoice3 and PartChoice4 build on this class and reuse these fields and accessors.
 */
using System.Runtime.InteropServices;
using RT_Catalog2;

namespace PartCatalog
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this object only through the interfaces it
    /// implements, not through a generated class interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PartChoice2 : IPartChoice2
    {
        private string guid;
        private string itemGuid;
        private string partSourceName;
        private string partSourceGuid;
        private string partId;
        private string mpn;
        private string manufacturerName;
        private string description;
        private TActionPartChoice action;
        /// <summary>
        /// The choice type is kept as a bare int, and no range is checked here, so any value
        /// round-trips unchanged.
        /// </summary>
        private int partChoiceType;

        /// <summary>
        /// The parameter order differs from the field order: argPartChoiceType comes before
        /// argAction at the end. Positional callers, including the derived constructors, must keep
        /// that order.
        /// </summary>
        public PartChoice2(string argGuid, string argItemGuid, string argPartSourceName, string argPartSourceGUID, string argPartId, string argMpn, string argManufacturerName, string argDescription, int argPartChoiceType, TActionPartChoice argAction)
        {
            guid = argGuid;
            itemGuid = argItemGuid;
            partSourceName = argPartSourceName;
            partSourceGuid = argPartSourceGUID;
            partId = argPartId;
            mpn = argMpn;
            manufacturerName = argManufacturerName;
            description = argDescription;
            action = argAction;
            partChoiceType = argPartChoiceType;
        }
        public string GetGUID()
        {
            return guid;
        }
        public string GetItemGUID()
        {
            return itemGuid;
        }
        public string GetPartSourceName()
        {
            return partSourceName;
        }
        public string GetPartSourceGUID()
        {
            return partSourceGuid;
        }
        public string GetPartID()
        {
            return partId;
        }
        public string GetMPN()
        {
            return mpn;
        }
        public string GetManufacturerName()
        {
            return manufacturerName;
        }
        public string GetDescription()
        {
            return description;
        }
        public TActionPartChoice GetAction()
        {
            return action;
        }
        public int GetPartChoiceType()
        {
            return partChoiceType;
        }

        /// <summary>
        /// Setters replace a value in place, so every holder of this same object, including a COM
        /// client, sees the new value on its next Get.
        /// </summary>
        public void SetGUID(string argValue)
        {
            guid = argValue;
        }
        public void SetItemGUID(string argValue)
        {
            itemGuid = argValue;
        }
        public void SetPartSourceName(string argValue)
        {
            partSourceName = argValue;
        }
        public void SetPartSourceGUID(string argValue)
        {
            partSourceGuid = argValue;
        }
        public void SetPartID(string argValue)
        {
            partId = argValue;
        }
        public void SetMPN(string argValue)
        {
            mpn = argValue;
        }
        public void SetManufacturerName(string argValue)
        {
            manufacturerName = argValue;
        }
        public void SetDescription(string argValue)
        {
            description = argValue;
        }
        public void SetAction(TActionPartChoice argValue)
        {
            action = argValue;
        }
        public void SetPartChoiceType(int argValue)
        {
            partChoiceType = argValue;
        }
    }
}
