/*
 * Wraps a native transmission-line solver SDK to compute electrical parameters from trace geometry
 * (forward) or to solve trace geometry for a target impedance (reverse). Each calculation may
 * simplify the configuration, validates it, then builds a temporary solver project in a fixed
 * order: units, project, materials, the layer stack between the reference layers, and for forward
 * runs a single-frequency model. It then solves a single-ended or differential line, writes
 * results back into the caller's objects and deletes the project. A static lock and static
 * counters are shared by all instances and guard SDK initialization, project naming and AddConfig.
 * AddConfig instead keeps a project built in mils from a clone, for SaveSolution, and Cleanup
 * releases the SDK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melnotro.Data.Dimensional;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Util;
using Melnotro.ImpedanceCalculator.SimbeorSDK;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using Melnotro.ImpedanceCalculator.Simbeor.Properties;

namespace Melnotro.ImpedanceCalculator.Simbeor
{
	/// <summary>
	/// Class provides easy to use e-field solver based api.
	/// </summary>
	public class SimbeorSDKImpedanceCalculator : IAdvancedImpedanceCalculator, IDisposable
	{
		/// <summary>
		/// Lock obeject for protecting critical region
		/// </summary>
		static readonly object lockObject = new object();

		/// <summary>
		/// Default project name used if no other name is provided
		/// </summary>
		static readonly string defaultProjectName = "LsmProject";

		/// <summary>
		/// Simbeor license file name
		/// </summary>
		static readonly string simbeorLicName = "simbeorSDK.lic";

		/// <summary>
		/// Simbeor license type
		/// </summary>
		static readonly string simbeorType = "simbeor_qualify";

		/// <summary>
		/// When true, CalculateForward and CalculateReverse run TLStructureSimplificator on the
		/// caller's own TLConfig before validation, so the caller sees the simplified structure
		/// afterwards.
		/// </summary>
		private bool EnableTLStructureSimplification { get; }

		/// <summary>
		/// Material name for solder mask or any other material you wish to use for layers
		/// </summary>
		const string SurfaceMaterial = "Air";

		/// <summary>
		/// Material name for copper used by the calculator
		/// </summary>
		const string CopperMaterial = "Copper";

		/// <summary>
		/// Default operating temperature
		/// </summary>
		const double SimulationTemperature = 20;

		/// <summary>
		/// Default frequency in hz
		/// </summary>
		const double DefaultFrequency = 1e9;

		/// <summary>
		/// The custom project's name
		/// </summary>
		private string projectName;

		static int projectIndex = 0;
		static int modelIndex = 0;

		/// <summary>
		/// Dictionary from TLDielectric to its correspond Simbeor material name
		/// </summary>
		private Dictionary<TLDielectric, string> materialMap = new Dictionary<TLDielectric, string>();

		/// <summary>
		/// Default length unit used by calculator
		/// </summary>
		private eSimbeorSDK_LengthUnit defaultLengthUnit;

		/// <summary>
		/// Create an instance of SimbeorSDKImpedanceCalculator
		/// </summary>
		public SimbeorSDKImpedanceCalculator(bool enableTLStructureSimplification = true) 
		{
			// Set before InitSimbeor so the property is fixed before any calculation can run.
			EnableTLStructureSimplification = enableTLStructureSimplification;
			// SDK initialization is process-wide; later instances find the SDK already initialized
			// and return early, so options and the license are applied only once.
			InitSimbeor();
		}

		/// <summary>
		/// Forward electric parameters calculation
		/// </summary>
		/// <param name="tlconfig">Transmission line configuration to calculate against</param>
		/// <param name="electricParameters">Electrical parameters (nullable) to set the result to</param>
		public void CalculateForward(TLConfig tlconfig, TLElectricParameters electricParameters)
		{
			// Simplification precedes validation so that the validator checks the structure that
			// will actually be sent to the solver.
			if (EnableTLStructureSimplification)
				TLStructureSimplificator.Simplify(tlconfig);

			// The true flag selects forward validation; CalculateReverse passes false for the same
			// validator.
			TLConfigValidator.ValidateTLConfiguration(tlconfig, electricParameters, true);
			// The same flag also tells Calculate to build an SFS model, which is done only for
			// forward runs.
			Calculate(tlconfig, electricParameters, true);
		}

		/// <summary>
		/// Reverse electric parameters calculation
		/// </summary>
		/// <param name="tlconfig">Transmission line configuration to calculate against</param>
		/// <param name="electricParameters">Electrical parameters (nullable) to set the result to</param>
		public void CalculateReverse(TLConfig tlconfig, TLElectricParameters electricParameters)
		{
			if (EnableTLStructureSimplification)
				TLStructureSimplificator.Simplify(tlconfig);

			// Reverse validation runs against the target electrical parameters, which DoCalculate
			// later reads (Z for single-ended, Zdif for differential).
			TLConfigValidator.ValidateTLConfiguration(tlconfig, electricParameters, false);
			Calculate(tlconfig, electricParameters, false);
		}

		/// <summary>
		/// Perform any necessary cleanup
		/// </summary>
		public void Dispose()
		{
        }

		/// <summary>
		/// Set the units used by calculator
		/// </summary>
		private void SetDefaultUnit()
		{
			// The SDK struct carries only the length unit; every length the class sends goes
			// through LengthValueToSimbeorLength using the same defaultLengthUnit field, so both
			// must agree.
			SimbeorSDK_DefaultUnits_struct units = new SimbeorSDK_DefaultUnits_struct
			{
				lengthUnit = defaultLengthUnit,
			};

			// Must run before the project, materials and layers are created, because their
			// thicknesses are interpreted in this unit.
			NativeMethods.simbeorsdk_setDefaultUnits(ref units);
		}

		/// <summary>
		/// Set up the project
		/// </summary>
		/// <param name="userProjectName">Target project's name. If not specified in parameters, an empty string will be passed, and the default project(LsmProject) will be used</param>
		private void SetupProject(String userProjectName = "")
		{
			// Projects are named from a shared static counter and created through a process-wide
			// SDK, so this step is serialized; Monitor is reentrant, so AddConfig, which already
			// holds the lock, can call here without blocking itself.
			Monitor.Enter(lockObject);
			try
			{
				// If no user project name, use the default project name 
				if (String.IsNullOrEmpty(userProjectName))
				{
					// Null or empty names get a fresh numbered name, for example the first such
					// call in the process yields "LsmProject1" and the next "LsmProject2".
					projectName = String.Format("{0}{1}", defaultProjectName, ++projectIndex);
				}
				else
				{
					// A user-supplied name is used as given, so repeated calls with the same name
					// reuse it.
					projectName = userProjectName;
				}

				// Deleting first makes the following create start from an empty project even when
				// the name was used before.
				NativeMethods.simbeorsdk_projectDelete(projectName);
				NativeMethods.simbeorsdk_projectCreate(projectName, true, true, SimulationTemperature);
				// Impedance from the closed-form calculations is evaluated at 1 GHz.
				NativeMethods.simbeorsdk_setZCalcFrequency(DefaultFrequency);
			}
			finally 
			{
				Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// SDK objects are addressed as project-qualified paths; with projectName "LsmProject3" and
		/// name "DieMat0" the result is "LsmProject3\DieMat0".
		/// </summary>
		private string CombineProjectName(String name)
		{
			return projectName + "\\" + name;
		}

		/// <summary>
		/// Maps the configuration's roughness enum onto the SDK enum case by case; any value not
		/// listed falls back to no roughness.
		/// </summary>
		private eSimbeorSDK_RoughnessModel ConvertToSDKRoughnessModel(eSimbeorRoughnessModel oldSimbeorMode)
		{
			switch (oldSimbeorMode)
			{
				case eSimbeorRoughnessModel.eSimbeorNoRoughness:
					return eSimbeorSDK_RoughnessModel.eSimbeorSDK_NoRoughness;
				case eSimbeorRoughnessModel.eSimbeorMHammerstad:
					return eSimbeorSDK_RoughnessModel.eSimbeorSDK_MHammerstad;
				case eSimbeorRoughnessModel.eSimbeorHuraySnowball:
					return eSimbeorSDK_RoughnessModel.eSimbeorSDK_HuraySnowball;
				case eSimbeorRoughnessModel.eSimbeorMGroiss:
					return eSimbeorSDK_RoughnessModel.eSimbeorSDK_MGroiss;
				case eSimbeorRoughnessModel.eSimbeorHemispherical:
					return eSimbeorSDK_RoughnessModel.eSimbeorSDK_Hemispherical;
				case eSimbeorRoughnessModel.eSimbeorHurayBracken:
					return eSimbeorSDK_RoughnessModel.eSimbeorSDK_HurayBracken;
				default:
					return eSimbeorSDK_RoughnessModel.eSimbeorSDK_NoRoughness;
			}
		}

		/// <summary>
		/// Expresses a length as a plain number in the unit the SDK was told to use in
		/// SetDefaultUnit, for example 0.1 mm becomes 0.1 when the unit is millimeters.
		/// </summary>
		private double LengthValueToSimbeorLength(LengthValue length)
		{
			switch (defaultLengthUnit)
			{
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Meter:
					return length.ConvertTo(LengthUnit.Meter).Value;	
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Decimeter:
					return length.ConvertTo(LengthUnit.Decimeter).Value;
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Centimeter:
					return length.ConvertTo(LengthUnit.Centimeter).Value;
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Millimeter:
					return length.ConvertTo(LengthUnit.Millimeter).Value;
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Micrometer:
					return length.ConvertTo(LengthUnit.Micrometer).Value;
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Nanometer:
					return length.ConvertTo(LengthUnit.Nanometer).Value;
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Inch:
					return length.ConvertTo(LengthUnit.Inch).Value;
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Mil:
					return length.ConvertTo(LengthUnit.Mil).Value;
				default:
					return 0;
			}
		}


		/// <summary>
		/// Inverse of LengthValueToSimbeorLength: tags a number returned by the SDK with the
		/// calculator's current unit so callers can convert it to anything.
		/// </summary>
		private LengthValue SimbeorLengthToLengthValue(double length)
		{
			switch (defaultLengthUnit)
			{
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Meter:
					return new LengthValue(length, LengthUnit.Meter);
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Decimeter:
					return new LengthValue(length, LengthUnit.Decimeter);
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Centimeter:
					return new LengthValue(length, LengthUnit.Centimeter);
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Millimeter:
					return new LengthValue(length, LengthUnit.Millimeter);
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Micrometer:
					return new LengthValue(length, LengthUnit.Micrometer);
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Nanometer:
					return new LengthValue(length, LengthUnit.Nanometer);
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Inch:
					return new LengthValue(length, LengthUnit.Inch);
				case eSimbeorSDK_LengthUnit.eSimbeorSDK_Mil:
					return new LengthValue(length, LengthUnit.Mil);
				default:
					return LengthValue.Zero;
			}
		}

		/// <summary>
		/// Build material to target project. In this method, we add dielectrics with all the ones used in the tlconfig, build a surface material and build a roughness parameter for copper.
		/// </summary>
		/// <param name="tlconfig">TLConfig which contains datas we need to setup materials needed</param>
		private void BuildMaterials(TLConfig tlconfig)
		{
			// Any failure, including a generic exception from the material helpers, is replaced by
			// the unsupported-configuration message, so the original message is not kept.
			try 
			{
				// Add materials for each dielectrics used in tl config
				int i = 0;
				// Every dielectric in the whole stack gets a material, not only those between the
				// reference layers, so the map covers fills looked up later in BuildStackup.
				foreach (TLLayer layer in tlconfig.LayerStack.Where(x => x is TLDielectric))
				{
					var dielectricLayer = layer as TLDielectric;
					// A dielectric frequency of 0 means none was given and falls back to 1 GHz.
					double scheduledFrequency = dielectricLayer.Frequency == 0 ? DefaultFrequency : dielectricLayer.Frequency;
					var materialName = "DieMat" + i;
					// Names are numbered in stack order (DieMat0, DieMat1, ...); the map is keyed
					// by the layer object and is later used to name fills and media for the same
					// layers.
					materialMap[dielectricLayer] = materialName;
					// The last two arguments are passed as the low and high frequency bounds of
					// the material model.
					MaterialAddDielectric(materialName, dielectricLayer.DielectricConstant, dielectricLayer.DielectricLoss, scheduledFrequency, 100e3, 1e12);
					++i;
				}

				// Add surface material
				MaterialAddDielectric(SurfaceMaterial, 1, 0, DefaultFrequency, 100e3, 1e12);

				// Add conductor copper
				SimbeorSDK_Roughness_struct rough = new SimbeorSDK_Roughness_struct();
				// The SDK fills the roughness struct with its defaults first, so only the model,
				// SR and RF are overridden.
				NativeMethods.simbeorsdk_init_Roughness(ref rough);
				rough.roughnessModel = ConvertToSDKRoughnessModel((eSimbeorRoughnessModel)tlconfig.RoughnessModelType);
				// SR is always sent in micrometers, independent of defaultLengthUnit.
				rough.SR = tlconfig.RoughnessFactorModelSr.ConvertTo(LengthUnit.Micrometer).Value;
				rough.RF = tlconfig.RoughnessFactorModelRf.Value;
				// The two numbers are passed as relative resistivity and temperature coefficient
				// for the single copper material used by every conductor layer.
				MaterialAddConductor(CopperMaterial, rough, 1, 0.004);
			}
			catch (Exception)
			{
				throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
			}
		}

		/// <summary>
		/// Picks the material that fills the space around traces on a conductor layer from the
		/// dielectric on its pressed side: above for Top, below for Bottom.
		/// </summary>
		private String GetConductorFillDielectricName(TLConfig tlconfig, TLConductor layer)
		{
			if (layer.PressOrientation == TLConductor.Orientation.Top)
			{
				var dielectric = tlconfig.GetAboveDielectric(layer);
				if (dielectric != null)
				{
					// A coating side is filled with Air rather than its own material; a dielectric
					// absent from materialMap makes the indexer throw, which BuildStackup wraps.
					return dielectric.IsCoating ? SurfaceMaterial : materialMap[dielectric];
				}
			}
			else if (layer.PressOrientation == TLConductor.Orientation.Bottom)
			{
				var dielectric = tlconfig.GetBelowDielectric(layer);
				if (dielectric != null)
				{
					return dielectric.IsCoating ? SurfaceMaterial : materialMap[dielectric];
				}
			}
			// Deafult fill material
			return SurfaceMaterial;
		}

		/// <summary>
		/// Build layer stack to target project
		/// </summary>
		/// <param name="tlconfig">TLConfig which contains datas we need to build layer stack</param>
		private void BuildStackup(TLConfig tlconfig)
		{
			try
			{
				// Only layers from TopRef down to BottomRef are sent to the solver, in stack
				// order, which is the order the layers are added.
				foreach (var layer in tlconfig.GetRangeLayerStack(tlconfig.TopRef, tlconfig.BottomRef))
				{
					if (layer is TLDielectric)
					{
						var dielectricLayer = layer as TLDielectric;
						if (dielectricLayer.IsCoating)
						{
							// A coating is added only as a conformal solder mask and only when
							// UseSolderMask is set; otherwise it contributes no layer at all.
							if (tlconfig.UseSolderMask)
							{
								// CoatedHeight1 is the mask thickness between strips and
								// CoatedHeight2 the thickness on top of strips, both converted to
								// the SDK unit.
								double thicknessBetweenStrips = LengthValueToSimbeorLength(tlconfig.CoatedHeight1);
								double thicknessOnTopOfStrips = LengthValueToSimbeorLength(tlconfig.CoatedHeight2);
								LayerAddConformalSolderMask(materialMap[dielectricLayer], thicknessBetweenStrips, thicknessOnTopOfStrips);
							}
						}
						else
						{
							double thickness = LengthValueToSimbeorLength(dielectricLayer.Thickness);
							// Ordinary dielectrics become medium layers named after the layer and
							// using the material created for it in BuildMaterials.
							LayerAddMedium(dielectricLayer.Name, materialMap[dielectricLayer], thickness);
						}
					}
					else if (layer is TLConductor)
					{
						double thickness = LengthValueToSimbeorLength(layer.Thickness);
						// Reference layers become planes; in a coplanar configuration the first
						// trace's own conductor layer is also a plane, carrying the coplanar
						// ground around the trace.
						if (layer.Equals(tlconfig.TopRef) || layer.Equals(tlconfig.BottomRef) || (tlconfig.IsCoplanar && layer.Equals(tlconfig.SignalTraces[0].Conductor)))
						{
							LayerAddPlane(layer.Name, CopperMaterial, GetConductorFillDielectricName(tlconfig, layer as TLConductor), thickness);
						}
						else
						{
							LayerAddSignal(layer.Name, CopperMaterial, GetConductorFillDielectricName(tlconfig, layer as TLConductor), thickness);
						}
					}
				}
			}
			catch (Exception)
			{
				throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
			}
		}

		/// <summary>
		/// Builds an SFS model for the line so forward calculations can take impedance and delay
		/// from the field solver instead of the closed-form result.
		/// </summary>
		private void BuildTLineModel(TLConfig tlconfig)
		{
			try
			{
				// If TLConfig already have a model, delete it
				if (!String.IsNullOrEmpty(tlconfig.SFSModelName))
				{
					// A model name left on the configuration by an earlier run is deleted before a
					// new one is made, and cleared so a later failure leaves no stale name.
					NativeMethods.simbeorsdk_modelDelete(tlconfig.SFSModelName);
					tlconfig.SFSModelName = null;
				}

				Interlocked.Increment(ref modelIndex);
				// Model names count up across all instances, for example "TLine4" inside project
				// "LsmProject2" becomes "LsmProject2\TLine4".
				var modelname = String.Format("TLine{0}", modelIndex);
				String projectModelName = CombineProjectName(modelname);
				if (tlconfig.IsDifferential)
				{
					AddDiffTLineModel(projectModelName, tlconfig);
				}
				else
				{
					AddSingleTLineModel(projectModelName, tlconfig);
				}
				// Stored on the configuration only after the model was added, which is how
				// CalculateSingleTLine and CalculateDiffTLine know to read it.
				tlconfig.SFSModelName = projectModelName;
			}
			catch (Exception)
			{
				throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
			}
		}

		private void InitSimbeor()
		{
			Monitor.Enter(lockObject);
			try
			{
				// The SDK is shared by the whole process, so initialization and licensing happen
				// at most once while the lock is held.
				if (NativeMethods.simbeorsdk_isInitialized())
				{
					return;
				}

				var simbeorOptions = new SimbeorSDK_SimbeorOptions_struct();
				NativeMethods.simbeorsdk_getSimbeorOptions(ref simbeorOptions);
				// Console window and debug messages are turned off before initialize_ex so the
				// options apply from the start.
				simbeorOptions.KeepConsoleWindow = false;
				simbeorOptions.EnableDebugMessages = false;
				NativeMethods.simbeorsdk_setSimbeorOptions(ref simbeorOptions);	
				NativeMethods.simbeorsdk_initialize_ex(false);

				Assembly assembly = Assembly.GetExecutingAssembly();
				// The license is read from an embedded resource named after the assembly, for
				// example "MyAssembly.simbeorSDK.lic" for an assembly called MyAssembly.
				string resourceName = assembly.GetName().Name + "." + simbeorLicName;
				using (Stream stream = assembly.GetManifestResourceStream(resourceName))
				{
					// Without the embedded resource no license is set and construction still
					// succeeds.
					if (stream == null)
						return;

					using (StreamReader sr = new StreamReader(stream))
					{
						NativeMethods.simbeorsdk_setLicense(sr.ReadToEnd(), simbeorType);
					}
				}
			}
			finally
			{
				Monitor.Exit(lockObject);
			}

		}

		/// <summary>
		/// Builds the comprehensive project for this calculator including materials, stackup and models.
		/// </summary>
		private void Preprocess(TLConfig tlconfig, String userProjectName = "", bool addTLineModel = false)
		{
			// Order matters: units before any lengths are sent, the project before its materials,
			// materials before layers that name them, and layers before the model that names them.
			SetDefaultUnit();
			SetupProject(userProjectName);
			BuildMaterials(tlconfig);
			BuildStackup(tlconfig);
			if (addTLineModel)
				BuildTLineModel(tlconfig);
		}

		private void PostProcess()
		{
			// Removes the temporary project created by SetupProject; AddConfig does not call this,
			// so its project stays for SaveSolution.
			if (!String.IsNullOrEmpty(projectName))
				NativeMethods.simbeorsdk_projectDelete(projectName);
		}

		private void Calculate(TLConfig tlconfig, TLElectricParameters electricParameters, bool forward)
		{
			try
			{
				// A null project name makes SetupProject generate a numbered name; the forward
				// flag doubles as addTLineModel, so only forward runs build an SFS model.
				Preprocess(tlconfig, null, forward);
				DoCalculate(tlconfig, electricParameters, forward);
			}
			catch (ImpedanceCalculationException)
			{
				// Exceptions already carrying a calculation message pass through unchanged.
				throw;
			}
			catch (Exception ex)
			{
				// Other exceptions are rethrown with the innermost exception's message.
				throw new ImpedanceCalculationException(ex.GetBaseException().Message);
			}
			finally
			{
				// The project is deleted whether the calculation succeeded or failed.
				PostProcess();
			}
		}

		private void DoCalculate(TLConfig tlconfig, TLElectricParameters electricParameters, bool forward)
		{
			try
			{
				if (tlconfig.IsDifferential)
				{
					CalculateDiffTLine(tlconfig, electricParameters, forward);
				}
				else
				{
					CalculateSingleTLine(tlconfig, electricParameters, forward);
				}

			}
			catch (ImpedanceCalculationException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new ImpedanceCalculationException(ex.GetBaseException().Message);
			}
		}

		/// <summary>
		/// Reads the SDK's last error text by marshalling the returned native pointer as an ANSI
		/// string.
		/// </summary>
		private string GetLastErrorMessage()
		{
			IntPtr pStr = IntPtr.Zero;
			NativeMethods.simbeorsdk_getErrorMessage(ref pStr);
			return Marshal.PtrToStringAnsi(pStr);
		}

		private void ThrowOnError(eSimbeorSDKResult result)
		{
			// Every non-OK result is reported with the same unsupported-configuration message.
			if (result != eSimbeorSDKResult.eSimbeorSDKResult_OK)
				throw new ImpedanceCalculationException(Resources.Exception_UnsupportedTLConfig);
		}

		private SimbeorSDK_SingleTLine_struct GetSimbeorSingleTLineForTLConfig(TLConfig tlconfig)
		{
			SimbeorSDK_SingleTLine_struct single = new SimbeorSDK_SingleTLine_struct();
			// The SDK fills the struct with defaults first; only geometry and layer names are
			// overwritten afterwards.
			NativeMethods.simbeorsdk_init_SingleTLine(ref single);
			single.width = LengthValueToSimbeorLength(tlconfig.SignalTraces[0].SimbeorTraceWidth());
			// Clearance to the coplanar plane is only meaningful for coplanar lines and is 0
			// otherwise.
			single.clearance = tlconfig.IsCoplanar ? LengthValueToSimbeorLength(tlconfig.SimbeorClearanceToPlaneMiddle()) : 0;
			single.pszLayerName = tlconfig.SignalTraces[0].Conductor.Name;
			// A missing reference layer is passed as a null name.
			single.pszTopRefLayer = tlconfig.TopRef?.Name;
			single.pszBottomRefLayer = tlconfig.BottomRef?.Name;
			single.etchFactor = tlconfig.SignalTraces[0].SimbeorEtchFactor();
			// An etch factor of exactly 0 selects a rectangular cross-section, any other value a
			// trapezoid.
			single.stripShape = single.etchFactor == 0 ? eSimbeorSDK_StripShape.eSimbeorSDK_Rectangle : eSimbeorSDK_StripShape.eSimbeorSDK_Trapezoid;
			return single;
		}

		private void GetDelayAndImpedanceFromSFSModel(String modelname, bool isDiffPair, out double delay, out double impedance)
		{
			// A model with no frequency points has produced no results, so reading it would give
			// nothing usable.
			if (NativeMethods.simbeorsdk_getFrequencyPointsCount(modelname) == 0)
			{
				throw new Exception("Model " + modelname + " has not been simulated or has errors");
			}

			// Get impedance
			impedance = 0;
			// Reads one value, the magnitude of the first characteristic impedance, at the sweep's
			// single point.
			NativeMethods.simbeorsdk_getCharacteristicImpedances(modelname, ref impedance, 1, eSimbeorSDK_ZoValue.eSimbeorSDK_Magnitude, 1);
			if (isDiffPair)
			{
				// For a differential pair the value read is doubled, for example 45 ohms becomes
				// 90, which is then stored as Zdiff.
				impedance *= 2;
			}

			// Get delay
			delay = 0;
			// Phase delay is read the same way and is later treated as seconds by
			// CopyForwardResults.
			NativeMethods.simbeorsdk_getPropagationConstants(modelname, ref delay, 1, eSimbeorSDK_PropagationConstantValue.eSimbeorSDK_PhaseDelay, 1);
		}

		private void CalculateSingleTLine(TLConfig tlconfig, TLElectricParameters electricParameters, bool forward)
		{
			SimbeorSDK_SingleTLine_struct single = GetSimbeorSingleTLineForTLConfig(tlconfig);
			
			eSimbeorSDKResult result = eSimbeorSDKResult.eSimbeorSDKResult_OK;
			if (forward)
			{
				var thicknessInSimbeorUnit = LengthValueToSimbeorLength(tlconfig.TraceThickness);

				// Calculate forward parameters
				var singleResult = new SimbeorSDK_SingleTLineZResult_struct();
				NativeMethods.simbeorsdk_init_SingleTLineZResult(ref singleResult);
				// The closed-form calculation supplies Zo, Tp, L and C; the SFS model below may
				// replace only Zo and Tp.
				result = NativeMethods.simbeorsdk_CalcSingleTLine_Z(projectName, ref single, ref singleResult);
				ThrowOnError(result);

				// If TLConfig has an SFSModel then we use result from the model
				if (!String.IsNullOrEmpty(tlconfig.SFSModelName))
				{
					// After a forward Preprocess the model always exists, since forward runs build
					// it; L and C stay from the closed-form result.
					GetDelayAndImpedanceFromSFSModel(tlconfig.SFSModelName, false, out double delay, out double impedance);
					singleResult.Zo = impedance;
					singleResult.Tp = delay;
				}

				// Copy result to TLElectricParameters
				CopyForwardResults(singleResult, electricParameters);
			}
			else
			{
				// Calculate reverse parameters
				single.width = 0;
				// The target impedance is converted to ohms, the unit the SDK expects.
				var impedance = electricParameters.Z.Value.ConvertTo(ElectricResistanceUnit.Ohm).Value;
				result = NativeMethods.simbeorsdk_CalcSingleTLine_Width(projectName, impedance, ref single);
				ThrowOnError(result);

				// Copy results to TLConfig
				CopyReverseResults(single, tlconfig);
				var singleResult = new SimbeorSDK_SingleTLineZResult_struct();
				NativeMethods.simbeorsdk_init_SingleTLineZResult(ref singleResult);
				// A forward run on the solved geometry fills Tp, L and C and the impedance
				// actually achieved, so all outputs describe the same trace.
				result = NativeMethods.simbeorsdk_CalcSingleTLine_Z(projectName, ref single, ref singleResult);
				ThrowOnError(result);

				CopyForwardResults(singleResult, electricParameters);
			}
		}

		private SimbeorSDK_DiffTLine_struct GetSimbeorDiffTLineForTLConfig(TLConfig tlconfig)
		{
			SimbeorSDK_DiffTLine_struct diffTLine = new SimbeorSDK_DiffTLine_struct();
			NativeMethods.simbeorsdk_init_DiffTLine(ref diffTLine);
			// Both traces are reduced to one width by averaging, for example 0.10 mm and 0.12 mm
			// give 0.11 mm.
			diffTLine.width = LengthValueToSimbeorLength((tlconfig.SignalTraces[0].SimbeorTraceWidth() + tlconfig.SignalTraces[1].SimbeorTraceWidth()) * 0.5);
			diffTLine.spacing = LengthValueToSimbeorLength(tlconfig.SimbeorDifferentialSpacing());
			diffTLine.clearance = tlconfig.IsCoplanar ? LengthValueToSimbeorLength(tlconfig.SimbeorClearanceToPlaneMiddle()) : 0;
			diffTLine.pszLayerName = tlconfig.SignalTraces[0].Conductor.Name;
			diffTLine.pszTopRefLayer = tlconfig.TopRef?.Name;
			diffTLine.pszBottomRefLayer = tlconfig.BottomRef?.Name;
			// Etch factors are averaged the same way, so the strip shape is rectangular only when
			// the average is 0.
			diffTLine.etchFactor = (tlconfig.SignalTraces[0].SimbeorEtchFactor() + tlconfig.SignalTraces[1].SimbeorEtchFactor()) * 0.5;
			diffTLine.stripShape = diffTLine.etchFactor == 0 ? eSimbeorSDK_StripShape.eSimbeorSDK_Rectangle : eSimbeorSDK_StripShape.eSimbeorSDK_Trapezoid;
			return diffTLine;
		}

		private void CalculateDiffTLine(TLConfig tlconfig, TLElectricParameters electricParameters, bool forward)
		{
			SimbeorSDK_DiffTLine_struct diffTLine = GetSimbeorDiffTLineForTLConfig(tlconfig);

			eSimbeorSDKResult result = eSimbeorSDKResult.eSimbeorSDKResult_OK;
			if (forward)
			{
				var thicknessInSimbeorUnit = LengthValueToSimbeorLength(tlconfig.TraceThickness);
				
				// Calculate forward parameters
				diffTLine.width = LengthValueToSimbeorLength((tlconfig.SignalTraces[0].SimbeorTraceWidth() + tlconfig.SignalTraces[1].SimbeorTraceWidth()) * 0.5);
				var diffResult = new SimbeorSDK_DiffTLineZResult_struct();
				NativeMethods.simbeorsdk_init_DiffTLineZResult(ref diffResult);
				result = NativeMethods.simbeorsdk_CalcDiffTLine_Z(projectName, ref diffTLine, ref diffResult);
				ThrowOnError(result);

				// If TLConfig has an SFSModel then we use result from the model
				if (!String.IsNullOrEmpty(tlconfig.SFSModelName))
				{
					// The doubled model impedance becomes Zdiff, which CopyForwardResults halves
					// again for Zo, for example a model value of 45 gives Zdiff 90 and Zo 45.
					GetDelayAndImpedanceFromSFSModel(tlconfig.SFSModelName, true, out double delay, out double impedance);
					diffResult.Zdiff = impedance;
					diffResult.Tp = delay;
				}

				// Copy result to TLElectricParameters
				CopyForwardResults(diffResult, electricParameters);
			}
			else
			{
				// Calculate reverse parameters
				var diffImpedance = electricParameters.Zdif.Value.ConvertTo(ElectricResistanceUnit.Ohm).Value;
				// Zero spacing means the spacing is the unknown and is solved with the width held;
				// otherwise the width is solved with the spacing held.
				if (diffTLine.spacing == 0)
				{
					result = NativeMethods.simbeorsdk_CalcDiffTLine_Spacing(projectName, diffImpedance, ref diffTLine);
				}
				else
				{
					result = NativeMethods.simbeorsdk_CalcDiffTLine_Width(projectName, diffImpedance, ref diffTLine);
				}
				ThrowOnError(result);

				// Copy results to TLConfig
				CopyReverseResults(diffTLine, tlconfig);
				var diffResult = new SimbeorSDK_DiffTLineZResult_struct();
				NativeMethods.simbeorsdk_init_DiffTLineZResult(ref diffResult);
				// A forward run on the solved geometry fills the remaining outputs for the
				// geometry actually returned.
				result = NativeMethods.simbeorsdk_CalcDiffTLine_Z(projectName, ref diffTLine, ref diffResult);
				ThrowOnError(result);

				CopyForwardResults(diffResult, electricParameters);
			}
		}

		/// <summary>
		/// Copy result from SimbeorSDK_SingleTLineZResult_struct to TLElectricParameters for forward calculation
		/// </summary>
		private void CopyForwardResults(SimbeorSDK_SingleTLineZResult_struct result, TLElectricParameters electricParameters)
		{
			electricParameters.Z = new ElectricResistanceValue(result.Zo, ElectricResistanceUnit.Ohm);
			// The SDK reports delay in seconds, L in henry per meter and C in farad per meter;
			// these are stored in nanoseconds, nanohenry per meter and picofarad per meter.
			electricParameters.TP = new PropagationDelayValue(result.Tp, PropagationDelayUnit.Second).ConvertTo(PropagationDelayUnit.Nanosecond);
			electricParameters.L = new ElectricInductancePerUnitLengthValue(result.L, ElectricInductancePerUnitLengthUnit.HenryPerMeter).ConvertTo(ElectricInductancePerUnitLengthUnit.NanohenryPerMeter);
			electricParameters.C = new ElectricCapacitancePerUnitLengthValue(result.C, ElectricCapacitancePerUnitLengthUnit.FaradPerMeter).ConvertTo(ElectricCapacitancePerUnitLengthUnit.PicofaradPerMeter);
			// Odd and even mode impedances do not apply to a single-ended line, so they are
			// cleared.
			electricParameters.Zo = null;
			electricParameters.Ze = null;
		}

		/// <summary>
		/// Copy result from SimbeorSDK_DiffTLineZResult_struct to TLElectricParameters for forward calculation
		/// </summary>
		private void CopyForwardResults(SimbeorSDK_DiffTLineZResult_struct result, TLElectricParameters electricParameters)
		{
			// Odd and even mode values are derived from the differential and common figures, for
			// example Zdiff 100 gives Zo 50 and Zcommon 25 gives Ze 50; Z itself is left as it
			// was.
			electricParameters.Ze = new ElectricResistanceValue(2 * result.Zcommon, ElectricResistanceUnit.Ohm);
			electricParameters.Zo = new ElectricResistanceValue(0.5 * result.Zdiff, ElectricResistanceUnit.Ohm);
			electricParameters.TP = new PropagationDelayValue(result.Tp, PropagationDelayUnit.Second).ConvertTo(PropagationDelayUnit.Nanosecond);
			electricParameters.L = new ElectricInductancePerUnitLengthValue(result.Ldiff, ElectricInductancePerUnitLengthUnit.HenryPerMeter).ConvertTo(ElectricInductancePerUnitLengthUnit.NanohenryPerMeter);
			electricParameters.C = new ElectricCapacitancePerUnitLengthValue(result.Cdiff, ElectricCapacitancePerUnitLengthUnit.FaradPerMeter).ConvertTo(ElectricCapacitancePerUnitLengthUnit.PicofaradPerMeter);
		}

		/// <summary>
		/// Copy result from SimbeorSDK_SingleTLine_struct to TLConfig for reverse calculation
		/// </summary>
		private void CopyReverseResults(SimbeorSDK_SingleTLine_struct result, TLConfig tlconfig)
		{
			// The width comes back in the calculator's current SDK unit and is converted to
			// millimeters before being stored.
			tlconfig.SignalTraces[0].SetSingleTraceProperties(SimbeorLengthToLengthValue(result.width).ConvertTo(LengthUnit.Millimeter), result.etchFactor);
		}

		/// <summary>
		/// Copy result from SimbeorSDK_DiffTLine_struct to TLConfig for reverse calculation
		/// </summary>
		private void CopyReverseResults(SimbeorSDK_DiffTLine_struct result, TLConfig tlconfig)
		{
			tlconfig.SetDifferentialTraceProperties(SimbeorLengthToLengthValue(result.width).ConvertTo(LengthUnit.Millimeter), SimbeorLengthToLengthValue(result.spacing).ConvertTo(LengthUnit.Millimeter), result.etchFactor);
		}

		private void MaterialAddDielectric(String pszMaterialName, double dDk, double dLT, double frequency, double lowFrequency, double highFrequency)
		{
			// The material is created inside the current project by qualifying its name; the SDK
			// returns 0 on failure.
			if (NativeMethods.simbeorsdk_materialAddDielectric(CombineProjectName( pszMaterialName),
					dDk,
					dLT,
					frequency,
					IntPtr.Zero,
					lowFrequency,
					highFrequency
				) == 0)
			{
				// The generic exception is caught by BuildMaterials and replaced with the
				// unsupported-configuration message.
				throw new Exception("Invalid Material");
			}
		}

		private void MaterialAddConductor(String pszMaterialName, SimbeorSDK_Roughness_struct rough, double relativeResistivity, double temperatureCoefficient)
		{
			// As with dielectrics, a 0 result signals failure and the roughness struct is passed
			// by reference.
			if (NativeMethods.simbeorsdk_materialAddConductor(CombineProjectName(pszMaterialName), 
					relativeResistivity, 
					ref rough, 
					temperatureCoefficient
				) == 0)
			{
				throw new Exception("Invalid Material");
			}
		}

		private void LayerAddSignal(String layerName, String defaultConductorName, String fillDielectricName, double thickness)
		{
			// Layer names are project-qualified, while the conductor and fill material names are
			// passed as bare names.
			if (NativeMethods.simbeorsdk_layerAddSignal(CombineProjectName(layerName), 
																defaultConductorName, 
																fillDielectricName, 
																thickness) == 0)
			{
				throw new Exception("Invalid layer");
			}
		}

		private void LayerAddPlane(String layerName, String conductorName, String fillDielectricName, double thickness)
		{
			if (NativeMethods.simbeorsdk_layerAddPlane(CombineProjectName(layerName),
				conductorName,
				fillDielectricName,
				thickness) == 0)
			{
				throw new Exception("Invalid layer");
			}
		}

		private void LayerAddMedium(String layerName, String dielectricName, double thickness)
		{
			if (NativeMethods.simbeorsdk_layerAddMedium(CombineProjectName(layerName), 
																dielectricName, 
																thickness) == 0)
			{
				throw new Exception("Invalid layer");
			}
		}

		private void LayerAddConformalSolderMask(String dielectricName, double thicknessBetweenStrips, double thicknessOnTopOfStrips)
		{
			// Unlike the other layer helpers, this call takes the bare project name and returns a
			// boolean.
			if(!NativeMethods.simbeorsdk_layerAddConformalSolderMask(projectName, dielectricName, 
				thicknessBetweenStrips, 
				thicknessOnTopOfStrips))
			{
				throw new Exception("LayerAddConformalSolderMask");
			}
		}

		private SimbeorSDK_FrequencySweep_struct GetDefaultFrequencySweep()
		{
			// SDK defaults are loaded and then narrowed to a one-point tabulated sweep at 1 GHz,
			// matching the closed-form frequency.
			SimbeorSDK_FrequencySweep_struct sweep = new SimbeorSDK_FrequencySweep_struct();
			NativeMethods.simbeorsdk_getDefaultFrequencySweep(ref sweep);
			sweep.start = DefaultFrequency;
			sweep.stop = DefaultFrequency;
			sweep.sweepType = eSimbeorSDK_FrequencySweepType.eSimbeorSDK_Tabulated;
			sweep.count = 1;
			return sweep;
		}

		private void AddSingleTLineModel(String modelName, TLConfig tlconfig)
		{
			var single = GetSimbeorSingleTLineForTLConfig(tlconfig);
			var sweep = GetDefaultFrequencySweep();
			var options = new SimbeorSDK_SFS_Options_struct();
			NativeMethods.simbeorsdk_getDefault_SFS_Options(ref options);

			// For SFS model creation a nonzero result is treated as failure, the opposite of the
			// material and layer helpers, which treat 0 as failure.
			if (NativeMethods.simbeorsdk_modelSingleTLine_SFS(modelName, ref single, ref sweep, ref options) != 0)
				throw new Exception("AddSingleTLineModel");
		}

		private void AddDiffTLineModel(String modelName, TLConfig tlconfig)
		{
			var diffTLine = GetSimbeorDiffTLineForTLConfig(tlconfig);
			var sweep = GetDefaultFrequencySweep();
			var options = new SimbeorSDK_SFS_Options_struct();
			NativeMethods.simbeorsdk_getDefault_SFS_Options(ref options);

			// Uses the same averaged differential geometry as the closed-form calculation, so both
			// results describe one line.
			if (NativeMethods.simbeorsdk_modelDiffTLine_SFS(modelName, ref diffTLine, ref sweep ,ref options) != 0)
				throw new Exception("AddDiffTLineModel");
		}

		/// <summary>
		/// Create a new project and add the given TLConfig to it
		/// </summary>
		public void AddConfig(String userProjectName, TLConfig tlconfig)
		{
			// The lock is held across the whole build, so it cannot interleave with SDK
			// initialization, auto project naming or another AddConfig.
			Monitor.Enter(lockObject);
			var savedLengthUnit = defaultLengthUnit;
			try
			{
				// The project is built in mils for this call only; the previous unit is restored
				// in the finally block.
				defaultLengthUnit = eSimbeorSDK_LengthUnit.eSimbeorSDK_Mil;
				// Simbeor modifies TLConfig so do not pass the original TLConfig
				TLConfig tlconfigCopy = (TLConfig)tlconfig.Clone();
				// The project keeps its model and is not deleted here, so it remains available to
				// SaveSolution.
				Preprocess(tlconfigCopy, userProjectName, true);
			}
			finally
			{
				defaultLengthUnit = savedLengthUnit;
				Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Save the solution file to disk
		/// </summary>
		/// <param name="solutionFullPathName">Name and directory of the specified solution</param>
		public void SaveSolution(String solutionFullPathName)
		{
			// The SDK takes a directory and a base name separately, for example "out\board.sbr"
			// gives "out" and "board"; the extension is dropped.
			String directory = Path.GetDirectoryName(solutionFullPathName);
			String name = Path.GetFileNameWithoutExtension(solutionFullPathName);
			NativeMethods.simbeorsdk_saveSolution(directory, name);
		}

		/// <summary>
		/// Perform any necessary cleanup
		/// </summary>
		public void Cleanup()
		{
			Monitor.Enter(lockObject);
			try
			{
				// Releases the process-wide SDK under the same lock that guards initialization.
				NativeMethods.simbeorsdk_cleanup();
			}
			finally
			{
				Monitor.Exit(lockObject);
			}
		}

		/// <summary>
		/// Check if the given TL configuration is explicitly supported.
		/// </summary>
		/// <param name="tlconfig"></param>
		/// <returns></returns>
		public bool IsConfigSupported(TLConfig tlconfig)
		{
			// Every configuration is reported as supported; no check is made.
			return true;
		}
	}
}
