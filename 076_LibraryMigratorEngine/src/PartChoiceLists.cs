/*
 * Two independent lists of part choice sources, one for manufacturers and one for suppliers; each
 * entry is an immutable name and part number pair.
 */
using System.Collections.Generic;

namespace LibraryMigrator.Engine
{
    public class PartChoiceLists
    {
        public List<PartChoiceSourceInfo> ManufacturerPartChoiceList { get; }
        public List<PartChoiceSourceInfo> SupplierPartChoiceList { get; }

        /// <summary>
        /// Both lists start empty and cannot be replaced, only filled.
        /// </summary>
        public PartChoiceLists()
        {
            ManufacturerPartChoiceList = new List<PartChoiceSourceInfo>();
            SupplierPartChoiceList = new List<PartChoiceSourceInfo>();
        }
    }

    public class PartChoiceSourceInfo
    {
        public string Name { get; }
        public string PartNumber { get; }

        public PartChoiceSourceInfo(string name, string partNumber)
        {
            Name = name;
            PartNumber = partNumber;
        }
    }
}
