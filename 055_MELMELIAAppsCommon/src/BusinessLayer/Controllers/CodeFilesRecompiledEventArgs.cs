/*
 * Event arguments that carry the CompilationType value supplied when code files are reported
 * recompiled.
 */
using System;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    public class CodeFilesRecompiledEventArgs : EventArgs
    {
        public CodeFilesRecompiledEventArgs(CompilationType type)
        {
            CompilationType = type;
        }

        public CompilationType CompilationType { get; }
    }
}
