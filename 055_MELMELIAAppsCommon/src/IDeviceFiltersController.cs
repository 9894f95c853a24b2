/*
 * Device filter controller built on the generic filters controller for DeviceCategory, adding
 * category lookups, built-in filter matching and regexes, resistor pack file setup and BOM-based
 * unfitted device checks.
 */
using System.Collections.Generic;
using MELMELIA.Controls.Selectors;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
    public interface IDeviceFiltersController : IFiltersController<DeviceCategory>
    {
        IEnumerable<Category<DeviceDescriptor>> GetDeviceCategories();
        IEnumerable<DeviceCategory> GetResistorCategories();
        IEnumerable<DeviceCategory> GetDeviceCategoriesWithFiles();

        bool MatchesBuiltInFilter(DeviceDescriptor device, BuiltInFilterType filterType);

        /// <summary>
        /// Returns a regex string for a built-in filter type.
        /// </summary>
        string GetBuiltInFilterRegex(BuiltInFilterType filterType);
        
        void SetResistorPackFiles(IEnumerable<string> fileNames);
        /// <summary>
        /// Tests one device reference's BOM field data against the given suggest-unfitted methods.
        /// </summary>
        bool DoesBomDataMatchUnfittedDevice(string deviceReference, IEnumerable<BomFieldData> data, SuggestUnfittedMethod methods);

        BomDeviceFilters GetRegexFiltersForBom(SuggestUnfittedMethod methods);

        bool IsDeviceLowValueResistorOrConnector(DeviceDescriptor device);
    }
}
