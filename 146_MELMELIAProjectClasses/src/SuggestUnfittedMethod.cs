using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Reflection;

namespace MELMELIA.ProjectClasses
{
    /// <summary>Controls the way in which unfitted devices - devices in the BOM, but not in the scheme file - are detected</summary>
    /// <remarks>
    ///     <para>
    ///         In v3.12 version of XJProject presentation of this feature changed quite markedly, users choose from a set of CheckBoxes - one per preferred SuggestUnfittedMethod -
    ///         where in prior versions they needed to decide on one of a few hard coded value available.
    ///         New enum supports this friendlier selection by deriving from Flags annotated enum, where each value corresponds to a single option. Each is a power of 2 and defined in ascending order.
    ///     </para>
    ///     <para>
    ///         The XJProject only customer source is XJProject.xml.
    ///         Unfortunately this comes with limitation that SuggestUnfittedMethod.ToString cannot produce XJProject value as older versions do not recognize multi values.
    ///         Callers needing serialized string value should use ToPreambleString.
    ///     </para>
    /// </remarks>
    [Flags]
    public enum SuggestUnfittedMethod
    {
        /// <summary>Reserved sentinel for no options</summary>
        None = 0,

        /// <summary>Suggest that device may be missing from the BOM if is present on the schematic, but is not in the MELMELIA Project</summary>
        /// <remarks>
        ///     The weakest option, Schematic is quite possibly dirty and out of date. As a matter of limitation of MELMELIA XJBoard library condition known as 'presence' requiring this method
        ///     to function properly is not evaluated on such devices.
        /// </remarks>
        MissingFromSchematic = 1,

        /// <summary>Suggest that device may be missing from the BOM if it has a part number in the Netlist Board BOM, but is not in the MELMELIA Project</summary>
        MissingFromNetlistBom = 2,

        /// <summary>Suggest that device may be missing from the MELMELIA Project if it has a part number in the passed in BOM file, but is not in the MELMELIA Project</summary>
        MissingFromBomFile = 4,

        /// <summary>Suggest a device whose BOM values match any of the unfitted filter's attribute patterns (the fitted status aside).</summary>
        AnyAttribute = 8,

        /// <summary>Suggest a device whose BOM fitted-status attribute matches the unfitted filter.</summary>
        Attribute = 16,

        /// <summary>Suggest a device by the project's unfitted options.</summary>
        UnfittedOptions = 32,

        /// <summary>Suggest a device whose reference matches the unfitted filter's patterns.</summary>
        ReferenceMatchingPatterns = 64,

        /// <summary><see cref="MissingFromBomFile"/> and <see cref="MissingFromNetlistBom"/> combinator.</summary>
        MissingFromBomFileAndNetlistBom = MissingFromBomFile | MissingFromNetlistBom,

        /// <summary><see cref="MissingFromBomFile"/>, <see cref="MissingFromNetlistBom"/> and <see cref="MissingFromSchematic"/> combinator.</summary>
        MissingFromEverywhere = MissingFromBomFileAndNetlistBom | MissingFromSchematic
    }

    public static class SuggestUnfittedMethodExtensions
    {
        static readonly System.Lazy<IReadOnlyList<SuggestUnfittedMethod>> m_singleValues = new System.Lazy<IReadOnlyList<SuggestUnfittedMethod>>(GetSingleValues);

        public static BomSourceType[] GetSourcesToCheckForMissingDevices(this SuggestUnfittedMethod chosenMethods)
        {
            List<BomSourceType> sourceTypes = new List<BomSourceType>(3);
            // The output order is fixed as BOM file, netlist, schematic, whatever bits are set,
            // and None gives an empty array.
            if (SuggestUnfittedMethod.MissingFromBomFile.HasMethod(chosenMethods)) { sourceTypes.Add(BomSourceType.BomFile); }
            if (SuggestUnfittedMethod.MissingFromNetlistBom.HasMethod(chosenMethods)) { sourceTypes.Add(BomSourceType.Netlist); }
            if (SuggestUnfittedMethod.MissingFromSchematic.HasMethod(chosenMethods)) { sourceTypes.Add(BomSourceType.Schematic); }
            return sourceTypes.ToArray();
        }

        /// <summary>
        /// True if any bit is shared, so a combined value such as MissingFromEverywhere as toFind
        /// matches any single option.
        /// </summary>
        public static bool HasMethod(this SuggestUnfittedMethod methodToCheck, SuggestUnfittedMethod toFind) => (methodToCheck & toFind) != 0;

        public static string ToPreambleString(this SuggestUnfittedMethod method)
        {
            // Only single-bit values are listed, so composite names such as MissingFromEverywhere
            // never appear and the string works for readers that know only the single options.
            // Sorting makes the order stable, e.g. 5 becomes "MissingFromBomFile,
            // MissingFromSchematic".
            var buildStr = MELMELIA.Collections.IEnumerableExtensions.StringJoin(m_singleValues.Value
                                            .Where(x => (method & x) == x)
                                            .Select(x => x.ToString())
                                            .OrderBy(x => x, System.StringComparer.InvariantCultureIgnoreCase), ", ");
            // No bits set gives "None" rather than an empty string.
            return buildStr == "" ? "None" : buildStr;
        }

        /// <summary>
        /// Computed once and cached through the Lazy; keeps only values with exactly one bit set,
        /// which drops None and the combined values.
        /// </summary>
        private static List<SuggestUnfittedMethod> GetSingleValues() =>
            EnumExtensions.GetValues<SuggestUnfittedMethod>().Where(x => CountSetBits((int)x) == 1).ToList();

        internal static int CountSetBits(int value)
        {
            int count = 0;
            // Each step clears the lowest set bit, so the loop runs once per set bit, e.g. 6 (110)
            // becomes 4 and then 0, which counts 2.
            for (; value != 0; value &= value - 1)
            {
                count++;
            }

            return count;
        }
    }

    internal class NullTestFunctions : ITestFunctions
    {
        public bool TestFunctionExists(RunnerTestFunction testFunction, out FileLocation location, out int parameterCount)
        {
            location = FileLocation.Empty;
            parameterCount = 0;
            return false;
        }

        public IEnumerable<Errors.Error> ValidateArguments(RunnerTestFunction testFunction, IList<TestFunctionArgument> arguments) =>
            Enumerable.Empty<Errors.Error>();

        public IEnumerable<XJEaseFunctionProperties> GetPotentialTestFunctions(string filename) =>
            Enumerable.Empty<XJEaseFunctionProperties>();

        public IEnumerable<string> PostFunctionFunctions => Enumerable.Empty<string>();
        public IEnumerable<string> PostTestingFunctions => Enumerable.Empty<string>();
        public IEnumerable<RunnerTestFunction> AvailableTestFunctions => Enumerable.Empty<RunnerTestFunction>();

        public XJEaseFunctionProperties GetTaggedProperties(RunnerTestFunction testFunction)
        {
            return new XJEaseFunctionProperties();
        }

        public bool RequiresFilenameToResolve(RunnerTestFunction function) => false;
    }

    /// <summary>
    /// Little struct used just to store properties of a library function
    /// </summary>
    public struct XJEaseFunctionProperties
    {
        public string Name { get; }
        public bool IsTaggedTestFunction { get; }

        public bool IsDefault { get; }
        public string TaggedGroupName { get; }
        public string TaggedDescription { get; }
        private readonly List<DeviceRef> m_taggedDevices;
        /// <summary>
        /// A null device list gives an empty sequence, so the default struct value is safe to
        /// enumerate.
        /// </summary>
        public IEnumerable<DeviceRef> TaggedDevices => m_taggedDevices ?? Enumerable.Empty<DeviceRef>();
        public string FileName { get; }

        public XJEaseFunctionProperties(string name, bool testFunction, bool isDefault, string groupName, string desc,
            IEnumerable<DeviceRef> devices = null, string fileName = null)
        {
            Name = name;
            IsTaggedTestFunction = testFunction;
            IsDefault = isDefault;
            TaggedGroupName = groupName;
            TaggedDescription = desc;
            // The devices are copied when the struct is built, so later changes to the caller's
            // sequence are not seen.
            m_taggedDevices = devices != null ? new List<DeviceRef>(devices) : null;
            FileName = fileName;
        }

        public CircuitTestFunction ToCircuitTestFunction() =>
            new CircuitTestFunction(Name, this.ToTestFunctionProperties());

        public DeviceTestFunction ToDeviceTestFunction(DeviceRef device) =>
            new DeviceTestFunction(device, Name, ToTestFunctionProperties(), FileName);

        public override string ToString()
        {
            string name = Name;
            if (IsTaggedTestFunction)
            {
                name += " [testfunction";
                if (IsDefault) name += ", default";
                name += "]";
            }

            return name;
        }

        private RunnerTestFunctionProperties ToTestFunctionProperties() => new RunnerTestFunctionProperties
            {
                IsDefault = IsDefault,
                TaggedTestFunction = IsTaggedTestFunction,
                TaggedGroupName = TaggedGroupName,
            };
    }
}
