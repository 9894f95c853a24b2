using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// One instance is shared per project lifetime scope.
    /// </summary>
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
    public class BomController : IBomController
    {
        private readonly IProjectState m_projectState;
        private readonly QueryProject.INetClassesController m_netClasses;
        public BomController(IProjectState projectState, QueryProject.INetClassesController controller)
        {
            m_projectState = projectState;
            m_netClasses = controller;
        }

        /// <summary>
        /// Whether any board in the project has Bom info, either via a BOM file or population in a netlist
        /// </summary>
        /// <returns>true if any board in the project has BOM info, else false</returns>
        public bool HasBomInformationInProject()
        {
            // Each board is checked through both its BOM parameters and its netlist population
            // data.
            return m_projectState.Preamble.Boards.Any(brd => BoardHasBomInformation(brd.Name));
        }

        /// <summary>
        /// Whether a board in the project has Bom info of a given type
        /// </summary>
        /// <param name="boardName">The name of the board to check</param>
        /// <param name="type">The type of BOM you are interested in</param>
        /// <returns>true if the board has BOM info, else false</returns>
        public bool BoardHasBomInformation(string boardName, BomSourceType type)
        {
            // TryGetValue leaves the board null for an unknown name, and that makes the result
            // false.
            m_projectState.Preamble.Boards.TryGetValue(boardName, out Board board);

            return board != null && HasBomInfoOfType(type, board?.BomInfo);
        }

        /// <summary>
        /// Get the fields that will be available in a BOM level Analysis report
        /// Finds the union of all fields in boms of boards in the project.
        /// </summary>
        /// <returns>The union of the set of fields from all boms in the project</returns>
        public IEnumerable<BomField> GetAvailableBomFields()
        {
            return GetAvailableBomFields(m_projectState.Preamble.Boards.Select(b => b.Name));
        }

        /// <summary>
        /// Get the fields that will be available in a BOM level Analysis report.
        /// Finds the union of all fields in boms of the specified boards.
        /// </summary>
        /// <param name="boardNames">The boards that the operation should apply to</param>
        /// <returns>The union of the set of fields from specified boms</returns>
        public IEnumerable<BomField> GetAvailableBomFields(IEnumerable<string> boardNames)
        {
            // If there are not BOM info, return nothing
            if (!HasBomInformationInProject())
                return Enumerable.Empty<BomField>();

            // Get the distinct list of Fields from the boards of interest
            var boardsOfInterest = m_projectState.Preamble.Boards
                .Where(b => boardNames.Contains(b.Name));
            List<BomField> availableFields = boardsOfInterest
                .SelectMany(brd => GetBomFieldsFromBombParameters(brd))
                .Distinct()
                .ToList();

            // Value is added only when some component of the chosen boards has an extracted value,
            // and only if other fields were already found, so an empty result still falls through
            // to the default set below.
            if (availableFields.Count != 0 && !availableFields.Contains(BomField.Value) && m_projectState.Preamble.Boards.Any(b =>
                                    boardNames.Contains(b.Name) &&
                                    b.NCBoard.Components.Any(c => c.Bom.ExtractedValue)
                                ))
            {
                availableFields.Add(BomField.Value);
            }

            // If there is no bom info or no reference info, assume a default set of Fields
            if (availableFields.Count == 0)
            {
                // These defaults apply when the chosen boards give no fields at all, including
                // when boardNames matches no board.
                availableFields.Add(BomField.Value);
                availableFields.Add(BomField.Description);
            }
            // Bom analysis will have a button for each Field, and Reference doesn't apply to an entire bom component, so
            // remove it from the list of Fields that have non-null Bom info.
            else
            {
                // Reference is removed only in this branch. The default set never contains it.
                availableFields.Remove(BomField.Reference);
            }

            return availableFields;
        }

        /// <summary>
        /// Gets the data associated with a desired field for a device
        /// </summary>
        /// <param name="device">Device whose field data is needed</param>
        /// <param name="field">Field whose data is needed</param>
        /// <returns>The data for the field in the format tied to tied for the device. The empty string if the bom didn't contain the field</returns>
        public string GetDeviceBomFieldData(DeviceDescriptor device, BomField field)
        {
            return GetDeviceBomFieldData(device, field.Name);
        }

        /// <summary>
        /// Gets the data associated with a desired field for a device
        /// </summary>
        /// <param name="device">Device whose field data is needed</param>
        /// <param name="bomFieldName">Name of the field whose data is needed</param>
        /// <returns>The data for the field in the format tied to tied for the device. The empty string if the bom didn't contain the field</returns>
        public string GetDeviceBomFieldData(DeviceDescriptor device, string bomFieldName)
        {
            NCComponent ncComponent = m_netClasses.GetNCComponent(device);
            // Every missing link (no component, no Bom, or a field that isn't present) falls back
            // to the empty string.
            return ncComponent?.Bom?.GetFieldValue(bomFieldName) ?? "";
        }

        /// <summary>
        /// Gets the data associated with a desired field for a device given its bom details
        /// </summary>
        /// <param name="bomFieldName">Name of the field whose data is needed</param>
        /// <param name="details">The details of a component's bom loaded from a variants</param>
        /// <returns>The data for the field in the format tied to tied for the device. The empty string if the bom didn't contain the field</returns>
        public string GetVariantDeviceBomFieldData(string bomFieldName, BomDetails details)
        {
            return details?.GetFieldValue(bomFieldName) ?? "";
        }
        /// <summary>
        /// Get the description for a given component
        /// </summary>
        /// <param name="device">Descriptor of the wanted component</param>
        /// <returns>The BOM description</returns>
        public string GetDeviceBomDescription(DeviceDescriptor device)
        {
            NCComponent ncComponent = m_netClasses.GetNCComponent(device);
            return ncComponent?.Bom.GetFieldValue(BomField.Description) ?? "";
        }

        /// <summary>
        /// Get the description for a given component as a list
        /// </summary>
        /// <param name="device">Descriptor of the wanted component</param>
        /// <returns>An IEnumerable of the BOM description divided into distinct entries removing whitespace between each entry</returns>
        public IEnumerable<string> GetDeviceBomDescriptions(DeviceDescriptor device)
        {
            // The description is split on commas, and each entry is trimmed and deduplicated. For
            // example, "10k, 10k,5%" gives "10k" and "5%". An empty description gives one empty
            // entry.
            return GetDeviceBomDescription(device).Split(',').Select(p => p.Trim()).Distinct();
        }

        /// <summary>
        /// Get the value for a given component
        /// </summary>
        /// <param name="device">Descriptor of the wanted component</param>
        /// <returns>The BOM value</returns>
        public string GetDeviceBomValue(DeviceDescriptor device)
        {
            NCComponent ncComponent = m_netClasses.GetNCComponent(device);
            return ncComponent?.Bom.GetFieldValue(BomField.Value) ?? "";
        }

        /// <summary>
        /// Get the value for a given component as a list
        /// </summary>
        /// <param name="device">Descriptor of the wanted component</param>
        /// <returns>An IEnumerable of the BOM value divided into distinct entries removing whitespace between each entry</returns>
        public IEnumerable<string> GetDeviceBomValues(DeviceDescriptor device)
        {
            // The value is split the same way as the description. An empty value yields a single
            // empty string, not an empty sequence.
            return GetDeviceBomValue(device).Split(',').Select(p => p.Trim()).Distinct();
        }

        /// <summary>
        /// Whether the boms have a column describing unfitted devices in the project has been loaded
        /// </summary>
        public bool BomContainsUnfittedColumn()
        {
            // This checks every board in the project, not one board, and is true if any of them
            // maps a column to Unfitted.
            return m_projectState.Preamble.Boards.Any(brd => brd.BomInfo.GetParameters(BomField.Unfitted).Any());
        }

        /// <summary>
        /// Get the part number for a given component
        /// </summary>
        /// <param name="device">Descriptor of the wanted component</param>
        /// <returns>The BOM part number</returns>
        public string GetDeviceBomPartNumber(DeviceDescriptor device)
        {
            NCComponent ncComponent = m_netClasses.GetNCComponent(device);
            return ncComponent?.Bom.GetFieldValue(BomField.PartNumber) ?? "";
        }

        /// <summary>
        /// Get the bom details for a specified device
        /// </summary>
        /// <param name="device">Descriptor for the device to get the bom details for</param>
        /// <returns>The bom details for the specifed device</returns>
        public BomDetails GetBomDetails(DeviceDescriptor device)
        {
            NCComponent ncComponent = m_netClasses.GetNCComponent(device);
            return ncComponent?.Bom;
        }

        /// <summary>
        /// Checks if the bom is missing a device
        /// </summary>
        /// <param name="device">Device to determine if valid</param>
        /// <param name="sourceTypesToCheckForMissing">The type of BOM source to check</param>
        /// <returns>true if the device is missing data from any of the valid sources in the bom, else false</returns>
        public bool DeviceMissingFromBom(DeviceDescriptor device, params BomSourceType[] sourceTypesToCheckForMissing)
        {
            NCComponent comp = m_netClasses.GetNCComponent(device);
            // A device with no component in the netlist classes is always reported as missing,
            // whatever source types were asked for.
            if (comp == null)
                return true;

            BomParameters boardBom = m_projectState.Preamble.Boards[device.BoardName].BomInfo;
            foreach (BomSourceType source in sourceTypesToCheckForMissing)
            {
                var sourcesOfType = boardBom.Sources.Where(b => b.Type == source);
                var isComponentMissing = sourcesOfType.Any(bs => ComponentHasNoBomDataFromSource(boardBom.GetParameters(bs), comp.Bom.BomFieldData));

                // If the board did have a bom in the source we're looking for but the component was missing then the component is missing
                if (HasBomInfoOfType(source, m_projectState.Preamble.Boards[device.BoardName]?.BomInfo) 
                    && (isComponentMissing || comp.Bom.Equals(BomDetails.Empty)))
                {
                    return true;
                }

            }

            return false;
        }

        public bool AnyDevicesMissingFromBom(string boardName, BomSourceType type)
        {
            Board board = m_projectState.Preamble.Boards[boardName];
            if (board is null)
            {
                return false;
            }

            var sourcesOfType = board.BomInfo.Sources.Where(b => b.Type == type).ToList();

            // A board with no source of the requested type never reports missing devices.
            if (sourcesOfType.Count == 0)
            {
                return false;
            }

            foreach (var component in board.NCBoard.Components)
            {
                // A component is missing if any source of this type gives it no field data.
                if (sourcesOfType.Any(s => ComponentHasNoBomDataFromSource(board.BomInfo.GetParameters(s), component.Bom.BomFieldData)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if a bom contained in a variant is missing a device
        /// </summary>
        /// <param name="device">The device to check for</param>
        /// <param name="bomInfo">The information about the variant's Bom(s)</param>
        /// <param name="fieldData">The bom field data of the device</param>
        /// <param name="bomDetails">The bom details of the device</param>
        /// <param name="sourceTypesToCheckForMissing">The set of bom sources to check for the device, e.g. mfr, pcl, sch, net list, included in the variant</param>
        /// <returns>true if the device is not in the bom and was included in the correct sources defined in the variants, else false.</returns>
        public bool VariantDeviceMissingFromBom(DeviceDescriptor device, BomParameters bomInfo, IEnumerable<BomFieldData> fieldData, BomDetails bomDetails, params BomSourceType[] sourceTypesToCheckForMissing)
        {
            if (m_netClasses.GetNCComponent(device) == null)
                return true;

            foreach (BomSourceType source in sourceTypesToCheckForMissing)
            {
                var sourcesOfType = bomInfo.Sources.Where(b => b.Type == source);
                var isComponentMissing = sourcesOfType.Any(bs => ComponentHasNoBomDataFromSource(bomInfo.GetParameters(bs), fieldData));
                // This mirrors DeviceMissingFromBom, but it checks the variant's own parameters,
                // field data and details instead of the board's.
                if (HasBomInfoOfType(source, bomInfo)
                    && (isComponentMissing || bomDetails.Equals(BomDetails.Empty) ))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get the bom data for a device
        /// </summary>
        /// <param name="device">Device whose bom data is required</param>
        /// <returns>The device's bom data or an empty enumerable if no data exists</returns>
        public IEnumerable<BomFieldData> GetDeviceBomData(DeviceDescriptor device)
        {
            NCComponent comp = m_netClasses.GetNCComponent(device);
            // Only the component is null-checked here. Bom is assumed present whenever the
            // component exists.
            var bom = comp?.Bom.BomFieldData;
            return bom ?? Enumerable.Empty<BomFieldData>();
        }

        public bool BoardHasBomInformation(string boardName)
        {
            if (string.IsNullOrEmpty(boardName))
                return false;

            // A board has BOM info either from its BOM parameters or from population data in its
            // netlist. Either one is enough.
            return (m_projectState.Preamble.Boards[boardName]?.BomInfo?.HasBomInformation() ?? false) || HasNetListBom(boardName);
        }

        /// <summary>
        /// Check for data in the netlist
        /// </summary>
        /// <param name="boardName">Board name</param>
        /// <returns>true if a valid board with netlist bom data, else false</returns>
        private bool HasNetListBom(string boardName)
        {
            m_projectState.Preamble.Boards.TryGetValue(boardName, out Board board);

            return board?.NetList.ContainsBomInfo ?? false;
        }

        /// <summary>
        /// Check if a component has no bom data from a given source
        /// </summary>
        /// <param name="bomParameters">The bom parameters for the required source</param>
        /// <param name="fieldData">The bom field data for all components</param>
        /// <returns>True if the component has no field data from the given source</returns>
        private static bool ComponentHasNoBomDataFromSource(IEnumerable<BomFieldParameter> bomParameters, IEnumerable<BomFieldData> fieldData)
        {
            // True when none of the source's field parameters matches any field in the component's
            // data. A source with no parameters therefore always reports the component as missing.
            return !bomParameters.Any(p => fieldData.Any(bfd => bfd.Field.Equals(p.Field)));
        }

        /// <summary>
        /// Determine whether a board has Bom info of a specific type
        /// </summary>
        /// <param name="type">The type of Bom info to find</param>
        /// <param name="bomInfo">The information about the boards Bom(s)</param>
        /// <returns>True if the board has Bom info of the specific type, else false</returns>
        private static bool HasBomInfoOfType(BomSourceType type, BomParameters bomInfo)
        {
            if (bomInfo == null)
                return false;

            // A source counts only if it supplies some field other than Reference; a source that
            // carries nothing but references does not count as BOM info of that type.
            return bomInfo.Sources.Any(source => (source.Type == type) && (bomInfo.GetParameters(source).Any(p => !p.Field.Equals(BomField.Reference))));
        }

        public bool DoAllDeviceBomDetailsMatch(IEnumerable<DeviceDescriptor> devices)
        {
            var netClasses = devices.Select(d => m_netClasses.GetNCComponent(d));
            var boms = netClasses.Select(c => c?.Bom.BomFieldData ?? Enumerable.Empty<BomFieldData>());
            // Every set is compared against the first one, so an empty device list gives true
            // without calling First.
            return boms.All(b => b.IsSameSet(boms.First()));            
        }
        private static IEnumerable<BomField> GetBomFieldsFromBombParameters(Board board)
        {
            BomParameters bom = board.BomInfo;
            // Fields are collected across all sources and may repeat. Callers remove duplicates.
            return bom.Sources.SelectMany(source => bom.GetParameters(source)).Select(p => p.Field);
        }

    

    }
}
