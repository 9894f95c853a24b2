/*
 * Adds an integer rank to the part choice, set by the constructor and changed through SetRank.
 * Every other field and accessor comes from PartChoice2.
 */
using System.Runtime.InteropServices;
using RT_Catalog2;

namespace PartCatalog
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PartChoice4 : PartChoice2, IPartChoice4
    {
        /// <summary>
        /// No range or ordering rule is enforced, so any int, including a negative one, is stored
        /// and returned unchanged.
        /// </summary>
        private int rank;
        public PartChoice4(string argGuid, string argItemGuid, string argPartSourceName, string argPartSourceGUID, string argPartId, string argMpn, string argManufacturerName, string argDescription, int argRank, int argPartChoiceType, TActionPartChoice argAction)
            : base(argGuid, argItemGuid, argPartSourceName, argPartSourceGUID, argPartId, argMpn, argManufacturerName, argDescription, argPartChoiceType, argAction)
        {
            rank = argRank;
        }
        public int GetRank()
        {
            return rank;
        }

        public void SetRank(int argValue)
        {
            rank = argValue;
        }
    }
}
