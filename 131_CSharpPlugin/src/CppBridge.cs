/*
 * Wraps the engine DLL's exported functions and turns their failure results into exceptions.
 * CreateView returns a handle, and every other call takes that handle as its first argument. The
 * result-returning functions treat the code 2 as failure and ignore or pass through every other
 * code. CreateView signals failure with a zero handle instead. UpdateBoardSuperassembly and
 * ProcessCommand also return a native pointer through an out parameter.
 */
using System;
using System.Runtime.InteropServices;

namespace CSharpPlugin
{
    #region class CppBridge

    internal class CppBridge
    {
        #region External functions of the unamanged library

        // functions exported by the Engine.dll

        [DllImport("Melnotro.MultiBoardAssembly.Engine.dll", EntryPoint = "CreateView")]
        public static extern /*scenemanager_handle*/UIntPtr ExternalCreateView(
			IntPtr hwnd
		);

        [DllImport("Melnotro.MultiBoardAssembly.Engine.dll", EntryPoint = "DestroyView")]
        public static extern /*scenemanager_result*/int ExternalDestroyView(
            /*scenemanager_handle*/UIntPtr scenemanager_handle
		);

        [DllImport("Melnotro.MultiBoardAssembly.Engine.dll", EntryPoint = "AddBoardSuperassembly")]
        public static extern /*scenemanager_result*/int ExternalAddBoardSuperassembly(
			/*scenemanager_handle*/UIntPtr scenemanager_handle,
			PCBLoad.ExportToCpp.ExportedPCBBoard board
		);

        [DllImport("Melnotro.MultiBoardAssembly.Engine.dll", EntryPoint = "UpdateBoardSuperassembly")]
        public static extern /*scenemanager_result*/int ExternalUpdateBoardSuperassembly(
			/*scenemanager_handle*/UIntPtr scenemanager_handle,
			PCBLoad.ExportToCpp.ExportedPCBBoard board,
			out IntPtr callbackPtr
		);

        [DllImport("Melnotro.MultiBoardAssembly.Engine.dll", EntryPoint = "DeleteCachedCallbacks")]
        public static extern /*scenemanager_result*/int ExternalDeleteCachedCallbacks(
			/*scenemanager_handle*/UIntPtr scenemanager_handle
		);

        /// <summary>
        /// The raw entry point is private, so commands can only be sent through the ProcessCommand
        /// wrapper, which applies the failure check.
        /// </summary>
        [DllImport("Melnotro.MultiBoardAssembly.Engine.dll", EntryPoint = "ProcessCommand")]
        private static extern /*scenemanager_result*/int ExternalProcessCommand(
			/*scenemanager_handle*/UIntPtr scenemanager_handle,
			Command.ExportedVariant cmd,
			out IntPtr callbackPtr
		);

        #endregion

        #region Wrappers of the external functions of the unamanged library

        // =============================================== //

        public static /*scenemanager_handle*/UIntPtr CreateView(
            IntPtr hwnd
        )
        {
            /*scenemanager_handle*/UIntPtr ret = ExternalCreateView(hwnd);
            // CreateView has no result code, so a zero handle is the only failure signal.
            if ( ret != UIntPtr.Zero ) {
                return ret;
            }
            throw new Exception("CreateView failed");
        }

        public static void DestroyView(
            /*scenemanager_handle*/UIntPtr scenemanager_handle
        )
        {
            var ret = ExternalDestroyView(scenemanager_handle);
            // Only 2 counts as failure. Any other code, including one this class does not know, is
            // silently accepted.
            if ( ret == 2 ) {
                throw new Exception("DestroyView failed");
            }
        }

        public static /*renderer_result*/int AddBoardSuperassembly(
			/*scenemanager_handle*/UIntPtr scenemanager_handle,
            PCBLoad.ExportToCpp.ExportedPCBBoard board
		)
        {
            var ret = ExternalAddBoardSuperassembly(scenemanager_handle, board);
            // Every code except 2 is returned to the caller unchanged, so values such as 0 and 1
            // reach the caller and it must tell them apart.
            if ( ret != 2 ) {
                return ret;
            }
            throw new Exception("AddBoardSuperassembly failed");
        }

        public static /*renderer_result*/int UpdateBoardSuperassembly(
			/*scenemanager_handle*/UIntPtr scenemanager_handle,
            PCBLoad.ExportToCpp.ExportedPCBBoard board,
			out IntPtr callbackPtr
		)
        {
            // The native call writes callbackPtr before the result is checked, so it is assigned
            // even on the path that throws.
            var ret = ExternalUpdateBoardSuperassembly(scenemanager_handle, board, out callbackPtr);
            if ( ret != 2 ) {
                return ret;
            }
            throw new Exception("UpdateBoardSuperassembly failed");
        }

        public static void DeleteCachedCallbacks(
			/*scenemanager_handle*/UIntPtr scenemanager_handle
		)
        {
            var ret = ExternalDeleteCachedCallbacks(scenemanager_handle);
            if ( ret == 2 ) {
                throw new Exception("DeleteCachedCallbacks failed");
            }
        }

        public static void ProcessCommand(
			/*scenemanager_handle*/UIntPtr scenemanager_handle,
			Command.ExportedVariant cmd,
			out IntPtr callbackPtr
		)
        {
            var ret = ExternalProcessCommand(scenemanager_handle, cmd, out callbackPtr);
            if ( ret == 2 ) {
                // The cast works because the enum's underlying type is int. For example, CType 28
                // gives "Command Command_ZoomToFit failed", while 99 falls outside the enum and
                // gives "Command failed".
                throw new Exception(Enum.IsDefined(typeof(Command.CommandType), cmd.CType) ? string.Format("Command {0} failed", (Command.CommandType)cmd.CType) : "Command failed");
            }
        }

        #endregion
    }

    #endregion
}
