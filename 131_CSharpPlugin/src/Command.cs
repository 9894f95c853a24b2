/*
 * Carries one operation for the native engine as a command type plus two integer and three string
 * parameters, all fixed by the constructor. GetExportedVariant copies these values into
 * ExportedVariant, whose layout is pinned so it can be passed by value to the engine's
 * ProcessCommand entry point. The type crosses that boundary as its plain integer value, so
 * renumbering a member changes what the engine receives.
 */
using System.Runtime.InteropServices;


namespace CSharpPlugin
{
	public class Command
	{
		/// <summary>
		/// Every member has an explicit value, running without gaps from 0 to 76.
		/// CppBridge.ProcessCommand calls Enum.IsDefined on the raw integer to name a failed
		/// command, so a value outside this set produces only the generic "Command failed" message.
		/// </summary>
		public enum CommandType
        {
			SwitchModeTo_MoveAssemblies = 0,
			SwitchModeTo_MateAssemblies = 1,
			SwitchModeTo_MoveComponents = 2,
			SwitchModeTo_MateComponents = 3,
            SwitchModeTo_MeasureDistance = 4,
			Command_ApplyComponentsMoving = 5,
			Command_Update = 6,
			Command_ExportToSTEPFile = 7,
			Command_ExportToXTFile = 8,
			Command_ExportToPDF3DFile = 9,
			Command_Mating_DeleteConstraint = 10,
			Command_Mating_ApplyConstraintSettings = 11,
			Command_Mating_ApplyConstraintDirection = 12,
			Command_Mating_ApplyConstraintType = 13,
			Command_RemoveSuperassembly = 14,
			Command_AddMates = 15,
			Command_SetAssemblyLocking = 16,
			Command_AutoPlaceParts = 17,
            Command_ForcedRefreshVisual = 18,
			Command_SwitchClipPlanesEnable = 19,
			Command_SwitchClipPlaneVisibility = 20,
			Command_MeasureDistance = 21,
			Command_RemoveMeasuredDistances = 22,
            Command_GetComponentHeightsFromBoardface = 23,
			Command_RemoveComponents = 24,
			Command_CheckCollisions = 25,
            Command_ClearViolations = 26,
			Command_Zoom = 27,
			Command_ZoomToFit = 28,
			Command_SetDisplayUnits = 29,
			Command_ApplyTransform = 30,
			Command_ApplyHybridTransform = 31,
			Command_CameraReset = 32,
			Command_CameraApplyState = 33,
			Command_CameraRotate = 34,
			Command_CameraZoom = 35,
			Command_CameraPan = 36,
			Command_CameraSwitchGrid = 37,
			Command_CameraSwitchProjectionType = 38,
			Command_CameraSetProjectionType = 39,
			Command_SetPartTransparent = 40,
			Command_SetComponentTransparent = 41,
			Command_SetLayerVisible = 42,
            Command_ApplyVisualSettings = 43,
			Command_ResetMatingRestorer = 44,
			Command_MoveToFixedDirection = 45,
			Command_GetHiddenComponents = 46,
			Command_GetTransparentComponents = 47,
			Command_CrashMe = 48,
			WindowEvent_Resize = 49,
			UserInput_MouseClick = 50,
			UserInput_MouseWheel = 51,
			UserInput_MouseLeftDown = 52,
			UserInput_MouseMiddleDown = 53,
			UserInput_MouseRightDown = 54,
			UserInput_MouseLeftUp = 55,
			UserInput_MouseMiddleUp = 56,
			UserInput_MouseRightUp = 57,
			UserInput_MouseMove = 58,
			UserInput_KeyDown = 59,
			UserInput_KeyUp = 60,
			UserInput_AllKeysReset = 61,
			UserInput_AllMouseButtonsReset = 62,
			Update_Highlighting = 63,
			Update_Selection = 64,
			Update_Visibility = 65,
			SaveSceneToFile = 66,
			Command_ReplaceSTEPPart = 67,
			SDKCommand_FindFaceByRaycast = 68,
			SDKCommand_FindNearestGlyph = 69,
			SDKCommand_CreateMate = 70,
			SDKCommand_CreateMateWithSettings = 71,
			SDKCommand_ConvertLocalToWorldPosition = 72,
			SDKCommand_ConvertLocalToWorldDirection = 73,
			SDKCommand_ConvertWorldToLocalPosition = 74,
			SDKCommand_ConvertWorldToLocalDirection = 75,
			SDKCommand_CalculateMatingSettings = 76 
		}

    #region StructLayout

		/// <summary>
		/// Sequential layout with Pack = 1 fixes the binary form as three 4-byte ints followed by
		/// three string pointers, with no padding between fields. Reordering, adding or resizing a
		/// field changes what the native side reads.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ExportedVariant
		{
			public int      CType;
			public int      ParamIntA;
			public int      ParamIntB;
			/// <summary>
			/// Each string marshals as a pointer to a null-terminated UTF-16 buffer, and a null
			/// string becomes a null pointer.
			/// </summary>
			[MarshalAs(UnmanagedType.LPWStr)]
			public string   ParamStrA;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string   ParamStrB;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string   ParamStrC;
		}

    #endregion

    #region Instance properties

        /// <summary>
        /// All six properties have private setters, so a command cannot change after it is
        /// constructed.
        /// </summary>
        public CommandType CType { get; private set; }

		public int ParamIntA { get; private set; }

		public int ParamIntB { get; private set; }

		public string ParamStrA { get; private set; }

		public string ParamStrB { get; private set; }

		public string ParamStrC { get; private set; }
		
	#endregion

		/// <summary>
		/// Unused parameters default to 0 and null, so a command that needs no arguments can be
		/// built from its type alone, e.g. new Command(CommandType.Command_ZoomToFit).
		/// </summary>
		public Command(CommandType ctype, int pinta = 0, int pintb = 0, string paramstra = null, string paramstrb = null, string paramstrc = null)
		{
			CType = ctype;
			ParamIntA = pinta;
			ParamIntB = pintb;
			ParamStrA = paramstra;
			ParamStrB = paramstrb;
			ParamStrC = paramstrc;
		}

		public ExportedVariant GetExportedVariant()
		{
			// The struct is declared without new, so C# definite assignment requires every field
			// to be set below before it is returned. A field added to ExportedVariant without a
			// matching assignment here will not compile.
			ExportedVariant exportedVariant;
			exportedVariant.CType = (int)CType;
			exportedVariant.ParamIntA = ParamIntA;
			exportedVariant.ParamIntB = ParamIntB;
			exportedVariant.ParamStrA = ParamStrA;
			exportedVariant.ParamStrB = ParamStrB;
			exportedVariant.ParamStrC = ParamStrC;
			return exportedVariant;
		}
	}
}
