/*
 * Declares two native functions exported by common.dll, UserSetCodePage and
 * UserRestoreInitialCodePage, for managed code to call through P/Invoke; both take no arguments
 * and return nothing.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MELMELIA.Cad.Pinmap;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Hardware.SVF.SVFData;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.ExternalApi;

namespace MELMELIA.XJEase.Runtime
{
    static class NativeMethods
    {
        /// <summary>
        /// Cdecl must match how the export is built, or the stack is left unbalanced on 32-bit x86.
        /// </summary>
        [DllImport ( "common.dll", CallingConvention = CallingConvention.Cdecl )]
        public static extern void UserRestoreInitialCodePage();

        [DllImport ( "common.dll", CallingConvention = CallingConvention.Cdecl )]
        public static extern void UserSetCodePage();
    }
}
