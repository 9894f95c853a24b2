/*
 * Byte-sized enum with three values: spkForm, spkProcedure and spkModule.
 */
using RT_ScriptingSystem;
using Basic;

namespace RT_ScriptingSystem
{
    public enum TStartupProcKind : byte { spkForm, spkProcedure, spkModule }
}
