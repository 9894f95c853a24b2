/*
 * Declares the managed mirrors of native option, input and result records that are exchanged with
 * the SDK through platform invoke. Each struct uses sequential layout, so the marshaler places
 * fields in declaration order; renaming a field is harmless, but reordering, inserting or retyping
 * one changes every offset after it. Enum-typed fields travel as their underlying integral type.
 * Boolean fields marked I1 take one byte, and string fields marked LPStr travel as pointers to
 * null-terminated ANSI text. IntPtr fields are passed as raw addresses with no conversion.
 */
using System;
using System.Runtime.InteropServices;

namespace Melnotro.ImpedanceCalculator.SimbeorSDK
{
	#region SDK Constants
	#endregion

	#region SDK Structures
	/// <summary>
	/// Options record for the 3DML solver path. It mixes int, enum and one-byte flags, so the
	/// native side sees exactly this sequence of field sizes. Keep each MarshalAs(I1) attached to
	/// its flag, because removing one widens that field and shifts everything after it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_3DML_Options_struct
	{
		/// <summary>
		/// An integer ratio, while the 3DTF record carries its cover distance ratio as a double.
		/// The two are not interchangeable, since the field type sets its size in the layout.
		/// </summary>
		public int iDefaultCoverDistanceToMaxTraceWidthRatio;
		public eSimbeorSDK_BoundaryConditions defaultCoverType;
		public int iMaxWavelengthToBoxSizeRatio;
		/// <summary>
		/// Without I1, a C# bool marshals as a four-byte Win32 BOOL. That would move all later
		/// fields away from their native offsets.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool bCollapseThickMetalLayers;
		[MarshalAs(UnmanagedType.I1)]
		public bool bDoNotCollapseCriticalLayers;
		[MarshalAs(UnmanagedType.I1)]
		public bool bIgnoreLosses;
		[MarshalAs(UnmanagedType.I1)]
		public bool bCurrentVariablesInPlaneLayers;
		public int iLatticeXCellDivider;
		public int iLatticeYCellDivider;
		public int iMinCellsPerWavelength;
		public int iMaxCellsPerWavelength;
		/// <summary>
		/// Stored as the enum's underlying integral value. An enum value the native side does not
		/// know still marshals without error.
		/// </summary>
		public eSimbeorSDK_SuperGridType superGridType;
		public int iOptimalCellsPerWavelength;
		[MarshalAs(UnmanagedType.I1)]
		public bool bMergeMediumLayersIfPossible;
		[MarshalAs(UnmanagedType.I1)]
		public bool bMeshTriangulatedGeometry;
		[MarshalAs(UnmanagedType.I1)]
		public bool bLineSegmentMultiportParameters;
		[MarshalAs(UnmanagedType.I1)]
		public bool bProcessGeometricSymmetry;
		[MarshalAs(UnmanagedType.I1)]
		public bool bPreferOneLevelGGFBuildingAlgorithm;
		[MarshalAs(UnmanagedType.I1)]
		public bool bCalibrateTLinePorts;
		[MarshalAs(UnmanagedType.I1)]
		public bool bDeembedTLineInputs;
		public eSimbeorSDK_DeembeddingLineSegment deembeddingLineSegment;
		[MarshalAs(UnmanagedType.I1)]
		public bool bProcessStripEdgeCells;
		[MarshalAs(UnmanagedType.I1)]
		public bool bBuildRationalCompactModel;
		[MarshalAs(UnmanagedType.I1)]
		public bool bComputeTDResponseMatrix;
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseFastN2MatrixSolver;
		[MarshalAs(UnmanagedType.I1)]
		public bool bImproveSolutionAccuracy;
		[MarshalAs(UnmanagedType.I1)]
		public bool bCheckLossesInReferencePlanes;
		/// <summary>
		/// The report level and the debug dump level share one enum type but are set independently.
		/// Every options record in this file that has both lists the report level first.
		/// </summary>
		public eSimbeorSDK_DetailLevel reportDetailLevel;
		public eSimbeorSDK_DetailLevel debugDumpDetailLevel;
	}
	/// <summary>
	/// Options record for the 3DTF solver path. It shares several flag names with the 3DML record
	/// (symmetry, de-embedding, compact model, TD response matrix), but the two layouts differ and
	/// cannot be swapped.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_3DTF_Options_struct
	{
		public double dDefaultCoverDistanceToMinAreaSizeRatio;
		public eSimbeorSDK_BoundaryConditions defaultCoverType;
		public eSimbeorSDK_QSTMeshType meshType;
		public eSimbeorSDK_QSTStackupMeshing stackupMeshing;
		public int iOptimalNumberOfElementsPerWavelength;
		public int iNumberOfAdaptationSteps;
		public int iNumberOfBufferLayers;
		public double dAdaptationAngleThreshold;
		public int iMaxNumberOfElements;
		[MarshalAs(UnmanagedType.I1)]
		public bool bMeshConductorInterior;
		[MarshalAs(UnmanagedType.I1)]
		public bool bEnableConformalElements;
		public int iPMLNumberOfLayers;
		public double dPMLMaxSigma;
		public double dPMLMaxStretch;
		[MarshalAs(UnmanagedType.I1)]
		public bool bLineSegmentMultiportParameters;
		[MarshalAs(UnmanagedType.I1)]
		public bool bProcessGeometricSymmetry;
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseQRElementBuildingAlgorithm;
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseSMatrixElementDescriptors;
		[MarshalAs(UnmanagedType.I1)]
		public bool bImposeBCLocally;
		[MarshalAs(UnmanagedType.I1)]
		public bool bIgnoreRedundantPolarization;
		/// <summary>
		/// The name is kept as it stands. It is an enum and so marshals as an integer.
		/// </summary>
		public eSimbeorSDK_QST_SLAE_SolverType SLAE_SolverType;
		[MarshalAs(UnmanagedType.I1)]
		public bool bDeembedTLineInputs;
		public eSimbeorSDK_DeembeddingLineSegment deembeddingLineSegment;
		[MarshalAs(UnmanagedType.I1)]
		public bool bBuildRationalCompactModel;
		[MarshalAs(UnmanagedType.I1)]
		public bool bComputeTDResponseMatrix;
		[MarshalAs(UnmanagedType.I1)]
		public bool bComputeFieldViewData;
		public eSimbeorSDK_DetailLevel reportDetailLevel;
		public eSimbeorSDK_DetailLevel debugDumpDetailLevel;
	}

	/// <summary>
	/// Parameters for automatic lattice sizing. The three cells-per-width values form a minimum,
	/// optimal and maximum trio. The two flags are one-byte values.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_AutoLatticeParameters_struct
	{
		public int iMinCellsPerWidth;
		public int iOptimalCellsPerWidth;
		public int iMaxCellsPerWidth;
		public int iSidewallMarginMultiplier;
		public int iLineSegmentLengthMultiplier;
		[MarshalAs(UnmanagedType.I1)]
		public bool bExactOutlineFit;
		[MarshalAs(UnmanagedType.I1)]
		public bool bAutoFixHalfCellOffset;
	}

	/// <summary>
	/// Holds the real part and then the imaginary part as two doubles. That gives 16 bytes with no
	/// padding, so the order must not be swapped.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_Complex_struct
	{
		public double real;
		public double imag;
	}

	/// <summary>
	/// Conductor model parameters. It has no CharSet because it contains no strings.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_Conductor_struct
	{
		/// <summary>
		/// Use only to simulate references to annealed copper.
		/// Use SimbeorSDK_MaterialDefinition_SetSignalConductorModel to set.
		/// </summary>
		public double dRelativeResistivity;
		/// <summary>
		/// This is the only field between the two documented fields and carries no usage note of
		/// its own.
		/// </summary>
		public double dTemperatureCoefficient;

		/// <summary>
		/// Use only to simulate transparent metallization.
		/// Use SimbeorSDK_MaterialDefinition_SetSignalConductorModel to set.
		/// </summary>
		public double dDrudeRelaxationFrequency;
	}

	/// <summary>
	/// A single length-unit enum. The record still has to be passed as a struct wherever the native
	/// call expects one.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_DefaultUnits_struct
	{
		public eSimbeorSDK_LengthUnit lengthUnit;
	}

	/// <summary>
	/// Extra dielectric parameters. The trailing one-byte flag comes after two doubles, so its
	/// position in the layout depends on the doubles staying eight bytes each.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_DielectricExtraParameters_struct
	{
		/// <summary>
		/// Use only to simulate nonpolarization free currents.
		/// Use SimbeorSDK_DielectricDefinition_SetExtraParameters.
		/// </summary>
		public double dBulkConductivity;
		public double dRelativePermeability;
		[MarshalAs(UnmanagedType.I1)]
		public bool bNoModulationOrImbalance;
	}

	/// <summary>
	/// One-pole Debye dielectric. Permittivity and loss tangent are given at dMeasurementFrequency,
	/// and dRelaxationFrequency is the fourth double.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_DielectricOnePoleDebye_struct
	{
		public double dRelativePermittivity;
		public double dLossTangent;
		public double dMeasurementFrequency;
		public double dRelaxationFrequency;
	}

	/// <summary>
	/// Wideband Debye dielectric. It has the same first three fields as the one-pole record, and
	/// the relaxation frequency is replaced by a low and a high frequency bound.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_DielectricWidebandDebye_struct
	{
		public double dRelativePermittivity;
		public double dLossTangent;
		public double dMeasurementFrequency;
		public double dWDLowFrequency;
		public double dWDHighFrequency;
	}

	/// <summary>
	/// One pole-residue term. The pole type enum comes first, followed by five doubles.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_Dielectric_PoleResidue_struct
	{
		public eSimbeorSDK_PolarizationPoleType ePolarizationPoleType;
		public double dPoleFrequency;
		public double dDeltaEpsilon;
		public double dDampingFactor;
		public double dAlphaColeCole;
		public double dBetaColeDavidson;
	}

	/// <summary>
	/// Result record for a differential line, made of six doubles. It is filled by native code and
	/// then read, so managed initial values are only placeholders.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_DiffTLineZResult_struct
	{
		public double Zdiff;
		public double Zcommon;
		public double Tp;
		public double Ldiff;
		public double Cdiff;
		public double Att;
	}

	/// <summary>
	/// Input geometry for a differential line. Numeric fields come first and four layer-name
	/// strings close the record, each marshaled as an ANSI char pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_DiffTLine_struct
	{
		public double width;
		public eSimbeorSDK_StripShape stripShape;
		public double etchFactor;
		public double spacing;
		public double clearance;
		/// <summary>
		/// LPStr marshals the string as a pointer to null-terminated single-byte text. Characters
		/// outside the active ANSI code page may not arrive unchanged.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszLayerName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszSecondLayerName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszTopRefLayer;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszBottomRefLayer;
	}

	/// <summary>
	/// A permittivity and loss-tangent pair, together with the frequency at which both hold.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_Dk_LT_struct
	{
		public double dRelativePermittivity;
		public double dLossTangent;
		public double dFrequency;
	}

	/// <summary>
	/// Settings for building an eye diagram. The bool is one byte, and the rest are int and double
	/// timing and count fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_EyeData_struct
	{
		/// <summary>
		/// When false it provides better correlation with hardware measurements.
		/// /// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool bRandomJitter;

		/// <summary>
		/// Settling time (in bits), non-accounted for in the eye diagram.
		/// </summary>
		public int iSkipBits;
		/// <summary>
		/// The unit interval and the time step are separate doubles. The struct itself does not
		/// derive one from the other.
		/// </summary>
		public double dUnitIntervalTime;
		public double dTimeStep;
		public int iPointCount;
	}

	/// <summary>
	/// Four-level eye results. The first four doubles are the signal levels. Then come three
	/// sub-eyes (up, center, down), each with a height, a width, an O-factor and a 3-sigma width,
	/// and a final shift value.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_EyeResultsPAM4_struct
	{
		public double dLevel11;
		public double dLevel10;
		public double dLevel01;
		public double dLevel00;

		/// <summary>
		/// The eye heights above and below, and the center interval.
		/// </summary>
		public double dHeightUp;

		/// <summary>
		/// The eye heights above and below, and the center interval.
		/// </summary>
		public double dHeightCenter;

		/// <summary>
		/// The eye heights above and below, and the center interval.
		/// </summary>
		public double dHeightDown;

		/// <summary>
		/// The eye width must be determined at fixed amplitude (say, a half-height of the weakest sub-eye).
		/// </summary>
		public double dWidthUp;

		/// <summary>
		/// The eye width must be determined at fixed amplitude (say, a half-height of the weakest sub-eye).
		/// </summary>
		public double dWidthCenter;

		/// <summary>
		/// The eye width must be determined at fixed amplitude (say, a half-height of the weakest sub-eye).
		/// </summary>
		public double dWidthDown;

		/// <summary>
		/// The O-factor measures the ratio of the eye height to the eye opening both horizontally and vertically.
		/// </summary>
		public double dOFactorUp;

		/// <summary>
		/// The O-factor measures the ratio of the eye height to the eye opening both horizontally and vertically.
		/// </summary>
		public double dOFactorCenter;

		/// <summary>
		/// The O-factor measures the ratio of the eye height to the eye opening both horizontally and vertically.
		/// </summary>
		public double dOFactorDown;

		/// <summary>
		/// Returns mu ± 3sigma for each sub-eye.
		/// </summary>
		public double dWidthUp3Sigma;

		/// <summary>
		/// Returns mu ± 3sigma for each sub-eye.
		/// </summary>
		public double dWidthCenter3Sigma;

		/// <summary>
		/// Returns mu ± 3sigma for each sub-eye.
		/// </summary>
		public double dWidthDown3Sigma;
		/// <summary>
		/// This also appears as the last field of the two-level result record, but the two records
		/// are separate layouts.
		/// </summary>
		public double dShift;
	}

	/// <summary>
	/// Single-eye results, made of nineteen consecutive doubles with no other field types. The
	/// layout is a flat array of doubles, so order alone identifies each value.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_EyeResults_struct
	{
		public double dLevelZero;
		public double dLevelOne;
		public double dLevelMean;
		public double dAmplitude;
		public double dHeight;
		public double dWidth;
		public double dOFactor;
		public double dSignalNoise;
		public double dRiseTime;
		public double dFallTime;
		public double dJitterPP;
		public double dJitterRMS;
		public double dCrossingT1;
		public double dCrossingT2;
		public double dJitterPPT;
		public double dLevelOne3Sigma;
		public double dLevelZero3Sigma;
		public double dCrossing3Sigma;
		public double dShift;
	}

	/// <summary>
	/// Describes a frequency sweep. Start, stop and count define the points, the tolerance applies
	/// to adaptive sweeps, and unit gives the scale of start and stop.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_FrequencySweep_struct
	{
		public eSimbeorSDK_FrequencySweepType sweepType;
		public double start;
		public double stop;
		public int count;
		public double adaptivityTolerance;
		public eSimbeorSDK_FrequencyUnit unit;
	}

	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_FrqValue_struct
	{
		/// <summary>
		/// Frequency [Hz].
		/// </summary>
		public double frequency;

		/// <summary>
		/// The value interpreted in terms of eSimbeorSDK_GoalValue.
		/// </summary>
		public double value;
	}

	/// <summary>
	/// An optimization goal. It targets one matrix element by row and column over the frequency
	/// range frqMin to frqMax and is weighted by weight.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_Goal_struct
	{
		/// <summary>
		/// Holds the same row and column pair as the matrix element record, inlined here rather
		/// than nested.
		/// </summary>
		public int mxElementRow;
		public int mxElementColumn;
		public eSimbeorSDK_GoalValue value;
		public eSimbeorSDK_GoalOperator goalOperator;
		public double frqMin;
		public double frqMax;
		public double weight;
	}

	/// <summary>
	/// Options for the linear network solver. Eight one-byte flags sit between the enums and the
	/// single LPStr data-source name.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_LinearNetworkSolver_Options_struct
	{
		public eSimbeorSDK_LN_SolverType solverType;
		public eSimbeorSDK_LN_AnalysisType analysisType;
		[MarshalAs(UnmanagedType.I1)]
		public bool useZoToTerminateSOpenPorts;
		[MarshalAs(UnmanagedType.I1)]
		public bool sortModesByPhase;
		[MarshalAs(UnmanagedType.I1)]
		public bool filterMagnitudeNoiseByFitting;
		[MarshalAs(UnmanagedType.I1)]
		public bool filterPhaseNoiseByFitting;
		[MarshalAs(UnmanagedType.I1)]
		public bool findBestFit;
		[MarshalAs(UnmanagedType.I1)]
		public bool enforceLongitudinalSymmetry;
		[MarshalAs(UnmanagedType.I1)]
		public bool buildRationalCompactModel;
		[MarshalAs(UnmanagedType.I1)]
		public bool computeTDResponseMatrix;
		/// <summary>
		/// Marshaled as an ANSI string pointer, the only string in this record.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszTLineDataSource;
		public double dTLineLengthDifference;
		public eSimbeorSDK_DetailLevel reportDetailLevel;
		public eSimbeorSDK_DetailLevel debugDumpDetailLevel;
	}

	/// <summary>
	/// Two enums that select a crosstalk side and an input/output type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_MDXT_struct
	{
		public eSimbeorSDK_XTSide XTSide;
		public eSimbeorSDK_IOType IOType;
	}

	/// <summary>
	/// Magnetic material. The model enum is first, followed by four doubles.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_Magnetic_struct
	{
		public eSimbeorSDK_PermeabilityModel model;
		public double dRelativePermeability;
		public double dPermeabilityAtHighFrqs;
		public double dResonanceFrequency;
		public double dDampingCoefficient;
	}

	/// <summary>
	/// A zero-size-free pair of ints, row and then column, 8 bytes in total.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_MatrixElement_struct
	{
		public int row; 
		public int column;
	}

	/// <summary>
	/// Options for model file processing. The check flags come first, then the filter order, then
	/// the enforce flags. Cut frequencies and DC resistances follow as doubles.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_ModelFileProcessor_Options_struct
	{
		[MarshalAs(UnmanagedType.I1)]
		public bool checkGeometricSymmetry;
		[MarshalAs(UnmanagedType.I1)]
		public bool checkReciprocity;
		[MarshalAs(UnmanagedType.I1)]
		public bool checkPassivity;
		[MarshalAs(UnmanagedType.I1)]
		public bool checkCausality;
		public int movingAverageFilterOrder;
		[MarshalAs(UnmanagedType.I1)]
		public bool enforceGeometricSymmetry;
		[MarshalAs(UnmanagedType.I1)]
		public bool enforceReciprocity;
		[MarshalAs(UnmanagedType.I1)]
		public bool enforcePassivity;
		public double lowCutFrequency;
		public double highCutFrequency;
		public double RdcSignal;
		public double RdcReference;
		[MarshalAs(UnmanagedType.I1)]
		public bool buildRationalCompactModel;
		[MarshalAs(UnmanagedType.I1)]
		public bool computeTDResponseMatrix;
		public eSimbeorSDK_DetailLevel reportDetailLevel;
		public eSimbeorSDK_DetailLevel debugDumpDetailLevel;
	}

	/// <summary>
	/// A data-source reference. Its two bools have no MarshalAs, so they use default marshaling,
	/// which is four bytes each. This differs from the one-byte flags elsewhere and must stay as
	/// the native side expects.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_MultiportModelFile_struct
	{
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszDataSourceName;
		public bool autoDetectPortsGroupingAlgorithm;
		public eSimbeorSDK_PortsGroupingAlgorithm portsGroupingAlgorithm;
		public bool keepOriginalPortNumbers;
	}

	/// <summary>
	/// Normalization profile. A common impedance is used alongside an optional per-port array that
	/// is passed by pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_MultiportParametersProfile_struct
	{
		public eSimbeorSDK_SMatrixNormalizationType SMatrixNormalizationType;
		public eSimbeorSDK_IOSpace IOSpace;
		public double commonNormalizationZo;
		public int normalizationBufferSize;

		/// <summary>
		/// double* generalizedNormalizationZo;
		/// </summary>
		public IntPtr generalizedNormalizationZo;
	}

	/// <summary>
	/// Selects the output descriptor type and format, plus one one-byte flag.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_MultiportParametersToOutput_struct
	{
		public eSimbeorSDK_DescriptorType outputDescriptorType;
		public eSimbeorSDK_ComplexMatrixOutputFormat outputFormat;
		[MarshalAs(UnmanagedType.I1)]
		public bool outputDifferentialOnly;
	}

	/// <summary>
	/// Optimizer configuration. iCostFunction and iStepChangeAlgorithm are plain ints rather than
	/// enums, so any integer marshals.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_OptimizerConfig_struct
	{
		public double dStepChangeLimit;
		public int iMaxNumberOfSteps;
		public double dMinError;
		public int iCostFunction;
		public int iStepChangeAlgorithm;
		public double dNormalizedGroupDelayScale;
		public double dMagnitudeScale;
		public int iNumberOfCurvesToKeep;
		[MarshalAs(UnmanagedType.I1)]
		public bool bAutoFreezeLatticeBox;
		[MarshalAs(UnmanagedType.I1)]
		public bool bSameThreadSimulations;
	}

	/// <summary>
	/// Output configuration. The first two bools are one byte each. The bools after the file-format
	/// enum and extension have no MarshalAs, so each of them marshals as four bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_OutputModelsConfig_struct
	{
		[MarshalAs(UnmanagedType.I1)]
		public bool bWrapMatrixRowsInTouchstoneFile;
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseCommonDirectoryForOutputFiles;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszCommonDirectoryForOutputFiles;
		public eSimbeorSDK_BBSPICE_FileFormat eBBSPICE_FileFormat;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszSpiceModelFilesExtension;
		/// <summary>
		/// From here to the end of the record, the bools use default four-byte marshaling.
		/// </summary>
		public bool bUseSmoothDerivativesForGroupDelay;
		public bool bFAA;
		public bool bFAB;
		public bool bFAC;
		public bool bFAD;
		public bool bWelementForICAT;
	}

	/// <summary>
	/// Rational compactor tuning, made up of counts, thresholds and a mix of one-byte flags.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_RationalCompactorConfig_struct
	{
		public int iMaxNumberOfFrqSamples;
		public double dAccuracyThreshold;
		public double dStagnationThreshold;
		public int iMaxSoftRelocationAttempts;
		public int iMaxHardRelocationAttempts;
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseReducedSampleSetForResidues;
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseAdaptiveResampling;
		public double dMeanIntervalDeviationForNewPoles;
		public double dPoleFilteringValueThreshold;
		public double dPoleFilteringQFactorThreshold;

		/// <summary>
		/// Impacts rational approximation, not its residues.
		/// </summary>
		public double dSpuriousPoleValueThreshold;

		/// <summary>
		/// Impacts rational approximation, not its residues.
		/// </summary>
		public double dMinElementValueThreshold;

		/// <summary>
		/// Once true achieves faster convergence for some one-port responses.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool bUsePoleAtInfinity;

		/// <summary>
		/// Use false everywhere except in DDR3/DDR4 printed-circuit applications
		/// in which true <i>may</i> help to achieve faster convergence.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool bMultithreadSystemSolution;

		/// <summary>
		/// Use false everywhere except in DDR3/DDR4 printed-circuit applications
		/// in which true <i>may</i> help to achieve faster convergence.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool bMultithreadMatrixElements;

		/// <summary>
		/// Maximum extrapolation frequency = multiplier x maxFrq.
		/// /// </summary>
		public double dMaxExtrapolationFrqMultiplier;
		/// <summary>
		/// The only field in this record after the extrapolation multiplier, and it is a one-byte
		/// flag.
		/// </summary>
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseFrontDelay;
	}

	/// <summary>
	/// Passivation settings, made up of thresholds, frequency-grid controls and an iteration cap,
	/// all plain int and double values.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_RationalCompactorPassivatorConfig_struct
	{
		public double dSPassivityThreshold;
		public int iFrqCountPerDecade;
		public double dMaxFrqMultiplier;
		public double dMinFrqStepMultiplier;
		public int iMaxFrqCount;
		public double dAdaptivityTolerance;
		public int iMaxPassivationIterations;
	}

	/// <summary>
	/// Compactor options. The first field is a double despite its b prefix.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_RationalCompactor_Options_struct
	{
		/// <summary>
		/// (0, 1].
		/// </summary>
		public double bandLimitFactor;
		public eSimbeorSDK_Precision precision;
		[MarshalAs(UnmanagedType.I1)]
		public bool extractDelay;
		[MarshalAs(UnmanagedType.I1)]
		public bool extrapolateToDC;
		[MarshalAs(UnmanagedType.I1)]
		public bool extrapolateToInfinity;
		[MarshalAs(UnmanagedType.I1)]
		public bool checkPassivity;
		[MarshalAs(UnmanagedType.I1)]
		public bool enforcePassivity;
		[MarshalAs(UnmanagedType.I1)]
		public bool enforceReciprocity;
		[MarshalAs(UnmanagedType.I1)]
		public bool enforcePassivityBeforeFitting;
		[MarshalAs(UnmanagedType.I1)]
		public bool autoAdjustConf;
	}

	/// <summary>
	/// Surface roughness as two doubles followed by the model enum.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_Roughness_struct
	{
		public double SR;
		public double RF;
		public eSimbeorSDK_RoughnessModel roughnessModel;
	}

	/// <summary>
	/// Options for the SFS path. The one-byte flags are interleaved with doubles, so flag positions
	/// matter for padding.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_SFS_Options_struct
	{
		[MarshalAs(UnmanagedType.I1)]
		public bool ignoreLosses;
		public double imbalance;
		public eSimbeorSDK_Precision precision;
		[MarshalAs(UnmanagedType.I1)]
		public bool useSQRTConductorLossModel;
		[MarshalAs(UnmanagedType.I1)]
		public bool useAdvancedModeSorting;
		public double skinEffectNormFrequency;
		public eSimbeorSDK_DetailLevel reportDetailLevel;
		public eSimbeorSDK_DetailLevel debugDumpDetailLevel;
	}

	/// <summary>
	/// Signal configuration. A line code, rise time, bit rate and cutoff level are followed by a
	/// single one-byte flag.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_SignalConfigurator_struct
	{
		public eSimbeorSDK_LineCodeType lineCodeType;
		public double riseTime;
		public double bitRate;
		public double spectrumCutoffLevel;
		[MarshalAs(UnmanagedType.I1)]
		public bool useRecommendedMaxFrequency;
	}

	/// <summary>
	/// General SDK options. The crash report location is an IntPtr rather than a string, so no text
	/// conversion happens for it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_SimbeorOptions_struct
	{
		[MarshalAs(UnmanagedType.I1)]
		public bool FormatSolutionAndProjectFiles;
		[MarshalAs(UnmanagedType.I1)]
		public bool AutoRemoveDeembeddingComponents;
		[MarshalAs(UnmanagedType.I1)]
		public bool EnableDebugMessages;
		[MarshalAs(UnmanagedType.I1)]
		public bool EnableDynamicThreading;
		public int MaximumNumberOfParallelThreads;
		public int OperationThreadPriority;
		[MarshalAs(UnmanagedType.I1)]
		public bool KeepConsoleWindow;

		/// <summary>
		/// char* pszCrashReportLocation;
		/// </summary>
		public IntPtr pszCrashReportLocation;
	}

	/// <summary>
	/// Result record for a single line, made of five doubles filled by the native call.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_SingleTLineZResult_struct
	{
		public double Zo;
		public double Tp;
		public double L;
		public double C;
		public double Att;
	}

	/// <summary>
	/// Input geometry for a single line. It has the differential record's fields minus spacing and
	/// the second layer name, so the two cannot share one layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_SingleTLine_struct
	{
		public double width;
		public eSimbeorSDK_StripShape stripShape;
		public double etchFactor;
		public double clearance;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszLayerName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszTopRefLayer;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszBottomRefLayer;
	}

	/// <summary>
	/// General solver settings. Noise and adaptivity thresholds are interleaved with one-byte
	/// flags.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_SolversGeneralConfig_struct
	{
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseSolverInternalDescriptorAsPrimary;
		[MarshalAs(UnmanagedType.I1)]
		public bool bCheckPassivity;
		/// <summary>
		/// The field name is spelled as it stands. Only the order and type matter to the layout.
		/// </summary>
		public double dSParamtersNoiseThreshold;
		public double dSParamtersAdaptivityThreshold;
		[MarshalAs(UnmanagedType.I1)]
		public bool bAdaptToAllDescriptorElements;
		public double dTLineRGAdaptivityThreshold;
		[MarshalAs(UnmanagedType.I1)]
		public bool bAdaptOnlyToTLineLC;
		public double dTLineModalVectorsNoiseThreshold;
		public double dTLineModalPatternZeroTolerance;
		[MarshalAs(UnmanagedType.I1)]
		public bool bSerializeTimeDomainResponse;
		public int iInterpolativeSweepInitialAdaptationCount;
		public double dInterpolativeSweepRCMDeviation;
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseWMinSolderMaskModel;
		[MarshalAs(UnmanagedType.I1)]
		public bool bUseModifiedHammerstadJensenRoughnessModel;
	}

	/// <summary>
	/// Time-domain response matrix options. The step count and time step together set the span.
	/// matrixElements with rowOrColumnNumber selects which elements are computed.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_TDResponseMatrix_Options_struct
	{
		public double timeStep;
		public int numberOfSteps;
		[MarshalAs(UnmanagedType.I1)]
		public bool applyGaussianFilter;
		public double frqAt40dB;
		[MarshalAs(UnmanagedType.I1)]
		public bool useExternalInputSources;
		[MarshalAs(UnmanagedType.I1)]
		public bool useParallelVoltageSource;
		public eSimbeorSDK_StimulusType commonStimulusType;
		public eSimbeorSDK_MatrixElements matrixElements;
		public int rowOrColumnNumber;
	}

	/// <summary>
	/// Bit stream stimulus. Its two strings, a file name and an explicit bit pattern, sit between
	/// the stream settings and the jitter parameters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_TDStimulus_BitStream_struct
	{
		public eSimbeorSDK_LineCodeType lineCodeType;
		public eSimbeorSDK_SignalLevels signalLevels;
		public double magnitude;
		public double delayTime;
		public double bitTime;
		public double riseTime;
		public double fallTime;
		[MarshalAs(UnmanagedType.I1)]
		public bool initialState;
		[MarshalAs(UnmanagedType.I1)]
		public bool zeroInitialValue;
		public eSimbeorSDK_BitStreamType bitStreamType;
		public int prbs_order;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszFileName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszBits;
		public double dRJStdDeviation;
		public double dDJDualDiracMuL;
		public double dDJDualDiracMuR;
		public double dDJSinPeriod;
		public double dDJSinMag;
		/// <summary>
		/// The seed is a plain int, so identical seeds pass identical values to the native
		/// generator.
		/// </summary>
		public int jitterRandomGeneratorSeed;
	}

	/// <summary>
	/// Gaussian pulse stimulus, made of three doubles.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_TDStimulus_GaussianPulse_struct
	{
		public double pulseWidth;
		public double frqBandwidth;
		public double shiftFrequency;
	}

	/// <summary>
	/// Pulse stimulus. It has magnitude and initial value, then delay, bit time, rise time and fall
	/// time.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_TDStimulus_Pulse_struct
	{
		public double magnitude;
		public double initialValue;
		public double delayTime;
		public double bitTime;
		public double riseTime;
		public double fallTime;
	}

	/// <summary>
	/// Step stimulus. The rise time field's name marks it as measured from 10 to 90 percent.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_TDStimulus_Step_struct
	{
		public double magnitude;
		public double initialValue;
		public double delayTime;
		public double riseTime_10_90;
	}

	/// <summary>
	/// One mode's impedance and propagation constant. Each is stored as a separate real and
	/// imaginary double rather than as the complex record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_TLineModeParameters_struct
	{
		public double characteristicImpedance_real;
		public double characteristicImpedance_imag;
		public double propagationConstant_real;
		public double propagationConstant_imag;
	}

	/// <summary>
	/// A single strip in a line cross-section. It has an offset, a width, and separate left and
	/// right clearances, a one-byte grounded flag and its layer name.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_TLineStrip_struct
	{
		public double offset;
		public double width;
		public eSimbeorSDK_StripShape stripShape;
		public double etchFactor;
		public double clearance_left;
		public double clearance_right;
		[MarshalAs(UnmanagedType.I1)]
		public bool grounded;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszLayerName;
	}

	/// <summary>
	/// Input for a resonator analysis. Its file names and names are ANSI string pointers.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct SimbeorSDK_TResonatorData_struct
	{
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszTResonator_TDT_FileName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszTResonator_TDR_FileName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszReference_TDT_FileName;
		public double dL1;
		public double dL1_Left;
		public double dLres;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszProjectName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszStripLayerName;
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszStripConductorName;
		public double dStripWidthTop;
		public double dStripWidthBottom;
		public double dFrequencyBegin;
		public double dFrequencyEnd;
		/// <summary>
		/// This bool and useTResonatorModel have no MarshalAs, so both marshal as four-byte values.
		/// </summary>
		public bool bApplyGaussianFilter;
		public double dGaussianFilterFrqAt40dB;
		public int resonanceNumber;
		public bool useTResonatorModel;
	}

	/// <summary>
	/// Resonator results. The frequency start, step and count describe the returned frequency grid,
	/// and the point count and time step describe the time-domain response.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SimbeorSDK_TResonatorResults_struct
	{
		public int resonanceNumber;
		public double frqResonance;
		public double dS21AtResonance;
		public double frq_3dB_min;
		public double frq_3dB_max;
		public double dQ;
		public double dQo;
		public double dDk;
		public double dLT;
		public double frqStart;
		public double frqStep;
		public int frqPointCount;
		public int tdRespPointCount;
		public double dTimeStep;
	}
	#endregion
}
