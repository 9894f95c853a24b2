// Constants of the native solver interface used by this wrapper, written from their uses here (the header is not part of the code base).
namespace Melnotro.ImpedanceCalculator.SimbeorSDK
{
    public enum eSimbeorSDKResult
    {
        eSimbeorSDKResult_OK,
    }

    public enum eSimbeorSDK_BBSPICE_FileFormat
    {
    }

    public enum eSimbeorSDK_BitStreamType
    {
    }

    public enum eSimbeorSDK_BoundaryConditions
    {
    }

    public enum eSimbeorSDK_ComplexMatrixOutputFormat
    {
    }

    public enum eSimbeorSDK_DeembeddingLineSegment
    {
    }

    public enum eSimbeorSDK_DescriptorType
    {
    }

    public enum eSimbeorSDK_DetailLevel
    {
    }

    public enum eSimbeorSDK_FrequencySweepType
    {
        eSimbeorSDK_Tabulated,
    }

    public enum eSimbeorSDK_FrequencyUnit
    {
    }

    public enum eSimbeorSDK_GoalOperator
    {
    }

    public enum eSimbeorSDK_GoalValue
    {
    }

    public enum eSimbeorSDK_IOSpace
    {
    }

    public enum eSimbeorSDK_IOType
    {
    }

    public enum eSimbeorSDK_LN_AnalysisType
    {
    }

    public enum eSimbeorSDK_LN_SolverType
    {
    }

    public enum eSimbeorSDK_LengthUnit
    {
        eSimbeorSDK_Centimeter,
        eSimbeorSDK_Decimeter,
        eSimbeorSDK_Inch,
        eSimbeorSDK_Meter,
        eSimbeorSDK_Micrometer,
        eSimbeorSDK_Mil,
        eSimbeorSDK_Millimeter,
        eSimbeorSDK_Nanometer,
    }

    public enum eSimbeorSDK_LineCodeType
    {
    }

    public enum eSimbeorSDK_MatrixElements
    {
    }

    public enum eSimbeorSDK_MixtureModelType
    {
    }

    public enum eSimbeorSDK_PermeabilityModel
    {
    }

    public enum eSimbeorSDK_PolarizationLossModel
    {
    }

    public enum eSimbeorSDK_PolarizationPoleType
    {
    }

    public enum eSimbeorSDK_PortsGroupingAlgorithm
    {
    }

    public enum eSimbeorSDK_Precision
    {
    }

    public enum eSimbeorSDK_PropagationConstantValue
    {
        eSimbeorSDK_PhaseDelay,
    }

    public enum eSimbeorSDK_QSTMeshType
    {
    }

    public enum eSimbeorSDK_QSTStackupMeshing
    {
    }

    public enum eSimbeorSDK_QST_SLAE_SolverType
    {
    }

    public enum eSimbeorSDK_RoughnessModel
    {
        eSimbeorSDK_Hemispherical,
        eSimbeorSDK_HurayBracken,
        eSimbeorSDK_HuraySnowball,
        eSimbeorSDK_MGroiss,
        eSimbeorSDK_MHammerstad,
        eSimbeorSDK_NoRoughness,
    }

    public enum eSimbeorSDK_SMatrixNormalizationType
    {
    }

    public enum eSimbeorSDK_SignalLevels
    {
    }

    public enum eSimbeorSDK_StimulusType
    {
    }

    public enum eSimbeorSDK_StripShape
    {
        eSimbeorSDK_Rectangle,
        eSimbeorSDK_Trapezoid,
    }

    public enum eSimbeorSDK_SuperGridType
    {
    }

    public enum eSimbeorSDK_XTSide
    {
    }

    public enum eSimbeorSDK_ZoValue
    {
        eSimbeorSDK_Magnitude,
    }
}
