/*
 * Holds process-wide debug switches (delays, verification and recording flags) in one shared
 * instance. Init may also load a debug assembly found next to this one and create its debug access
 * object by reflection. Access stays null until Init succeeds, and ShutDown only forwards to that
 * object. Also defines a pass/fail result type and an exception type for integrity checks.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using NLog;

namespace Melnotro.Sch.Core.Debug
{
    public class DebugAdapter
    {
        public bool TestMode { get; }

        public IDebugAccess Access { get; private set; }

        public bool IntegrityCheckersEnabled { get; set; }

        public bool Model2VerifyEnabled { get; set; }

        public int ProjectCompilationDelay { get; set; } = 0;

        public int SchematicCompilationDelay { get; set; } = 0;

        public int ProjectLoadingDelay { get; set; } = 0;

        public bool CompilationDisabled { get; set; } = false;

        public bool EditorRecording { get; set; } = false;

        public bool EditorRecordingMultiple { get; set; } = false;

        /// <summary>
        /// Gives each distinct object reference a numeric id the first time it is seen and returns
        /// the same id for that reference afterwards.
        /// </summary>
        public ObjectIDGenerator ReferenceMapping { get; } = new ObjectIDGenerator();

        #region Creation Debug Access

        /// <summary>
        /// Private, so the only instance is the static Instance below.
        /// </summary>
        private DebugAdapter()
        {
        }

        public void Init()
        {
            if (TestMode)
            {
                IntegrityCheckersEnabled = true;
            }

            // The location of the assembly holding this code is used, so the debug assembly is
            // looked for in that same directory.
            string thisDllPath = Assembly.GetExecutingAssembly().Location;
            var dir = Path.GetDirectoryName(thisDllPath);

            try
            {
                string debugComponentPath = Path.Combine(dir, "Melnotro.Sch.Debug.dll");
                // Without the debug assembly, Init returns with Access still null and only the
                // test-mode flag applied.
                if (!File.Exists(debugComponentPath))
                {
                    return;
                }
            
                var debugAssembly = Assembly.LoadFrom(debugComponentPath);
                // GetType returns null when the assembly lacks this type, and then nothing is
                // enabled or created.
                var debugAccessType = debugAssembly.GetType("Melnotro.Sch.Debug.Debug.DebugAccess");
                if (debugAccessType != null)
                {
                    // These flags are set before the instance is created, so they stay on even if
                    // creation throws or the cast below yields null.
                    IntegrityCheckersEnabled = true;
                    Model2VerifyEnabled = true;
                    // The 'as' cast gives null when the created type does not implement
                    // IDebugAccess, and the '?.' calls then do nothing.
                    Access = Activator.CreateInstance(debugAccessType) as IDebugAccess;
                    Access?.DebugViewAddLine("Init", LogLevel.Info);
                }
            }
            // We use unsafe try/catch for debug purposes only
            catch (Exception)
            {
            }
        }

        public void ShutDown()
        {
            // Does nothing when Init never created a debug access object.
            Access?.ShutDown();
        }

        /// <summary>
        /// Created when the class is first used; callers must still call Init themselves to load
        /// the debug component.
        /// </summary>
        public static DebugAdapter Instance { get; } = new DebugAdapter();

        #endregion
    }

    /// <summary>
    /// Message stays null when the single-argument constructor is used.
    /// </summary>
    public class IntegrityCheckerResult
    {
        public bool Result { get; }
        
        public string Message { get; }

        public IntegrityCheckerResult(bool result)
        {
            Result = result;
        }

        public IntegrityCheckerResult(bool result, string message): this(result)
        {
            Message = message;
        }
    }

    public class IntegrityCheckerException : Exception
    {
        public IntegrityCheckerException(string message) : base(message)
        {
        }
    }
}
