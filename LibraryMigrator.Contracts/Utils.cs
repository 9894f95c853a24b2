using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LibraryMigrator.Contracts.Interfaces;
using Rt_EDesignData;

namespace LibraryMigrator.Contracts
{
    /// <summary>
    /// A server parameter type: its name (also its data type text) and the vault's type GUID.
    /// </summary>
    public class ParameterTypeInfo
    {
        public ParameterTypeInfo(string name, string guid)
        {
            Name = name;
            Guid = guid;
        }

        public string Name { get; }

        public string Type => Name;

        public string Guid { get; }
    }

    /// <summary>
    /// Text comparison helpers (also as string extensions) and the parameter name and type rules
    /// shared by the migrator and its callers.
    /// </summary>
    public static class Utils
    {
        private const string DefaultParameterTypeName = "Text";

        private static readonly List<ParameterTypeInfo> parameterTypeList = new List<ParameterTypeInfo>
        {
            new ParameterTypeInfo(DefaultParameterTypeName, "4884412E-AAD1-4E69-922A-23C1C75250B1"),
            new ParameterTypeInfo("Voltage", "28379228-D94F-4F3B-8038-3FE85C36E292"),
            new ParameterTypeInfo("Current", "BC2897DA-2143-4E76-8318-50A159276C56"),
            new ParameterTypeInfo("Resistance", "B90F0DAE-B695-41F5-BCB0-0DE5F75C9E50"),
            new ParameterTypeInfo("Conductance", "082973D3-88CB-4C6D-8CC2-0F859D1DFF8C"),
            new ParameterTypeInfo("Capacitance", "0629FA77-BB3E-4045-91F0-CC1164D3D0AA"),
            new ParameterTypeInfo("Charge", "DE23CE7F-95E4-475E-85A6-1F1B632FCE41"),
            new ParameterTypeInfo("Inductance", "DDF49AC0-734C-4C3E-82A9-0D5109AF02FB"),
            new ParameterTypeInfo("Power", "A40E567D-1324-4823-8379-FB7E896E18B9"),
            new ParameterTypeInfo("Frequency", "F4CAEC49-EE33-46C9-AF4A-260721F7AA26"),
            new ParameterTypeInfo("Temperature", "AB1C0C5E-0234-4A88-9ADD-184638343C79"),
            new ParameterTypeInfo("Percent", "935791AE-95D8-4D5E-B810-E9B66A56E5A5"),
            new ParameterTypeInfo("Length", "B0C104C5-1A99-4DE5-A539-D5FC817D4B3E"),
            new ParameterTypeInfo("Mass", "53176ED9-426D-47B6-A321-17B6CBE8A274"),
            new ParameterTypeInfo("Time", "9235072D-7541-4D79-BF65-C15ECBB62700"),
        };

        private static readonly string[] componentTypeParameterNames = { "ComponentType", "Component Type", "Category", "Component Category", "Family", "Type" };

        private static readonly Regex componentLinkParameterPattern = new Regex(@"^ComponentLink\d+(Description|URL)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Set when only models (symbols, footprints, simulation models) are migrated, without
        /// components.
        /// </summary>
        public static bool ModelsOnlyMigration { get; set; }

        public static bool IsSameText(this string value1, string value2)
        {
            return string.Equals(value1 ?? string.Empty, value2 ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsStartsWithText(this string value, string start)
        {
            return value != null && start != null && value.StartsWith(start, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsContainsText(this string value, string part)
        {
            return value != null && part != null && value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static ParameterTypeInfo GetDefaultParameterTypeInfo()
        {
            return parameterTypeList[0];
        }

        /// <summary>
        /// Unknown or empty names give the default (Text) type.
        /// </summary>
        public static string GetParameterTypeGuidByName(string name)
        {
            return (parameterTypeList.FirstOrDefault(i => i.Name.IsSameText(name)) ?? GetDefaultParameterTypeInfo()).Guid;
        }

        public static string GetParameterTypeGuidByType(string type)
        {
            return GetParameterTypeGuidByName(type);
        }

        public static string GetParameterTypeNameByGuid(string guid)
        {
            return (parameterTypeList.FirstOrDefault(i => i.Guid.IsSameText(guid)) ?? GetDefaultParameterTypeInfo()).Name;
        }

        public static string GetParameterTypeByGuid(string guid)
        {
            return (parameterTypeList.FirstOrDefault(i => i.Guid.IsSameText(guid)) ?? GetDefaultParameterTypeInfo()).Type;
        }

        public static bool IsComponentTypeParameter(string parameterName)
        {
            return componentTypeParameterNames.Any(i => i.IsSameText(parameterName));
        }

        public static bool IsSymbolNameParameter(string parameterName)
        {
            return parameterName.IsSameText("Symbol Name") || parameterName.IsSameText("SymbolName");
        }

        /// <summary>
        /// Supplier and manufacturer fields (names and part numbers) become part choices, not
        /// component parameters.
        /// </summary>
        public static bool IsSupplierParameter(string parameterName)
        {
            return parameterName.IsStartsWithText("Supplier") || parameterName.IsStartsWithText("Manufacturer");
        }

        public static bool IsSimulationParameter(string parameterName)
        {
            return parameterName.IsStartsWithText("Simulation ");
        }

        /// <summary>
        /// "ComponentLink{n}Description" and "ComponentLink{n}URL" carry datasheet links.
        /// </summary>
        public static bool IsComponentLinkParameter(string parameterName)
        {
            return !string.IsNullOrEmpty(parameterName) && componentLinkParameterPattern.IsMatch(parameterName);
        }

        /// <summary>
        /// Lets the user pick a component type in the host's vault browser; the result is the
        /// type's full path ("Passive\Resistors"). False when the user cancels or no browser is
        /// available.
        /// </summary>
        public static bool ChooseComponentTypeFromServer(IMigrationDirectoryService directoryService, out ValueSettingsString componentType)
        {
            componentType = null;
            var vault = directoryService.Vault;
            var guiActions = (DXP.GlobalVars.Client?.GetServerModuleByName("EDesignData") as IEDesignDataInterface)?.GetGUIActions();
            var tagGuid = string.Empty;
            if (guiActions == null || !guiActions.BrowseComponentType(vault, string.Empty, ref tagGuid) || string.IsNullOrEmpty(tagGuid))
            {
                return false;
            }

            var names = new List<string>();
            for (var tag = vault.TagByGUID(tagGuid); tag != null; tag = string.IsNullOrEmpty(tag.GetParentTagGUID()) ? null : vault.TagByGUID(tag.GetParentTagGUID()))
            {
                names.Insert(0, tag.GetHRID());
            }
            componentType = new ValueSettingsString(string.Join("\\", names));
            return true;
        }
    }
}
