/*
 * A set of optional test-function properties in which null means "not given". Complete produces
 * the filled-in set the RunnerTestFunction constructor needs. Update lays the non-null values of
 * another set over this one to form an edited set. WillBeModifiedBy reports whether applying
 * another set would change anything, which lets a caller skip edits that change nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    public class RunnerTestFunctionProperties
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// The nullable flags allow "not given" to differ from false, both in Update and in
        /// WillBeModifiedBy.
        /// </summary>
        public bool? IsDefault { get; set; }
        public bool? DoExternalSafeAfterTest { get; set; }
        public string ConditionName { get; set; }
        public bool? TaggedTestFunction { get; set; }
        public string TaggedGroupName { get; set; }
        public bool? AutoAdded { get; set; }
        public IEnumerable<TestFunctionArgument> Arguments { get; set; }
        public IEnumerable<DeviceRef> SelectedTestDevices { get; set; }
        public IEnumerable<BusAccessOverride> PinAccessOverrides { get; set; }
        public IEnumerable<DeviceBusInfo> SelectedBusses { get; set; }
        public string ID { get; set; }
        public Common.FileLocation? FunctionLocation { get; set; }

        /// <summary>
        /// Strings default to "", flags to false and sequences to empty. TaggedGroupName, ID and
        /// FunctionLocation are copied as they are and may stay null. Sequences are passed on, not
        /// copied.
        /// </summary>
        internal RunnerTestFunctionProperties Complete() => new RunnerTestFunctionProperties()
        {
            Name = Name ?? "",
            Description = Description ?? "",
            Notes = Notes ?? "",
            IsDefault = IsDefault ?? false,
            DoExternalSafeAfterTest = DoExternalSafeAfterTest ?? false,
            ConditionName = ConditionName ?? "",
            TaggedTestFunction = TaggedTestFunction ?? false,
            TaggedGroupName = TaggedGroupName,
            AutoAdded = AutoAdded ?? false,
            Arguments = Arguments ?? Enumerable.Empty<TestFunctionArgument>(),
            SelectedTestDevices = SelectedTestDevices ?? Enumerable.Empty<DeviceRef>(),
            PinAccessOverrides = PinAccessOverrides ?? Enumerable.Empty<BusAccessOverride>(),
            SelectedBusses = SelectedBusses ?? Enumerable.Empty<DeviceBusInfo>(),
            ID = ID,
            FunctionLocation = FunctionLocation,
        };

        /// <summary>
        /// Each field takes newProps' value when it is non-null and keeps this one's otherwise, so
        /// no field can be cleared to null this way, although "" still overwrites. For example,
        /// Name "A" merged with {Name null, Notes "x"} gives Name "A" and Notes "x".
        /// </summary>
        internal RunnerTestFunctionProperties Update(RunnerTestFunctionProperties newProps)
        {
            var result = new RunnerTestFunctionProperties
            {
                Name = newProps.Name ?? Name,
                Description = newProps.Description ?? Description,
                Notes = newProps.Notes ?? Notes,
                IsDefault = newProps.IsDefault ?? IsDefault,
                DoExternalSafeAfterTest = newProps.DoExternalSafeAfterTest ?? DoExternalSafeAfterTest,
                ConditionName = newProps.ConditionName ?? ConditionName,
                TaggedTestFunction = newProps.TaggedTestFunction ?? TaggedTestFunction,
                TaggedGroupName = newProps.TaggedGroupName ?? TaggedGroupName,
                AutoAdded = newProps.AutoAdded ?? AutoAdded,
                Arguments = newProps.Arguments ?? Arguments,
                SelectedTestDevices = newProps.SelectedTestDevices ?? SelectedTestDevices,
                PinAccessOverrides = newProps.PinAccessOverrides ?? PinAccessOverrides,
                SelectedBusses = newProps.SelectedBusses ?? SelectedBusses,
                ID = newProps.ID ?? ID,
                FunctionLocation = newProps.FunctionLocation ?? FunctionLocation,
            };
            return result;
        }

        /// <summary>
        /// Returns false only when every field of other is either null or equal to this one's.
        /// Strings and FunctionLocation compare by value, and sequences by reference. A null flag
        /// falls back to this instance's value and so always matches. With Name "Test", {Name =
        /// "Test"} gives false and {Name = "Test2"} gives true.
        /// </summary>
        internal bool WillBeModifiedBy(RunnerTestFunctionProperties other )
        {
            if(       (other.Name == null || other.Name == Name)
                   && (other.Description == null || other.Description == Description)
                   && (other.Notes == null || other.Notes == Notes)
                   && (other.IsDefault?? IsDefault) == IsDefault
                   && (other.DoExternalSafeAfterTest ?? DoExternalSafeAfterTest) == DoExternalSafeAfterTest
                   && (other.ConditionName == null || other.ConditionName == ConditionName)
                   && (other.TaggedTestFunction ?? TaggedTestFunction) == TaggedTestFunction
                   && (other.TaggedGroupName == null || other.TaggedGroupName == TaggedGroupName)
                   && (other.AutoAdded ?? AutoAdded) == AutoAdded
                   && (other.Arguments == null || ReferenceEquals(other.Arguments, Arguments))
                   && (other.SelectedTestDevices == null || ReferenceEquals(other.SelectedTestDevices, SelectedTestDevices))
                   && (other.PinAccessOverrides == null || ReferenceEquals(other.PinAccessOverrides, PinAccessOverrides))
                   && (other.SelectedBusses == null || ReferenceEquals(other.SelectedBusses, SelectedBusses))
                   && (other.ID == null || other.ID == ID)
                   && (other.FunctionLocation == null || other.FunctionLocation.Equals(FunctionLocation)))
            {
                return false;
            }

            return true;
        }
    }
}
