/*
 * Parameterless delegate whose returned object reaches native code as an interface pointer.
 */
using System;

using System.Runtime.InteropServices;

namespace RT_ScriptingSystem
{
    [return: MarshalAs(UnmanagedType.Interface)]
    public delegate Object TScriptItemFunc();
}
