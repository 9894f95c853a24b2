namespace Melnotro.LayerStackManager.Properties {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melnotro.LayerStackManager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Branch_NamePattern {
            get {
                return ResourceManager.GetString("Branch_NamePattern", resourceCulture);
            }
        }

        internal static string BranchSection_NamePattern {
            get {
                return ResourceManager.GetString("BranchSection_NamePattern", resourceCulture);
            }
        }

        internal static string Choice_MakeStackSymmetric_Description {
            get {
                return ResourceManager.GetString("Choice_MakeStackSymmetric_Description", resourceCulture);
            }
        }

        internal static string Choice_MakeStackSymmetric_DisplayName {
            get {
                return ResourceManager.GetString("Choice_MakeStackSymmetric_DisplayName", resourceCulture);
            }
        }

        internal static string Choice_MakeStackSymmetric_MirrorAllDown {
            get {
                return ResourceManager.GetString("Choice_MakeStackSymmetric_MirrorAllDown", resourceCulture);
            }
        }

        internal static string Choice_MakeStackSymmetric_MirrorAllUp {
            get {
                return ResourceManager.GetString("Choice_MakeStackSymmetric_MirrorAllUp", resourceCulture);
            }
        }

        internal static string Choice_MakeStackSymmetric_MirrorBottomHalfUp {
            get {
                return ResourceManager.GetString("Choice_MakeStackSymmetric_MirrorBottomHalfUp", resourceCulture);
            }
        }

        internal static string Choice_MakeStackSymmetric_MirrorTopHalfDown {
            get {
                return ResourceManager.GetString("Choice_MakeStackSymmetric_MirrorTopHalfDown", resourceCulture);
            }
        }

        internal static string Confirmation_LoadDocument_UnavailableFeatures_Description {
            get {
                return ResourceManager.GetString("Confirmation_LoadDocument_UnavailableFeatures_Description", resourceCulture);
            }
        }

        internal static string Confirmation_LoadDocument_UnavailableFeatures_DisplayName {
            get {
                return ResourceManager.GetString("Confirmation_LoadDocument_UnavailableFeatures_DisplayName", resourceCulture);
            }
        }

        internal static string Feature_GenericStackup_DisplayName {
            get {
                return ResourceManager.GetString("Feature_GenericStackup_DisplayName", resourceCulture);
            }
        }

        internal static string Feature_ImpedanceCalculator_DisplayName {
            get {
                return ResourceManager.GetString("Feature_ImpedanceCalculator_DisplayName", resourceCulture);
            }
        }

        internal static string Feature_PrintedElectronicsStackup_DisplayName {
            get {
                return ResourceManager.GetString("Feature_PrintedElectronicsStackup_DisplayName", resourceCulture);
            }
        }

        internal static string Feature_RigidFlex_DisplayName {
            get {
                return ResourceManager.GetString("Feature_RigidFlex_DisplayName", resourceCulture);
            }
        }

        internal static string Feature_StandardStackup_DisplayName {
            get {
                return ResourceManager.GetString("Feature_StandardStackup_DisplayName", resourceCulture);
            }
        }

        internal static string Feature_ThreeDVisualization_DisplayName {
            get {
                return ResourceManager.GetString("Feature_ThreeDVisualization_DisplayName", resourceCulture);
            }
        }

        internal static string Messaging_Stackup_DeleteSharedQuestion {
            get {
                return ResourceManager.GetString("Messaging_Stackup_DeleteSharedQuestion", resourceCulture);
            }
        }

        internal static string Messaging_Stackup_DeleteTopSharedQuestion {
            get {
                return ResourceManager.GetString("Messaging_Stackup_DeleteTopSharedQuestion", resourceCulture);
            }
        }

        internal static string Messaging_Stackup_DeleteTopSharedTitle {
            get {
                return ResourceManager.GetString("Messaging_Stackup_DeleteTopSharedTitle", resourceCulture);
            }
        }

        internal static string SymmetryError_LayerPropertyMismatch {
            get {
                return ResourceManager.GetString("SymmetryError_LayerPropertyMismatch", resourceCulture);
            }
        }

        internal static string SymmetryError_LayerTypeMismatch {
            get {
                return ResourceManager.GetString("SymmetryError_LayerTypeMismatch", resourceCulture);
            }
        }

        internal static string SymmetryError_NoSymmetricLayer {
            get {
                return ResourceManager.GetString("SymmetryError_NoSymmetricLayer", resourceCulture);
            }
        }

        internal static string ToolTip_DrillCanNotBeMirroredIfCrossesLineOfSymmetry {
            get {
                return ResourceManager.GetString("ToolTip_DrillCanNotBeMirroredIfCrossesLineOfSymmetry", resourceCulture);
            }
        }

        internal static string ToolTip_DrillCanNotBeMirroredOnNonSymmetricStack {
            get {
                return ResourceManager.GetString("ToolTip_DrillCanNotBeMirroredOnNonSymmetricStack", resourceCulture);
            }
        }

        internal static string ToolTip_ThruHoleViaCanNotBeMirrored {
            get {
                return ResourceManager.GetString("ToolTip_ThruHoleViaCanNotBeMirrored", resourceCulture);
            }
        }

        internal static string ToolTip_ViaCanNotBeMirroredIfCrossesLineOfSymmetry {
            get {
                return ResourceManager.GetString("ToolTip_ViaCanNotBeMirroredIfCrossesLineOfSymmetry", resourceCulture);
            }
        }

        internal static string ToolTip_ViaCanNotBeMirroredOnNonSymmetricStack {
            get {
                return ResourceManager.GetString("ToolTip_ViaCanNotBeMirroredOnNonSymmetricStack", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerComponentOrientationMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerComponentOrientationMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerConstructionsMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerConstructionsMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerCooperOrientationMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerCooperOrientationMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerCoverlayExpansionMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerCoverlayExpansionMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerDielectricStrenghtMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerDielectricStrenghtMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerDKMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerDKMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerFrequenciesMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerFrequenciesMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerGlassTransTempMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerGlassTransTempMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerLossTangentMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerLossTangentMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerMaterialsMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerMaterialsMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerProcessMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerProcessMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerPullbackDistanceMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerPullbackDistanceMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerResinMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerResinMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerSolidMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerSolidMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerStackConnectionError {
            get {
                return ResourceManager.GetString("Validation_Board_LayerStackConnectionError", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerThicknessMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerThicknessMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerTypesMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerTypesMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerVolumeResistivityMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerVolumeResistivityMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_LayerWeightMismatch {
            get {
                return ResourceManager.GetString("Validation_Board_LayerWeightMismatch", resourceCulture);
            }
        }

        internal static string Validation_Board_StacksOverlapped {
            get {
                return ResourceManager.GetString("Validation_Board_StacksOverlapped", resourceCulture);
            }
        }

        internal static string Validation_Branch_NameDuplicate {
            get {
                return ResourceManager.GetString("Validation_Branch_NameDuplicate", resourceCulture);
            }
        }

        internal static string Validation_Branch_NameEmpty {
            get {
                return ResourceManager.GetString("Validation_Branch_NameEmpty", resourceCulture);
            }
        }

        internal static string Validation_Document_IdEmpty {
            get {
                return ResourceManager.GetString("Validation_Document_IdEmpty", resourceCulture);
            }
        }

        internal static string Validation_Document_NameEmpty {
            get {
                return ResourceManager.GetString("Validation_Document_NameEmpty", resourceCulture);
            }
        }

        internal static string Validation_Document_RevisionDateEmpty {
            get {
                return ResourceManager.GetString("Validation_Document_RevisionDateEmpty", resourceCulture);
            }
        }

        internal static string Validation_Document_RevisionIdEmpty {
            get {
                return ResourceManager.GetString("Validation_Document_RevisionIdEmpty", resourceCulture);
            }
        }

        internal static string Validation_DrillSpan_Duplicate {
            get {
                return ResourceManager.GetString("Validation_DrillSpan_Duplicate", resourceCulture);
            }
        }

        internal static string Validation_DrillSpan_StartLayerNotElectric {
            get {
                return ResourceManager.GetString("Validation_DrillSpan_StartLayerNotElectric", resourceCulture);
            }
        }

        internal static string Validation_DrillSpan_StartLayerNotFound {
            get {
                return ResourceManager.GetString("Validation_DrillSpan_StartLayerNotFound", resourceCulture);
            }
        }

        internal static string Validation_DrillSpan_StartStopLayersAreSame {
            get {
                return ResourceManager.GetString("Validation_DrillSpan_StartStopLayersAreSame", resourceCulture);
            }
        }

        internal static string Validation_DrillSpan_StopLayerNotElectric {
            get {
                return ResourceManager.GetString("Validation_DrillSpan_StopLayerNotElectric", resourceCulture);
            }
        }

        internal static string Validation_DrillSpan_StopLayerNotFound {
            get {
                return ResourceManager.GetString("Validation_DrillSpan_StopLayerNotFound", resourceCulture);
            }
        }

        internal static string Validation_DrillSpan_StopLayerOuterElectric {
            get {
                return ResourceManager.GetString("Validation_DrillSpan_StopLayerOuterElectric", resourceCulture);
            }
        }

        internal static string Validation_ImpedanceProfile_DisplayNameDuplicate {
            get {
                return ResourceManager.GetString("Validation_ImpedanceProfile_DisplayNameDuplicate", resourceCulture);
            }
        }

        internal static string Validation_ImpedanceProfile_ImpedanceNotPositive {
            get {
                return ResourceManager.GetString("Validation_ImpedanceProfile_ImpedanceNotPositive", resourceCulture);
            }
        }

        internal static string Validation_ImpedanceProfile_NameRegex {
            get {
                return ResourceManager.GetString("Validation_ImpedanceProfile_NameRegex", resourceCulture);
            }
        }

        internal static string Validation_ImpedanceProfile_ToleranceNotPositive {
            get {
                return ResourceManager.GetString("Validation_ImpedanceProfile_ToleranceNotPositive", resourceCulture);
            }
        }

        internal static string Validation_Layer_MaterialNameRegex {
            get {
                return ResourceManager.GetString("Validation_Layer_MaterialNameRegex", resourceCulture);
            }
        }

        internal static string Validation_Layer_MaterialNotFound {
            get {
                return ResourceManager.GetString("Validation_Layer_MaterialNotFound", resourceCulture);
            }
        }

        internal static string Validation_Layer_MaterialPropertyMismatch {
            get {
                return ResourceManager.GetString("Validation_Layer_MaterialPropertyMismatch", resourceCulture);
            }
        }

        internal static string Validation_Layer_NameDuplicate {
            get {
                return ResourceManager.GetString("Validation_Layer_NameDuplicate", resourceCulture);
            }
        }

        internal static string Validation_Layer_NameEmpty {
            get {
                return ResourceManager.GetString("Validation_Layer_NameEmpty", resourceCulture);
            }
        }

        internal static string Validation_Layer_NameRegex {
            get {
                return ResourceManager.GetString("Validation_Layer_NameRegex", resourceCulture);
            }
        }

        internal static string Validation_Layer_Ordering_AdjacentCoreLayers {
            get {
                return ResourceManager.GetString("Validation_Layer_Ordering_AdjacentCoreLayers", resourceCulture);
            }
        }

        internal static string Validation_Layer_Ordering_DuplicateLayer {
            get {
                return ResourceManager.GetString("Validation_Layer_Ordering_DuplicateLayer", resourceCulture);
            }
        }

        internal static string Validation_Layer_Ordering_InvalidPosition {
            get {
                return ResourceManager.GetString("Validation_Layer_Ordering_InvalidPosition", resourceCulture);
            }
        }

        internal static string Validation_Layer_Ordering_MiddleLayerIsFoil {
            get {
                return ResourceManager.GetString("Validation_Layer_Ordering_MiddleLayerIsFoil", resourceCulture);
            }
        }

        internal static string Validation_Layer_Ordering_NoIsolationBetweenElectricLayers {
            get {
                return ResourceManager.GetString("Validation_Layer_Ordering_NoIsolationBetweenElectricLayers", resourceCulture);
            }
        }

        internal static string Validation_Layer_Ordering_SurfaceFinishAndCopperOrientation {
            get {
                return ResourceManager.GetString("Validation_Layer_Ordering_SurfaceFinishAndCopperOrientation", resourceCulture);
            }
        }

        internal static string Validation_Layer_Ordering_SurfaceFinishBetweenFoilAndCore {
            get {
                return ResourceManager.GetString("Validation_Layer_Ordering_SurfaceFinishBetweenFoilAndCore", resourceCulture);
            }
        }

        internal static string Validation_Layer_Ordering_SurfaceFinishBetweenTwoFoil {
            get {
                return ResourceManager.GetString("Validation_Layer_Ordering_SurfaceFinishBetweenTwoFoil", resourceCulture);
            }
        }

        internal static string Validation_Layer_PropertyIncompatibleType {
            get {
                return ResourceManager.GetString("Validation_Layer_PropertyIncompatibleType", resourceCulture);
            }
        }

        internal static string Validation_Layer_PropertyMaxViolation {
            get {
                return ResourceManager.GetString("Validation_Layer_PropertyMaxViolation", resourceCulture);
            }
        }

        internal static string Validation_Layer_PropertyMinViolation {
            get {
                return ResourceManager.GetString("Validation_Layer_PropertyMinViolation", resourceCulture);
            }
        }

        internal static string Validation_Layer_PropertyNotDefined {
            get {
                return ResourceManager.GetString("Validation_Layer_PropertyNotDefined", resourceCulture);
            }
        }

        internal static string Validation_Layer_PropertyRangeViolation {
            get {
                return ResourceManager.GetString("Validation_Layer_PropertyRangeViolation", resourceCulture);
            }
        }

        internal static string Validation_Layer_PropertyRequired {
            get {
                return ResourceManager.GetString("Validation_Layer_PropertyRequired", resourceCulture);
            }
        }

        internal static string Validation_LayerStackSection_InsertIntoNotAvailable {
            get {
                return ResourceManager.GetString("Validation_LayerStackSection_InsertIntoNotAvailable", resourceCulture);
            }
        }

        internal static string Validation_Stack_MustHaveAtLeastOnePELayer {
            get {
                return ResourceManager.GetString("Validation_Stack_MustHaveAtLeastOnePELayer", resourceCulture);
            }
        }

        internal static string Validation_Stack_NameDuplicate {
            get {
                return ResourceManager.GetString("Validation_Stack_NameDuplicate", resourceCulture);
            }
        }

        internal static string Validation_Stack_NameEmpty {
            get {
                return ResourceManager.GetString("Validation_Stack_NameEmpty", resourceCulture);
            }
        }

        internal static string Validation_Stack_NameRegex {
            get {
                return ResourceManager.GetString("Validation_Stack_NameRegex", resourceCulture);
            }
        }

        internal static string Validation_Stack_Unconnected {
            get {
                return ResourceManager.GetString("Validation_Stack_Unconnected", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_BotRefAboveTrace {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_BotRefAboveTrace", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_BotRefAndTraceAreSame {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_BotRefAndTraceAreSame", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_BotRefNotElectric {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_BotRefNotElectric", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_BotRefNotFound {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_BotRefNotFound", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_CapacitanceNotPositive {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_CapacitanceNotPositive", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_EtchFactorEmpty {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_EtchFactorEmpty", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_GapEmpty {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_GapEmpty", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_GapNotPositive {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_GapNotPositive", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_ImpedanceEmpty {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_ImpedanceEmpty", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_ImpedanceErrorExceedsTolerance {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_ImpedanceErrorExceedsTolerance", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_ImpedanceNotPositive {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_ImpedanceNotPositive", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_InductanceNotPositive {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_InductanceNotPositive", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_InvalidClearanceToPlane {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_InvalidClearanceToPlane", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_PropagationDelayNotPositive {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_PropagationDelayNotPositive", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_TopAndBotRefEmpty {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_TopAndBotRefEmpty", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_TopAndBotRefsAreSame {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_TopAndBotRefsAreSame", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_TopRefAndTraceAreSame {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_TopRefAndTraceAreSame", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_TopRefBelowTrace {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_TopRefBelowTrace", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_TopRefNotElectric {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_TopRefNotElectric", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_TopRefNotFound {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_TopRefNotFound", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_WidthEmpty {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_WidthEmpty", resourceCulture);
            }
        }

        internal static string Validation_TransmissionLine_WidthNotPositive {
            get {
                return ResourceManager.GetString("Validation_TransmissionLine_WidthNotPositive", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_Duplicate {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_Duplicate", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_MicroViaSpansCoreLayer {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_MicroViaSpansCoreLayer", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_MicroViaSpansMoreThanOneDielectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_MicroViaSpansMoreThanOneDielectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_SkipMicroViaSpansNotOneElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_SkipMicroViaSpansNotOneElectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StartAndStopLayersNotOuterElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StartAndStopLayersNotOuterElectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StartAndStopLayersOuterElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StartAndStopLayersOuterElectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StartLayerNotElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StartLayerNotElectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StartLayerNotFound {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StartLayerNotFound", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StartLayerNotOuterElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StartLayerNotOuterElectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StartLayerOuterElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StartLayerOuterElectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StartStopLayersAreSame {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StartStopLayersAreSame", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StopLayerNotElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StopLayerNotElectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StopLayerNotFound {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StopLayerNotFound", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StopLayerNotOuterElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StopLayerNotOuterElectric", resourceCulture);
            }
        }

        internal static string Validation_ViaSpan_StopLayerOuterElectric {
            get {
                return ResourceManager.GetString("Validation_ViaSpan_StopLayerOuterElectric", resourceCulture);
            }
        }
    }
}
