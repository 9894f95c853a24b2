/*
 * Device category that adds candidate device file paths and BOM field regex filtering on top of
 * the Category<DeviceDescriptor> test. An element belongs when it is not null and passes the base
 * check. In addition, either no BOM regexes may be set, or at least one value in some BOM field
 * must match that field's regex. Clone builds a fresh category with this one's name and path list
 * and hands it to the base CloneCore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.Categories
{
    public class DeviceCategory : Category<DeviceDescriptor>
    {
        public IEnumerable<string> PossibleDeviceFilePaths { get; }

        /// <summary>
        /// This overload does not assign PossibleDeviceFilePaths, unlike the two below, which
        /// default it to an empty list.
        /// </summary>
        public DeviceCategory(SerializableCategory cat) : base(cat)
        { }

        public DeviceCategory(string displayName, IEnumerable<string> possibleDeviceFilePaths = null)
            : base(displayName)
        {
            PossibleDeviceFilePaths = possibleDeviceFilePaths ?? new List<string>();
        }

        public DeviceCategory(string displayName, string regExp, IEnumerable<BomFieldRegex> bomRegexes, IEnumerable<string> possibleDeviceFilePaths = null) : base(displayName, regExp, bomRegexes)
        {
            PossibleDeviceFilePaths = possibleDeviceFilePaths ?? new List<string>();
        }

        protected override string GetElementName(DeviceDescriptor element)
        {
            return element.ToString(false);
        }
        public override bool ElementInCategory(IDeviceSelectorQueryService deviceQuery, DeviceDescriptor element)
        {
            if (element == null)
                return false;
            if (!base.ElementInCategory(deviceQuery, element))
                return false;

            // With no BOM regexes, every element that passes the base check is accepted.
            if (BomRegexFilters.Count == 0)
                return true;


            // An ArgumentException ends the whole loop, so fields after the failing one are not
            // tried and the element falls through to false.
            try
            {
                foreach (KeyValuePair<BomField, BomFieldRegex> regexFilter in BomRegexFilters)
                {
                    string fieldData = deviceQuery.GetDeviceBomFieldData(element, regexFilter.Key);

                    // BOM fields are comma separated so we should filter all individually
                    IEnumerable<string> split = fieldData.Split(',').Select(p => p.Trim()).Distinct();

                    // Fields are OR'd: the first field with any matching value accepts. For
                    // example, data "10k, 10K ,10k" splits to "10k" and "10K", and a match on
                    // either is enough.
                    if (split.Any(b => regexFilter.Value.IsMatch(b)))
                        return true;
                }
            }
            catch (ArgumentException) { } //invalid regex

            return false;
        }

        public DeviceCategory Clone()
        {
            // The clone is given this category's list of device file paths.
            DeviceCategory newcat = new DeviceCategory(DisplayName, PossibleDeviceFilePaths);
            CloneCore(newcat);

            return newcat;
        }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
