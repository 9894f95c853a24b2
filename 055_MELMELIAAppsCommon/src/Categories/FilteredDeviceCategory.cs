/*
 * Device category that runs a required predicate after the normal DeviceCategory test and can take
 * a function that chooses each element's sub-category name. The four constructors all chain down
 * to the first one. The params overloads let callers list device file paths inline.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.AppsCommon.Categories
{
    public class FilteredDeviceCategory : DeviceCategory
    {
        private readonly Predicate<DeviceDescriptor> m_filter;
        private readonly Func<DeviceDescriptor, string> m_subCatSelector;

        public FilteredDeviceCategory(string displayName, string regExp, Predicate<DeviceDescriptor> filter, IEnumerable<string> possibleDeviceFilePaths = null) : base(displayName, possibleDeviceFilePaths)
        {
            m_filter = Guard.AgainstNull(filter, nameof(filter));
            // The base constructor receives only name and paths, so the regex is applied here
            // afterwards.
            RegExp = regExp;
        }

        public FilteredDeviceCategory(string displayName, string regExp, Predicate<DeviceDescriptor> filter, Func<DeviceDescriptor, string> subCatSelector, IEnumerable<string> possibleDeviceFilePaths = null) : this(displayName, regExp, filter, possibleDeviceFilePaths)
        {
            m_subCatSelector = subCatSelector;
        }

        /// <summary>
        /// The cast to IEnumerable&lt;string&gt; selects the non-params overload; without it the
        /// call would resolve back to this constructor.
        /// </summary>
        public FilteredDeviceCategory(string displayName, string regExp, Predicate<DeviceDescriptor> filter, params string[] possibleDeviceFilePaths) : this(displayName, regExp, filter, (IEnumerable<string>)possibleDeviceFilePaths)
        {
        }

        public FilteredDeviceCategory(string displayName, string regExp, Predicate<DeviceDescriptor> filter, Func<DeviceDescriptor, string> subCatSelector, params string[] possibleDeviceFilePaths) : this(displayName, regExp, filter, subCatSelector, (IEnumerable<string>)possibleDeviceFilePaths)
        {
        }

        public override bool ElementInCategory(IDeviceSelectorQueryService deviceQuery, DeviceDescriptor element)
        {
            if (!base.ElementInCategory(deviceQuery, element))
                return false;

            // The predicate runs only after the base check passes, so it never sees null elements
            // or ones rejected by the regex or BOM filters.
            return m_filter(element);
        }

        public override string GetSubCategoryName(DeviceDescriptor element)
        {
            // Without a selector, sub-category naming falls back to the base behaviour.
            if (m_subCatSelector == null)
                return base.GetSubCategoryName(element);

            return m_subCatSelector(element);
        }
    }
}
