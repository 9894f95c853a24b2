/*
 * Base class for the test functions of a runner test list. It fixes its properties at construction
 * from RunnerTestFunctionProperties and leaves function identity, modification, copying and
 * project-specific resolution to subclasses. Resolve runs the subclass ResolveCore, limits the
 * arguments to the function's parameter count and validates them, resolves devices and pin-access
 * overrides, and looks up the named condition. It marks the function resolved only when nothing
 * was reported. Detach undoes that project-bound state, and Properties snapshots current values
 * for comparisons and edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Preamble;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{
    public abstract class RunnerTestFunction : IPreambleItem, IEquatable<RunnerTestFunction>, IDeepEquatable<RunnerTestFunction>
    {
        /// <summary>
        /// The user-given name, or "" when none was given, because Complete replaces null with "".
        /// Name then falls back to DefaultDisplayName.
        /// </summary>
        protected readonly string m_overriddenName;

        /// <summary>
        /// How many leading entries of AllArguments ValidArguments exposes. It starts at the full
        /// count, Resolve sets it to FunctionParameterCount, and Detach restores the full count.
        /// </summary>
        private int m_validArgumentCount;
        /// <summary>
        /// Shared by every instance; each lazily generated ID takes its current value and
        /// increments it.
        /// </summary>
        private static int m_counter;
        private String m_id;

        public abstract String DefaultDisplayName { get; }
        public abstract String Function { get; }

        public string Name => IsNameSet ? m_overriddenName : DefaultDisplayName;
        public bool IsNameSet => !String.IsNullOrEmpty(m_overriddenName);
        public String Description { get; }

        public String Notes { get; }

        public String ID
        {
            get
            {
                // When no ID was supplied, the first read takes the counter's value and advances
                // it, so the first generated ID is "0" and the next "1"; later reads return the
                // stored string.
                return m_id ?? (m_id = (m_counter++).ToString());
            }
            private set
            {
                // A null ID from the properties is ignored, leaving m_id unset so the getter
                // generates one.
                if (value != null)
                {
                    m_id = value;
                }
            }
        }


        public bool IsDefault { get; }

        public string ConditionName { get; }
        public RunnerCondition Condition { get; private set; }
        public IEnumerable<TestFunctionArgument> AllArguments { get; }
        /// <summary>
        /// Take stops at the list's end. With 3 arguments and a count of 2, the first two are
        /// returned; with a count of 5, all three are returned.
        /// </summary>
        public IEnumerable<TestFunctionArgument> ValidArguments => AllArguments.Take(m_validArgumentCount);
        public virtual IEnumerable<DeviceRef> SelectedTestDevices => Enumerable.Empty<DeviceRef>();

        public IEnumerable<BusAccessOverride> PinAccessOverrides { get; }
        public IEnumerable<DeviceBusInfo> SelectedBusses { get; }
        public bool DoExternalSafeAfterTest { get; }
        public FileLocation Location { get; set; }
        public bool Resolved { get; private set; }
        public FileLocation FunctionLocation { get; internal set; }
        public virtual FileLocation DisplayLocation => FunctionLocation;

        public int FunctionParameterCount { get; internal set; }

        public virtual bool IsSerialNumberFunction => false;
        
        public bool TaggedTestFunction { get; }

        public string TaggedGroupName { get; }

        public bool AutoAdded { get; }

        /// <summary>
        /// Name here is the overridden name, not the display name, so an unnamed function gives "".
        /// Reading ID may generate an ID as a side effect.
        /// </summary>
        internal RunnerTestFunctionProperties Properties => new RunnerTestFunctionProperties()
        {
            Name = m_overriddenName,
            Description = Description,
            Notes = Notes,
            IsDefault = IsDefault,
            DoExternalSafeAfterTest = DoExternalSafeAfterTest,
            ConditionName = ConditionName,
            TaggedTestFunction = TaggedTestFunction,
            TaggedGroupName = TaggedGroupName,
            AutoAdded = AutoAdded,
            Arguments = AllArguments,
            SelectedTestDevices = SelectedTestDevices,
            PinAccessOverrides = PinAccessOverrides,
            SelectedBusses = SelectedBusses,
            ID = ID,
            FunctionLocation = FunctionLocation,
        };

        protected RunnerTestFunction(RunnerTestFunctionProperties props)
        {
            // Complete fills defaults so the .Value reads below cannot fail on a missing flag. The
            // ToList calls store this instance's own lists, so later changes to the caller's
            // sequences do not reach it.
            RunnerTestFunctionProperties completeProps = Guard.AgainstNull(props, nameof(props)).Complete();

            m_overriddenName = completeProps.Name;
            Description = completeProps.Description;
            Notes = completeProps.Notes;
            IsDefault = completeProps.IsDefault.Value;
            DoExternalSafeAfterTest = completeProps.DoExternalSafeAfterTest.Value;
            ConditionName = completeProps.ConditionName;
            TaggedTestFunction = completeProps.TaggedTestFunction.Value;
            TaggedGroupName = completeProps.TaggedGroupName;
            AutoAdded = completeProps.AutoAdded.Value;
            PinAccessOverrides = completeProps.PinAccessOverrides.ToList();
            SelectedBusses = completeProps.SelectedBusses.ToList();
            var allArgs = completeProps.Arguments.ToList();
            AllArguments = allArgs;
            // Every argument counts as valid until Resolve learns the function's parameter count.
            m_validArgumentCount = allArgs.Count;
            ID = props.ID;
            Condition = RunnerCondition.None;
            // With no location given, the default FileLocation value is used.
            FunctionLocation = completeProps.FunctionLocation.GetValueOrDefault();
        }

        /// <summary>
        /// True when applying newProps would change any base property. Sequences compare by
        /// reference, so an equal but new list still counts as a change.
        /// </summary>
        protected bool AreBasePropertiesChanging(RunnerTestFunctionProperties newProps)
        {
          return Properties.WillBeModifiedBy(newProps);
        }



        /// <summary>
        /// Returns this when its Name is unused. Otherwise it appends _1, _2, and so on to Name
        /// until it finds a free name: "Test" against {"Test", "Test_1"} gives "Test_2". Modify
        /// then changes only the name. existingNames itself is not updated.
        /// </summary>
        internal RunnerTestFunction FindUniqueName(ICollection<string> existingNames)
        {
            Guard.AgainstNull(existingNames, nameof(existingNames));
            if (!existingNames.Contains(Name))
            {
                return this;
            }

            string prefix = Name;
            string testName = prefix;

            int index = 1;
            while (existingNames.Contains(testName))
            {
                testName = $"{prefix}_{index++}";
            }

            return Modify(new RunnerTestFunctionProperties { Name = testName });
        }

        /// <summary>
        /// Restores the state before Resolve: no condition, detached overrides, not resolved, and
        /// all arguments visible again through ValidArguments.
        /// </summary>
        public virtual void Detach()
        {
            Condition = RunnerCondition.None;
            PinAccessOverrides.ForEach(b => b.Detach());
            Resolved = false;
            m_validArgumentCount = AllArguments.Count() ;
        }

        public IEnumerable<Error> Resolve(Project project)
        {
            List<Error> errors = null;

            IEnumerable<Error> resolveErrors = ResolveCore(project);

            ErrorList.Add(ref errors, resolveErrors);


            // The argument checks are skipped only when there are neither arguments nor
            // parameters. Otherwise the arguments are trimmed to the parameter count (4 arguments
            // and 2 parameters validate the first two), then checked by the project and for
            // compilation errors.
            if (AllArguments.Any() || FunctionParameterCount > 0)
            {
                m_validArgumentCount = FunctionParameterCount;

                List<TestFunctionArgument> validArguments = ValidArguments.ToList();
                IEnumerable<Error> validationErrors = project.TestFunctions.ValidateArguments(this, validArguments);
                ErrorList.Add(ref errors, validationErrors);

                IEnumerable<Error> compilationErrors = validArguments.SelectMany(a => a.CompilationState.Errors);
                ErrorList.Add(ref errors, compilationErrors);
            }

            // Selected devices are resolved, but this step adds nothing to the returned errors.
            SelectedTestDevices.ForEach(d => d.Resolve(project, null));

            IEnumerable<Error> overrideErrors = PinAccessOverrides.SelectMany(p => p.Resolve(project));
            ErrorList.Add(ref errors, overrideErrors);

            // ConditionName is never null here because Complete turned null into "", and "" means
            // no condition. A name the test list lacks adds an error and falls back to None, so
            // Condition is not left null.
            if (ConditionName.Length > 0)
            {
                Condition = project.TestList.Conditions.FirstOrDefault(c => c.Name == ConditionName);
                if (Condition == null)
                {
                    Error error = new Error($"Unable to find condition {ConditionName}");
                    ErrorList.Add(ref errors, error);
                    Condition = RunnerCondition.None;
                }
            }
            else
            {
                Condition = RunnerCondition.None;
            }

            // The function counts as resolved only when the error list was never created by any
            // earlier step.
            if (errors == null)
            {
                Resolved = true;
                return Enumerable.Empty<Error>();
            }
            else
            {
                Resolved = false;
                return errors;
            }
        }
        /// <summary>
        /// Writer and reader devices are checked only for overrides whose test device is on
        /// oldName. Buses and selected test devices are checked on their own. Renaming happens in
        /// place on the held objects.
        /// </summary>
        public virtual void RenameBoard(string oldName, string newName)
        {
            foreach(BusAccessOverride pinAccessOverride in PinAccessOverrides)
            {
                if (pinAccessOverride.TestDevice?.BoardName == oldName)
                {
                    pinAccessOverride.TestDevice.RenameBoard(newName);
                    if (pinAccessOverride.Writer.Device?.BoardName == oldName)
                    {
                        pinAccessOverride.Writer.Device.RenameBoard(newName);
                    }
                    if (pinAccessOverride.Reader.Device?.BoardName == oldName)
                    {
                        pinAccessOverride.Reader.Device.RenameBoard(newName);
                    }
                }
            }
            foreach (DeviceBusInfo bus in SelectedBusses)
            {
                if (bus.Board == oldName)
                {
                    bus.Board = newName;
                }
            }
            foreach (var serialNum in SelectedTestDevices)
            {
                if (serialNum.BoardName == oldName)
                {
                    serialNum.RenameBoard(newName);
                }
            }
        }
       

        public XJEaseFunctionProperties GetTaggedProperties(Project preamble)
        {
            return preamble.TestFunctions.GetTaggedProperties(this);
        }

        /// <summary>
        /// Lazily yields one compatibility entry when a name, description or notes are set, and
        /// another when any argument is supplied. Both are labelled "group.Name" by the local rc,
        /// e.g. "Test function: 'Main.Power'".
        /// </summary>
        internal virtual IEnumerable<CompatVersionInfo<ProjectCompatVersion>> EnumerateCompatVersionInfo(string groupName)
        {
            if(IsNameSet || Description.Length > 0 || Notes.Length > 0)
            {
                yield return ProjectCompatVersion.NewTestList.ToInfo(rc());
            }

            if (AllArguments.Any())
            {
                yield return ProjectCompatVersion.NewTestList.ToInfo("One or more functions have arguments supplied", rc());
            }

            IEnumerable<string> rc()
            {
                return new[] { $"Test function: '{groupName}.{Name}'" };
            }
            
        }

        /// <summary>
        /// Compares only the editable scalar fields, with Name compared as the display name.
        /// Function, arguments, overrides, buses and devices are not compared.
        /// </summary>
        public virtual bool DeepEquals(RunnerTestFunction other)
        {
            if (other == null)
            {
                return false;
            }
            return IsDefault == other.IsDefault
                && ConditionName.Equals(other.ConditionName)
                && DoExternalSafeAfterTest == other.DoExternalSafeAfterTest
                && Name == other.Name
                && Description == other.Description
                && Notes == other.Notes
                && AutoAdded == other.AutoAdded;
        }
        public override bool Equals(object obj)
        {
            // Any object that is not a RunnerTestFunction becomes null, and the typed overload
            // returns false for it.
            var testFunction = obj as RunnerTestFunction;
            return Equals(testFunction);
        }

        public virtual bool Equals(RunnerTestFunction other)
        {
            if (other == null)
            {
                return false;
            }
            // Identity is the function plus the overridden name, so two unnamed entries for the
            // same function are equal whatever their other fields.
            return Function == other.Function
                && m_overriddenName == other.m_overriddenName;
        }

        public override int GetHashCode()
        {
            // Uses Function alone, which stays consistent with Equals, since equal instances share
            // Function.
            return Function.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        public abstract RunnerTestFunction Modify(RunnerTestFunctionProperties props);

        /// <summary>
        /// Called first by Resolve; its errors lead the returned list.
        /// </summary>
        protected abstract IEnumerable<Error> ResolveCore(Project preamble);

        public abstract RunnerTestFunction CopyWithNewID();
        public abstract void Visit(IRunnerTestFunctionVisitor visitor);
    }
}
