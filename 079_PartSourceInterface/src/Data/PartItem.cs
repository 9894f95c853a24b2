using System;
using System.Collections.Generic;
using System.Linq;

namespace PartSource.Interface.Data
{
    /// <summary>
    /// Part result returned by a part source; Clone produces a deep copy of the nested lists.
    /// </summary>
    public class PartItem : ICloneable
    {
        /// <summary>
        /// Gets or sets the part identifier which is defined by the implementation
        /// </summary>
        public string PartId { get; set; }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>
        /// The name of the manufacturer.
        /// </value>
        public string ManufacturerName { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer aliases. This might be done in different ways for different locales (and Dk/PDN) to base part ordering onto.
        /// </summary>
        /// <value>
        /// The manufacturer aliases.
        /// </value>
        public IEnumerable<string> ManufacturerAliases { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer part number.
        /// </summary>
        /// <value>
        /// The manufacturer part number.
        /// </value>
        public string Mpn { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// 
        /// One optional structure pattern of Category is "Level1Category/Level2Category/..../LevelNCategory"
        /// Which might be interpretted by the PartsSource as Category tree structure
        /// </value>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the life cycle status identifier.
        /// Id Need to associate with LifeCycleStatusName
        /// </summary>
        /// <value>
        /// The life cycle status identifier.
        /// </value>
        public int? LifeCycleStatusId { get; set; }

        /// <summary>
        /// Gets or sets the name of the life cycle status.
        /// Id Need to associate with LifeCycleStatusId
        /// </summary>
        /// <value>
        /// The name of the life cycle status.
        /// One suggested design is PartsSource UI will translate according to current locale setting on the client
        /// </value>
        public string LifeCycleStatusName { get; set; }

        /// <summary>
        /// Gets or sets the product photo absolute (or if possible relative) URL.
        /// </summary>
        /// <value>
        /// The product photo URL.
        /// </value>
        public string ProductPhotoUrl { get; set; }

        /// <summary>
        /// Gets or sets the packaging.
        /// This parameter can be replaced with Parameter "Packaging"
        /// </summary>
        /// <value>
        /// The packaging.
        /// </value>
        public IEnumerable<string> Packaging { get; set; }

        /// <summary>
        /// Gets or sets the document items.
        /// One string will be one document link
        /// </summary>
        /// <value>
        /// The document items.
        /// </value>
        public IEnumerable<string> DocumentItems { get; set; }

        /// <summary>
        /// Gets or sets the parameter items.
        /// </summary>
        /// <value>
        /// The parameter items.
        /// </value>
        public IEnumerable<ParameterItem> ParameterItems { get; set; }


        /// <summary>
        /// Gets or sets the supplier items.
        /// </summary>
        /// <value>
        /// The supplier items.
        /// This contains the recommend supplier list with its availability, price lists etc.
        /// </value>
        public IEnumerable<SupplierItem> SupplierItems { get; set; }


        /// <summary>
        /// Collections are copied into new lists, and parameter and supplier items are cloned, so
        /// edits to the copy leave the original intact. Null collections stay null.
        /// </summary>
        public object Clone()
        {
            return new PartItem
            {
                PartId = PartId,
                ManufacturerName = ManufacturerName,
                ManufacturerAliases = ManufacturerAliases==null?null:new List<string>(ManufacturerAliases),
                Mpn = Mpn,
                Description = Description,
                Category = Category,
                LifeCycleStatusId = LifeCycleStatusId,
                LifeCycleStatusName = LifeCycleStatusName,
                ProductPhotoUrl = ProductPhotoUrl,
                Packaging = Packaging == null ? null : new List<string>(Packaging),
                DocumentItems = DocumentItems == null ? null : new List<string>(DocumentItems),
                ParameterItems = ParameterItems == null ? null : new List<ParameterItem>(ParameterItems.Select(p => (ParameterItem)p.Clone())),
                SupplierItems = SupplierItems == null ? null : new List<SupplierItem>(SupplierItems.Select(p => (SupplierItem)p.Clone())),
            };
        }
    }
}
