using System;
using System.Collections.Generic;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.ProjectClasses.Developer;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Interface for a class that knows about project-defined device filters applied to a project.
    /// </summary>
    public interface IFiltersController
    {
        /// <summary>
        /// The copy last handed out by GetEditableCopy, which the controller tracks so it can
        /// notify the editor of changes.
        /// </summary>
        Filters CurrentEditableCopy { get; }

        /// <summary>
        /// Get a copy of the filter information that can be modified. Call <c>UpdateFilters</c> to then
        /// save changes. The editable instance is tracked by the controller so that it can be notified
        /// of changes and update the editor.
        /// </summary>
        Filters GetEditableCopy();

        /// <summary>
        /// Clear the stored editable copy of the filters.
        /// </summary>
        void ClearCurrentEditableCopy();

        /// <summary>
        /// Update the filters being used by the screen.
        /// </summary>
        void UpdateFilters(Filters newFilters);

        /// <summary>
        /// Categories of devices, each grouped under its project-defined filters.
        /// </summary>
        IEnumerable<Category<DeviceDescriptor>> GetDeviceCategories();

        /// <summary>
        /// Categories of nets, each grouped under its project-defined filters.
        /// </summary>
        IEnumerable<Category<NetDescriptor>> GetNetCategories();

        /// <summary>
        /// Get the categories for the resistor filters.
        /// </summary>
        IEnumerable<DeviceCategory> GetResistorCategories();

        /// <summary>
        /// Get all device categories that contain filters with a file name.
        /// </summary>
        IEnumerable<DeviceCategory> GetDeviceCategoriesWithFiles();

        /// <summary>
        /// Check if a device matches one of the built-in filters (e.g. Low-value Resistors).
        /// </summary>
        bool MatchesBuiltInFilter(DeviceDescriptor device, BuiltInFilterType filterType);

        /// <summary>
        /// Get the regular expression of one of the built-in filters (e.g. Low-value Resistor).
        /// </summary>
        string GetBuiltInFilterRegex(BuiltInFilterType filterType);

        /// <summary>
        /// Set the files which are used to import resistor patterns.
        /// </summary>
        void SetResistorPackFiles(IEnumerable<string> fileNames);

        /// <summary>
        /// Get regular expression filters that cover all components, excluding 
        /// do not test devices and switches, for use on BOM data.
        /// </summary>
        BomDeviceFilters GetRegexFiltersForBom(SuggestUnfittedMethod methods);

        /// <summary>
        /// Parse filter data files again.
        /// </summary>
        void Reload();

        /// <summary>
        /// Determine whether BOM data matches an unfitted component or not
        /// based on the logic of the filters defined in the project.
        /// </summary>
        /// <param name="deviceReference">Part reference designator (e.g. R123)</param>
        /// <param name="data">The BOM data for this part.</param>
        /// <param name="methods">The selected methods to use to determine a match.</param>
        bool DoesBomDataMatchUnfittedDevice(string deviceReference, IEnumerable<BomFieldData> data, SuggestUnfittedMethod methods);

        /// <summary>
        /// Determine whether a device is a low-value resistor or 
        /// connector matching the regex patterns associated with the device pack.
        /// </summary>
        bool IsDeviceLowValueResistorOrConnector(DeviceDescriptor device);

        /// <summary>
        /// Raised when the filters used by the screen change, for example after UpdateFilters or
        /// Reload.
        /// </summary>
        event EventHandler FiltersChanged;
    }
}
