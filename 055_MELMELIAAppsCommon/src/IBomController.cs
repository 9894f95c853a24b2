/*
 * Queries bill of materials data per device and board: presence, descriptions, values, part
 * numbers, named fields and missing devices. Variant methods receive BomParameters, field data and
 * BomDetails as arguments rather than a device alone.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon
{
    public interface IBomController
    {
        bool HasBomInformationInProject();
        /// <summary>
        /// Checks one board for BOM data of the given source type.
        /// </summary>
        bool BoardHasBomInformation(string boardName, BomSourceType type);
        bool BoardHasBomInformation(string boardName);
        string GetDeviceBomDescription(DeviceDescriptor device);
        /// <summary>
        /// Plural form of the description lookup, returning a sequence.
        /// </summary>
        IEnumerable<string> GetDeviceBomDescriptions(DeviceDescriptor device);

        string GetDeviceBomValue(DeviceDescriptor device);
        IEnumerable<string> GetDeviceBomValues(DeviceDescriptor device);

        string GetDeviceBomPartNumber(DeviceDescriptor device);

        bool BomContainsUnfittedColumn();

        IEnumerable<BomField> GetAvailableBomFields();
        /// <summary>
        /// Overload limited to the named boards.
        /// </summary>
        IEnumerable<BomField> GetAvailableBomFields(IEnumerable<string> boardNames);

        string GetDeviceBomFieldData(DeviceDescriptor device, string bomFieldName);
        /// <summary>
        /// Same lookup keyed by a BomField instead of its name.
        /// </summary>
        string GetDeviceBomFieldData(DeviceDescriptor device, BomField field);

        string GetVariantDeviceBomFieldData(string bomFieldName, BomDetails details);

        /// <summary>
        /// The params array lets callers name any number of source types, including none.
        /// </summary>
        bool DeviceMissingFromBom(DeviceDescriptor device, params BomSourceType[] sourcesToCheckForMissing);

        bool VariantDeviceMissingFromBom(DeviceDescriptor device,
                                         BomParameters bomInfo,
                                         IEnumerable<BomFieldData> fieldData,
                                         BomDetails bomDetails,
                                         params BomSourceType[] sourceTypesToCheckForMissing);

        bool AnyDevicesMissingFromBom(string boardName, BomSourceType type);

        IEnumerable<BomFieldData> GetDeviceBomData(DeviceDescriptor device);

        BomDetails GetBomDetails(DeviceDescriptor device);

        /// <summary>
        /// Checks whether the given devices agree on their BOM details.
        /// </summary>
        bool DoAllDeviceBomDetailsMatch(IEnumerable<DeviceDescriptor> devices);
    }
    
}
