using RT_ScriptingSystem;
using Basic;

namespace RT_ScriptingSystem
{
    /// <summary>
    /// Declared as byte, so the ordinal is the wire value; append new states only.
    /// </summary>
    public enum TDebuggerState : byte { dsDisabled, dsReady, dsRunning, dsPaused,
    // Names the callers use for these members.
    dsPause = dsPaused,
}
}
