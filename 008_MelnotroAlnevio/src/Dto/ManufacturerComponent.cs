using System.Collections.Generic;

namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    public class ManufacturerComponent
    {
        public long ManufacturerComponentId { get; set; }

        public string ManufacturerName { get; set; }

        public string ManufacturerPartNumber { get; set; }

        public string Description { get; set; }

        public string ManufacturerPartURL { get; set; }

        public string ManufacturerPartImageURL { get; set; }
    }

    /// <summary>
    /// Manufacturer component with its categories (paths such as "All Categories > Resistors"),
    /// documents, technical details and lifecycle.
    /// </summary>
    public class ManufacturerComponentDetail : ManufacturerComponent
    {
        public List<string> Categories { get; set; }

        public bool? RoHSCompliant { get; set; }

        public List<string> DatasheetURLs { get; set; }

        public List<NormalizedTechnicalDetail> NormalisedParametricParameter { get; set; }

        public int? LifeCycleStatusId { get; set; }

        public List<string> ManufacturerNameAlias { get; set; }

        public List<string> Packaging { get; set; }
    }

    public class ResponseManufacturerComponentsForMelnotroEx
    {
        public List<MelnotroManufacturerComponent> ManufacturerComponents { get; set; }

        public int Total { get; set; }
    }

    public class PartNumberSuggestion
    {
        public long ManufacturerComponentId { get; set; }

        public string ManufacturerName { get; set; }

        public string ManufacturerPartNumber { get; set; }
    }

    /// <summary>
    /// A node of the category tree by name, with its child categories.
    /// </summary>
    public class ComponentsCategory
    {
        public string ChildName { get; set; }

        public List<ComponentsCategory> Categories { get; set; }
    }

    public class SubscriptionStatus
    {
    }

    #endregion Response Data
}
