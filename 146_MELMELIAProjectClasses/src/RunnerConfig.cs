/*
 * Holds a project's runner settings: logging, serial numbers, output, privileges, disabled
 * variants, post functions, fault dictionary and runtime. It converts them to and from the
 * serialisable RunnerProjectInfo. Assigning a different PostFunctions or FaultDictionary raises
 * PropertyChanged, and replacing Runtime detaches the old runtime and raises RuntimeChanged.
 * Resolve binds post functions, fault dictionary and runtime to a Project. Post-function and
 * runtime errors are kept for Errors, while fault-dictionary errors go to the project as soft
 * errors. Detach clears the kept errors and detaches the runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.ProjectClasses.Runner;

namespace MELMELIA.ProjectClasses
{


    public class RunnerConfig
    {
        /// <summary>
        /// Null until Resolve passes it by ref to ErrorList.Add; Detach sets it back to null, and
        /// Errors reads null as an empty sequence.
        /// </summary>
        private List<Error> m_errors;

        private PostFunctionsConfig m_postFunctions = new PostFunctionsConfig();
        private FaultDictionary m_faultDictionary = new FaultDictionary();
        private RuntimeInfo m_runtime = new RuntimeInfo();

        public event EventHandler PropertyChanged;
        public event EventHandler RuntimeChanged;

        public LoggingInfo Logging { get; set; } = new LoggingInfo();
        public SerialNumbersInfo SerialNumbers { get; set; } = new SerialNumbersInfo();
        public TestOutputInfo Output { get; set; } = new TestOutputInfo();
        public Privileges Privileges { get; set; } = new Privileges();
        public List<string> DisabledVariants { get; set; } = new List<string>();

        public bool ContinueOnTestFailure { get; set; } = false;

        public RuntimeInfo Runtime
        {
            get
            {
                return m_runtime;
            }

            set
            {
                Guard.AgainstNull(value, nameof(value));

                // Assigning the instance already held does nothing, so that runtime is not
                // detached and no event fires.
                if (m_runtime == value)
                {
                    return;
                }

                // The outgoing runtime is detached before the field changes, and RuntimeChanged
                // fires only after the new value is stored, so handlers read the new runtime.
                m_runtime.Detach();
                
                m_runtime = value;

                RuntimeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IEnumerable<Error> Errors => m_errors ?? Enumerable.Empty<Error>();

        public PostFunctionsConfig PostFunctions
        {
            get
            {
                return m_postFunctions;
            }

            set
            {
                Guard.AgainstNull(value, nameof(value));


                // The same value does nothing; a different one is stored and then PropertyChanged
                // is raised.
                if (m_postFunctions != value)
                {
                    m_postFunctions = value;

                    PropertyChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public FaultDictionary FaultDictionary
        {
            get
            {
                return m_faultDictionary;
            }
            set
            {
                Guard.AgainstNull(value, nameof(value));
                if (m_faultDictionary != value)
                {
                    m_faultDictionary = value;

                    PropertyChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public RunnerConfig()
        {

        }


        /// <summary>
        /// Parts are taken from info by reference, except PostFunctions, which is rebuilt from the
        /// test list's function entries. The setters still run, but no handler can be subscribed
        /// inside a constructor, so the events reach nobody. A null RuntimeInfo is rejected by the
        /// Runtime setter's guard.
        /// </summary>
        public RunnerConfig(RunnerProjectInfo info)
        {
            ContinueOnTestFailure = info.ContinueOnTestFailure;
            
            Runtime = info.RuntimeInfo;

            PostFunctions = new PostFunctionsConfig(info.TestListInfo.Functions);
            Logging = info.LogFileInfo;

            SerialNumbers = info.SerialsInfo;
            Output = info.Output;
            FaultDictionary = info.FaultDictionary;
            Privileges = info.Privileges;
            DisabledVariants = info.DisabledVariants;
        }

        /// <summary>
        /// Post functions are written inside the TestListInfo built from testList rather than at
        /// the top level, matching the constructor, which reads them from
        /// info.TestListInfo.Functions; all other parts are passed by reference.
        /// </summary>
        public RunnerProjectInfo ToSerialisableObject(TestList testList)
        {
            TestListInfo testListInfo = new TestListInfo(testList)
            {
                Functions = PostFunctions.ToSerialisableObject(),
            };

            return new RunnerProjectInfo()
            {
                ContinueOnTestFailure = ContinueOnTestFailure,
                FaultDictionary = FaultDictionary,
                LogFileInfo = Logging,
                Output = Output,
                Privileges = Privileges,
                RuntimeInfo = Runtime,
                SerialsInfo = SerialNumbers,
                TestListInfo = testListInfo,
                DisabledVariants = DisabledVariants
            };
        }

        /// <summary>
        /// Every part is cloned and the variant list is copied with ToList, except PostFunctions,
        /// which the copy shares with this instance. Runtime goes through its setter, so the copy's
        /// default runtime is detached first.
        /// </summary>
        public RunnerConfig Clone()
        {
            return new RunnerConfig()
            {
                ContinueOnTestFailure = ContinueOnTestFailure,
                FaultDictionary = FaultDictionary.Clone(),
                Logging = Logging.Clone(),
                Output = Output.Clone(),
                PostFunctions = PostFunctions,
                Privileges = Privileges.Clone(),
                Runtime = Runtime.Clone(),
                SerialNumbers = SerialNumbers.Clone(),
                DisabledVariants = DisabledVariants.ToList(),
            };
        }

        /// <summary>
        /// Post functions and fault dictionary are resolved before the runtime. Errors add to any
        /// already held until Detach resets them.
        /// </summary>
        internal void Resolve(Project project)
        {
            ResolvePostFunctions(project);
            ResolveRuntimeInfo(project);
        }

        private void ResolvePostFunctions(Project project)
        {
            foreach (Error error in m_postFunctions.Resolve(project))
            {
                ErrorList.Add(ref m_errors, error);
            }

            // Fault-dictionary errors are materialised and handed to the project as soft errors,
            // so they never appear in Errors.
            List<Error> errors = m_faultDictionary.Resolve(project).ToList();
            project.AddSoftErrors(errors);
        }

        private void ResolveRuntimeInfo(Project project)
        {
            Error error = Runtime.Resolve(project);
            if (error != null)
            {
                ErrorList.Add(ref m_errors, error);
            }
        }

        internal void Detach()
        {
            m_errors = null;

            Runtime.Detach();
        }
    }
}
