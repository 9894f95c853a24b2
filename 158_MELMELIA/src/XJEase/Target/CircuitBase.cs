/*
 * Provides the runtime base for XJEase circuit programs: CircuitBase builds a shared stack, IO
 * state and JTAG state from one CircuitBaseArgs bundle, then hands them to the target-facing
 * helper objects it exposes. Derived classes register argument and condition delegates and test
 * devices. Each evaluation runs through one exception handler that unwraps reflection wrappers and
 * re-raises failures as XJEase exceptions carrying a source location from the stack. Cancellation
 * runs the registered stop callbacks and aborts the hardware interface, while Dispose runs the
 * finished callbacks before closing file IO and JTAG state. The smaller types resolve bus bit
 * ranges, look up configuration values by board, reference and code name, read constant values
 * from resource streams, and keep named buses per device.
 */
using System;
using System.Collections.Generic;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Runtime.Isolation;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.IO;
using MELMELIA.Runtime.Circuit;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using MELMELIA.Hwif;
using System.Linq;
using System.Threading;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Output;
using MELMELIA.PinMap;
using System.Collections;

namespace MELMELIA.XJEase.Target
{
	/// <summary>
	/// Both methods return the negation, because on a single bool bitwise and logical NOT give the
	/// same result.
	/// </summary>
	public static class BoolExtensions
	{
		public static bool BitwiseNot(this bool value)
		{
			return !value;
		}
		public static bool LogicalNot(this bool value)
		{
			return !value;
		}

	}

	/// <summary>
	/// Pairs a bus with an optional range; a null range is passed unchanged to the bus when
	/// resolving bits.
	/// </summary>
	public readonly struct BusRef
	{
		public RuntimeBus Bus { get; }
		public BitRange? Range { get; }

		public BusRef(RuntimeBus bus) : this(bus, null) {}

		public BusRef(RuntimeBus bus, BitRange? range)
		{
			Bus = bus;
			Range = range;
		}

		/// <summary>
		/// Delegates to the bus and repacks its out values as (start, count, reverse), forwarding
		/// truncateOnError.
		/// </summary>
		internal (int, int, bool) GetBitRange(bool truncateOnError = false)
		{
			Bus.GetBitRange(Range, out var start, out var count, out var reverse, truncateOnError);
			return (start, count, reverse);
		}
	}

	/// <summary>
	/// A range with no End selects one bit, Start.
	/// </summary>
	public struct BitRange
	{
		public readonly IntValue Start;
		public readonly IntValue? End;

		public BitRange(IntValue bit)
		{
			Start = bit;
			End = null;
		}

		public BitRange(IntValue start, IntValue end)
		{
			Start = start;
			End = end;
		}

		/// <summary>
		/// Values wider than 31 bits are rejected before GetValue32 is read; the message names a
		/// single bit or a start bit depending on whether End is set.
		/// </summary>
		public uint GetStartValue()
		{
			if (Start.ValueWidth > 31)
			{
				if (!End.HasValue)
				{
					throw new XJEaseRuntimeException("Invalid bit in range: integer width too large.");
				}
				else
				{
					throw new XJEaseRuntimeException("Invalid start bit in range: integer width too large.");
				}
			}

			return Start.GetValue32();
		}

		public uint GetEndValue()
		{
			// With no End the end equals the start, so a single-bit range yields a count of 1.
			if (!End.HasValue)
			{
				return GetStartValue();
			}

			if (End.Value.ValueWidth > 31)
			{
				throw new XJEaseRuntimeException("Invalid stop bit in range: integer width too large.");
			}

			return End.Value.GetValue32();
		}

		/// <summary>
		/// Normalises to the lower bit and an inclusive count, and returns true when the range was
		/// written high to low. Example: start 7, end 3 gives reversed, start 3, difference 4,
		/// count 5; start 3, end 7 gives the same start and count but returns false.
		/// </summary>
		public bool GetRangeValues(out uint start, out uint count)
		{
			start = GetStartValue();
			var end = GetEndValue();

			var reversed = end < start;
			if (reversed)
			{
				count = start - end;
				start = end;
			}
			else
			{
				count = end - start;
			}

			// The difference is checked before adding one so the inclusive count cannot wrap to
			// zero.
			if (count == uint.MaxValue)
			{
				throw new XJEaseRuntimeException("Bit range too large.");
			}

			count = count + 1;

			return reversed;
		}
	}

	/// <summary>
	/// Derived classes populate the argument, condition and device tables, and callers reach them
	/// through RunCondition, EvaluateArgument and GetTestDevice.
	/// </summary>
	public abstract class CircuitBase: ICircuit, IDisposable
	{
		/// <summary>
		/// Both callback lists stay null until the first registration, and CallExternalApiCallbacks
		/// treats null as nothing to run.
		/// </summary>
		private List<Action> m_externalApiFinishedCallbacks;
		private List<Action> m_externalApiStopCallbacks;
		private CancellationTokenRegistration m_cancellationRegistration;
		private readonly RuntimeChainDescription m_chainDesc;

		/// <summary>
		/// Static, so every circuit instance shares the same constant-resource reader.
		/// </summary>
		public static ConstValueResourceManager ConstResources;

		public readonly TargetIo Io;
		public readonly TargetJtag Jtag;
		public readonly TargetSetStatements SetStatements;
		public readonly TargetRawJtag RawJtag;
		public readonly TargetSwd Swd;
		public readonly TargetSyscalls Sys;
		public readonly TargetCircuitQuery CircuitQuery;
		public readonly TargetJtagDeviceQuery JtagDeviceQuery;
		public readonly TargetSetDefault SetDefaultStatements;

		private readonly RuntimeStack m_stack;
		private readonly RuntimeFileIo m_fileIo;
		private readonly RuntimeCircuitQuery m_circuitQuery;

		/// <summary>
		/// Reassigned from the active chain's component count by SetupSubchain and SelectProfile.
		/// </summary>
		public IntValue ChainDevices;
		public StringValue CurrentTestFunction;
		public StringValue CurrentTestGroup;
		public IntValue TestPassCount;
		public IntValue TestFailCount;
		public StringValue XJLinkName;
		public IntValue XJLinkSerialNumber;
		public StringValue XJPackProjectVersion;
		public IntValue XJRunnerTestMode;
		public StringValue XJRunnerUsername;
		public StringValue VariantName;

		public RTCircuit Circuit { get; }
		public CircuitConfigValues ConfigValues { get; }

		internal RuntimeJtag JtagState { get; }
		internal RuntimeIo IoState { get; }

		/// <summary>
		/// Keyed by argument id; registering the same id again replaces the earlier delegate, as
		/// does registering a condition under an existing name.
		/// </summary>
		private readonly Dictionary<int, Func<IXJEaseValue>> m_arguments = new Dictionary<int, Func<IXJEaseValue>>();
		private readonly Dictionary<string, Func<bool>> m_conditions = new Dictionary<string, Func<bool>>();
		protected TestDeviceCollection TestDevices { get; } = new TestDeviceCollection();
		public IntValue ConntestParm = new IntValue(0);
		public StringValue FormattedLogFilePath = new StringValue("UNAVAILABLE");
		public StringValue LogFilePath = new StringValue("UNAVAILABLE");
		public StringValueBuilder SerialNumber = new StringValue("NO SERIAL NUMBER");

		internal CancellationToken Cancellation
		{
			get => IoState.Cancellation;
			// The previous registration is disposed first, so only the most recently assigned
			// token triggers the stop callbacks and hardware abort. If the new token is already
			// cancelled, Register runs the callback straight away.
			set
			{
				if (m_cancellationRegistration != default)
				{
					m_cancellationRegistration.Dispose();
				}

				IoState.Cancellation = value;
				m_cancellationRegistration = value.Register(() =>
				{
					CallExternalApiCallbacks(m_externalApiStopCallbacks, "Stop");
					JtagState.Chain?.Hwif?.Abort();
				});
			}
		}

		/// <summary>
		/// Construction order matters: the stack must exist before the IO state, IO state before
		/// file IO and JTAG state, JTAG state before the circuit query, and SetStatements and
		/// CircuitQuery before SetDefaultStatements, since each is passed to the next. A missing
		/// frequency becomes Frequency.Zero.
		/// </summary>
		protected CircuitBase(CircuitBaseArgs args)
		{
			Circuit = args.Circuit;
			ConfigValues = args.ConfigValues ?? new CircuitConfigValues();
			m_chainDesc = args.ChainDesc;
			m_stack = new RuntimeStack(args.IoContext);
			IoState = new RuntimeIo(args.IoContext, args.Output, args.UserInteraction, args.CircuitConfig, m_stack);
			m_fileIo = new RuntimeFileIo(IoState);
			JtagState = new RuntimeJtag(Circuit, args.CurrentPinMap, args.StartupPinMap, m_chainDesc, args.JtagConfig, args.Hwif, IoState, args.Freq ?? Frequency.Zero, args.WaveformConfiguration);
			m_circuitQuery = new RuntimeCircuitQuery(args.Circuit, JtagState);
			Io = new TargetIo(IoState, m_fileIo, m_circuitQuery);
			Jtag = new TargetJtag(m_chainDesc, IoState, JtagState, this);
			SetStatements = new TargetSetStatements(JtagState, IoState, Jtag);
			CircuitQuery = new TargetCircuitQuery(m_circuitQuery, SetStatements);
			RawJtag = new TargetRawJtag(JtagState, IoState, m_circuitQuery);
			Swd = new TargetSwd(JtagState);
			Sys = new TargetSyscalls(IoState, JtagState, m_circuitQuery, args.TestFunctionHistory);
			JtagDeviceQuery = new TargetJtagDeviceQuery(m_circuitQuery);
			SetDefaultStatements = new TargetSetDefault(SetStatements, CircuitQuery, m_circuitQuery, JtagState, IoState)
			{
				WarnIfSetDefaultCalled = args.CircuitConfig?.WarnIfSetDefaultOverrideCalled ?? false,
			};

			// Logic debugging is on only when both ShowPins and ShowLogicDebug are set.
			Circuit.LogicDebugEnabled = JtagState.Config.ShowPins && JtagState.Config.ShowLogicDebug;
		}

		public bool Disposed { get; private set; }

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Finished callbacks run while file IO and JTAG state are still open. Disposed is set in
		/// every case, so a second call, or a call with disposing false, does no cleanup.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!Disposed && disposing)
			{
				CallExternalApiCallbacks(m_externalApiFinishedCallbacks, "Finished");
				m_fileIo.Dispose();
				JtagState.Dispose();
			}
			Disposed = true;
		}

		/// <summary>
		/// The component count is refreshed after the subchain switch. External hardware is
		/// initialised only when the reset sequence is requested, and before that sequence runs.
		/// </summary>
		public void SetupSubchain(string subchainName, bool runResetSequence, Action initialiseExternalHardware = null)
		{
			JtagState.SetupSubchain(subchainName);
			ChainDevices = new IntValue((uint)JtagState.Chain.ComponentCount);

			if (runResetSequence)
			{
				initialiseExternalHardware?.Invoke();
				JtagState.RunSubchainSequence(subchainName);
			}
		}

		/// <summary>
		/// Selects the profile as a non-startup selection with fallback disabled, then refreshes
		/// ChainDevices from the new chain.
		/// </summary>
		public void SelectProfile(string profile, bool completedProfile)
		{
			JtagState.SelectProfile(profile, startup: false, allowFallback: false);
			ChainDevices = new IntValue((uint) JtagState.Chain.ComponentCount);

			if (completedProfile)
			{
				JtagState.Chain.CompleteProfile();
			}
		}

		public void ValidateDynamicChain()
		{
			JtagState.Chain.ValidateDynamicChain();
		}

		public void SafeBitstream()
		{
			JtagState.Chain.SafeBitstream();
		}

		protected void AddTestDevice(DeviceBase deviceFile)
		{
			TestDevices.Add(deviceFile);
		}

		internal DeviceBase GetTestDevice(string boardName, string deviceRef)
		{
			return TestDevices.Get(boardName, deviceRef);
		}

		protected void AddArgument(int id, Func<IXJEaseValue> method)
		{
			m_arguments[id] = method;
		}

		protected void AddCondition(string name, Func<bool> method)
		{
			m_conditions[name] = method;
		}

		/// <summary>
		/// A missing name raises an internal error directly, outside the exception mapping, while
		/// failures inside the condition go through HandleXJEaseExceptions.
		/// </summary>
		internal bool RunCondition(string name)
		{
			if (!m_conditions.TryGetValue(name, out var condition))
			{
				throw new XJEaseInternalRuntimeException($"Could not find compiled condition '{name}'");
			}
			return HandleXJEaseExceptions(condition);
		}

		internal IXJEaseValue EvaluateArgument(int id)
		{
			if (!m_arguments.TryGetValue(id, out var arg))
			{
				throw new XJEaseInternalRuntimeException($"Could not find compiled test function argument #{id}");
			}

			return HandleXJEaseExceptions(arg);
		}

		/// <summary>
		/// Reflection call errors are turned into function-call exceptions inside the handled
		/// delegate, so they too receive a stack location. Exceptions thrown by the invoked method
		/// arrive wrapped in TargetInvocationException and are unwrapped by the handler. The return
		/// value is discarded.
		/// </summary>
		public virtual void InvokeXJEaseMethod(string description, MethodInfo method, object target, object[] args)
		{
			HandleXJEaseExceptions<object>(() =>
			{
				try
				{
					return method.Invoke(target, args);
				}
				catch (ArgumentException e)
				{
					throw new XJEase.Runtime.XJEaseFunctionCallException("Argument type mismatch.", e);
				}
				catch (TargetParameterCountException e)
				{
					throw new XJEase.Runtime.XJEaseFunctionCallException("Wrong number of arguments.", e);
				}
				catch (TargetException e)
				{
					throw new XJEase.Runtime.XJEaseFunctionCallException(e.Message, e);
				}
				catch (MethodAccessException e)
				{
					throw new XJEase.Runtime.XJEaseFunctionCallException(e.Message, e);
				}
			});
		}

		/// <summary>
		/// Translates any failure into an XJEase exception. After peeling TargetInvocationException
		/// and WrappedRawJtagException layers, it checks, in priority order, for a TRST abort, an
		/// XJEase exception, a hardware fault, an interruption, a runtime exception and a
		/// cancellation. The first kind found decides what is thrown. ThreadAbortException passes
		/// through untouched.
		/// </summary>
		private T HandleXJEaseExceptions<T>(Func<T> action)
		{
			try
			{
				return action();
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception e)
			{
				// Peeling stops at the first exception that is neither wrapper type, or when there
				// is no inner exception.
				while (e.InnerException != null && (e is TargetInvocationException || e is WrappedRawJtagException))
				{
					e = e.InnerException;
				}

				var trst = e.GetAllExceptions().OfType<TrstAbortException>().FirstOrDefault();

				if (trst != null)
				{
					throw new CodeAbortException(trst.Location, trst.BareMessage, trst);
				}

				var xjeEx = e.GetAllExceptions().OfType<XJEaseException>().FirstOrDefault();

				if (xjeEx != null)
				{
					var location = m_stack.GetLocation(xjeEx);

					// Without a known location the original XJEase exception is rethrown as is;
					// otherwise abort and exit kinds keep their kind, and exit keeps its return
					// code.
					if (location.IsEmpty)
					{
						xjeEx.Rethrow();
					}
					else
					{
						if (xjeEx is CodeAbortException)
						{
							throw new CodeAbortException(location, xjeEx.Message, xjeEx);
						}

						if (xjeEx is CodeExitException exit)
						{
							throw new CodeExitException(location, xjeEx.Message, xjeEx, exit.ReturnCode);
						}

						throw new XJEaseRuntimeException(location, xjeEx.Message, xjeEx);
					}
				}

				var hwEx = e.GetAllExceptions().OfType<HardwareException>().FirstOrDefault();
				if (hwEx != null)
				{
					// A hardware fault that occurs after cancellation was requested is reported as
					// an interruption rather than as a hardware error.
					if (IoState.Cancellation.IsCancellationRequested)
					{
						throw new CodeAbortException(m_stack.GetLocation(hwEx), "XJEase execution was interrupted.", hwEx);
					}

					throw new XJEaseRuntimeException(m_stack.GetLocation(hwEx), hwEx.Message, hwEx);
				}

				var interrupted = e.GetAllExceptions().OfType<RuntimeInterruptedException>().FirstOrDefault();
				if (interrupted != null)
				{
					throw new CodeAbortException(m_stack.GetLocation(interrupted), "XJEase execution was interrupted.", interrupted);
				}

				var runtimeEx = e.GetAllExceptions().OfType<RuntimeException>().FirstOrDefault();
				if (runtimeEx != null)
				{
					throw new XJEaseRuntimeException(m_stack.GetLocation(runtimeEx), runtimeEx.Message, runtimeEx);
				}

				var oce = e.GetAllExceptions().OfType<OperationCanceledException>().FirstOrDefault();
				if (oce != null)
				{
					throw new CodeAbortException(m_stack.GetLocation(oce), "XJEase execution was interrupted.", oce);
				}

				// For anything unrecognised, the full exception dump is logged before the internal
				// error is thrown.
				OutputSource.Log.WriteLine("Unhandled XJEase runtime exception:\r\n{0}", e.Dump());
				throw new XJEaseInternalRuntimeException(m_stack.GetLocation(e), $"Internal XJEase runtime error: {e.Message}", e);
			}
		}

		/// <summary>
		/// Calls exist only in DEBUG builds. It looks for a type named Literal in the same
		/// namespace, and each field named underscore plus hex digits must hold that number. For
		/// example, a field _1F must equal 0x1F, otherwise an exception is thrown.
		/// </summary>
		[Conditional("DEBUG")]
		internal void CheckLiterals()
		{
			var thisType = GetType();

			var literals = thisType.Assembly.GetType($"{thisType.Namespace}.Literal");
			if (literals == null)
			{
				return;
			}

			foreach (var field in literals.GetFields())
			{
				if (field.Name.StartsWith("_") &&
				    ulong.TryParse(field.Name.Substring(1), System.Globalization.NumberStyles.AllowHexSpecifier,
					    System.Globalization.CultureInfo.InvariantCulture, out var expected))
				{
					var value = (IntValue) field.GetValue(null);
					if (expected != value.Value)
					{
						throw new XJEaseRuntimeException($"Literal value 0x{expected:X} set to 0x{value.ToString(16)}");
					}
				}
			}
		}
		/// <summary>
		/// The code must fit GetValue32; the thrown CodeExitException is given a location and keeps
		/// its code when it passes through HandleXJEaseExceptions.
		/// </summary>
		public void Exit(IntValue exitCode)
		{
			var code = exitCode.GetValue32();
			throw new CodeExitException("Exited", code);
		}

		/// <summary>
		/// Uses the ConntestParm field as the connection-test parameter.
		/// </summary>
		public void _CONNTEST(ref IntValue result)
		{
			Jtag.Conntest(ConntestParm, ref result);
		}

		/// <summary>
		/// Runs the safe operation with an empty location and always reports 0.
		/// </summary>
		public void _SAFE(ref IntValue result)
		{
			Jtag.Safe(FileLocation.Empty);
			result = new IntValue(0);
		}

		/// <summary>
		/// Default does nothing; derived classes may override it.
		/// </summary>
		public virtual void InitialiseExternalApi(string alias)
		{
		}

		/// <summary>
		/// Returns the exception rather than throwing it, keeping only the original message, not
		/// the exception as inner.
		/// </summary>
		public Exception ProcessExternalApiException(Exception e)
		{
			return new XJEaseRuntimeException("External API threw exception. Message: " + e.Message);
		}

		/// <summary>
		/// Callbacks accumulate in registration order and run in that order on Dispose; stop
		/// callbacks run the same way when cancellation fires.
		/// </summary>
		protected internal void RegisterExternalApiFinished(Action action)
		{
			if (m_externalApiFinishedCallbacks == null)
			{
				m_externalApiFinishedCallbacks = new List<Action> {action};
			}
			else
			{
				m_externalApiFinishedCallbacks.Add(action);
			}
		}

		protected internal void RegisterExternalApiStop(Action action)
		{
			if (m_externalApiStopCallbacks == null)
			{
				m_externalApiStopCallbacks = new List<Action> {action};
			}
			else
			{
				m_externalApiStopCallbacks.Add(action);
			}
		}

		protected internal object CreateExternalApiPrivateInstance()
		{
			return new PrivateRuntimeInterface(IoState);
		}

		/// <summary>
		/// Each callback's exception is reported and the loop continues, so one failing callback
		/// does not prevent the rest from running.
		/// </summary>
		private void CallExternalApiCallbacks(IEnumerable<Action> actions, string callbackName)
		{
			if (actions == null)
			{
				return;
			}

			foreach (var action in actions)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					ReportExternalApiException(callbackName, e);
				}
			}
		}

		private void ReportExternalApiException(string callbackName, Exception e)
		{
			IoState.PrintError("An external API {0} callback threw an exception: {1}", callbackName, e);
		}

		/// <summary>
		/// Always throws, naming the function and device.
		/// </summary>
		public void ReportInvalidCallStatementError(string deviceDisplayName, string target)
		{
			throw new XJEaseException("CALL statement failed, function " + target + " for device " + deviceDisplayName + " is not available in the current variant.");
		}
	}

	/// <summary>
	/// Every argument is optional. The pin map and frequency come from hardwareConfig when it is
	/// given and are null otherwise.
	/// </summary>
	public class CircuitBaseArgs
	{
		internal Lazy<RootIoContext> IoContext { get; }
		internal IOutputHandler Output { get; }
		internal IXJEaseUserInteraction UserInteraction { get; }
		internal TestFunctionHistory TestFunctionHistory { get; }
		internal RTCircuit Circuit { get; }
		internal RuntimeChainDescription ChainDesc { get; }
		internal CircuitConfiguration CircuitConfig { get; }
		internal JtagConfiguration JtagConfig { get; }
		internal CircuitConfigValues ConfigValues { get; }
		internal PinMapping CurrentPinMap { get; }
		internal PinMapping StartupPinMap { get; }
		internal HardwareHandle Hwif { get; }
		internal Frequency? Freq { get; }
		internal WaveformConfig WaveformConfiguration { get; }

		internal CircuitBaseArgs(
			Lazy<RootIoContext> ioContext = null,
			IOutputHandler output = null,
			IXJEaseUserInteraction userInteraction = null,
			TestFunctionHistory testFunctionHistory = null,
			RTCircuit circuit = null,
			RuntimeChainDescription chainDesc = null,
			CircuitConfiguration circuitConfig = null,
			JtagConfiguration jtagConfig = null,
			CircuitConfigValues configValues = null,
			HardwareConfig hardwareConfig = null,
			HardwareHandle hardwareHandle = null,
			PinMapping startupPinMap = null,
			WaveformConfig waveformConfiguration = null
		)
		{
			IoContext = ioContext;
			Output = output;
			UserInteraction = userInteraction;
			TestFunctionHistory = testFunctionHistory;
			Circuit = circuit;
			ChainDesc = chainDesc;
			CircuitConfig = circuitConfig;
			JtagConfig = jtagConfig;
			ConfigValues = configValues;
			CurrentPinMap = hardwareConfig?.PinMap;
			StartupPinMap = startupPinMap;
			Hwif = hardwareHandle;
			Freq = hardwareConfig?.Frequency;
			WaveformConfiguration = waveformConfiguration;
		}
	}

	public class CircuitConfigValues
	{
		/// <summary>
		/// Keys are "board.reference.codeName"; a later value with the same key overwrites an
		/// earlier one.
		/// </summary>
		private readonly Dictionary<string, IXJEaseValue> m_values = new Dictionary<string, IXJEaseValue>();

		public CircuitConfigValues() : this(Enumerable.Empty<TargetConfigValue>())
		{

		}

		public CircuitConfigValues(IEnumerable<TargetConfigValue> values)
		{
			foreach (var value in values)
			{
				m_values[MakeKey(value)] = value.Value;
			}
		}

		/// <summary>
		/// Returns a new default T when the key is absent or the stored value is not a T.
		/// </summary>
		public T Get<T>(string boardName, string cptRef, string codeName) where T : IXJEaseValue, new()
		{
			return (m_values.TryGetValue(MakeKey(boardName, cptRef, codeName), out IXJEaseValue value) && value is T result)
				? result
				: new T();
		}

		private static string MakeKey(string boardName, string cptRef, string codeName)
		{
			return $"{boardName}.{cptRef}.{codeName}";
		}

		private static string MakeKey(TargetConfigValue value)
		{
			return MakeKey(value.BoardName, value.Reference, value.CodeName);
		}
	}

	public class ConstValueResourceManager
	{
		/// <summary>
		/// The default opener throws FileNotFoundException, which OpenResource reports as a missing
		/// resource.
		/// </summary>
		public static readonly ResourceOpener DefaultOpener = new ResourceOpener(_ => { throw new FileNotFoundException(); });

		private ResourceOpener m_opener = DefaultOpener;

		public ConstValueResourceManager(ResourceOpener opener)
		{
			m_opener = opener ?? DefaultOpener;
		}

		public ConstValueResourceManager(Assembly assembly) : this(GetResourceOpenerForAssembly(assembly))
		{

		}

		/// <summary>
		/// The stream is closed as soon as the IntValue constructor returns; ExtractStringValue
		/// follows the same pattern.
		/// </summary>
		public IntValue ExtractIntValue(string name)
		{
			using (var stream = OpenResource(name))
			{
				return new IntValue(stream);
			}
		}

		public StringValue ExtractStringValue(string name)
		{
			using (var stream = OpenResource(name))
			{
				return new StringValue(stream);
			}
		}

		/// <summary>
		/// GetManifestResourceStream returns null for an unknown name, and OpenResource turns that
		/// null into the not-found error.
		/// </summary>
		public static ResourceOpener GetResourceOpenerForAssembly(Assembly assembly) => new ResourceOpener(assembly.GetManifestResourceStream);

		/// <summary>
		/// A null stream and FileNotFoundException both give the same not-found error.
		/// FileNotFoundException is caught before IOException because it derives from it; other IO
		/// failures are reported as read failures with the cause kept as the inner exception.
		/// </summary>
		private Stream OpenResource(string name)
		{
			XJEaseRuntimeException CreateNotFoundException() => new XJEaseRuntimeException($"Internal runtime error: resource {name} not available.");

			try
			{
				var stream = m_opener(name);
				return stream ?? throw CreateNotFoundException();
			}
			catch (FileNotFoundException)
			{
				throw CreateNotFoundException();
			}
			catch (IOException e)
			{
				throw new XJEaseRuntimeException($"Internal runtime error: failed to read resources: {e.Message}", e);
			}
		}
	}

	/// <summary>
	/// The component is resolved once in the constructor, and buses created for it are kept by
	/// name.
	/// </summary>
	public abstract class DeviceBase
	{
		private readonly ICircuit m_circuit;
		private readonly RTComponent m_cpt;
		private readonly Dictionary<string, RuntimeBus> m_busses = new Dictionary<string, RuntimeBus>();

		public readonly StringValue BoardName;
		public readonly StringValue DeviceRef;
		public readonly StringValue UniqueDeviceRef;

		protected DeviceBase(ICircuit circuit, string boardName, string deviceRef)
		{
			m_circuit = circuit;
			m_cpt = circuit.Circuit.GetComponent(boardName, deviceRef);
			BoardName = boardName;
			DeviceRef = deviceRef;
			UniqueDeviceRef = m_cpt.DisplayName;
		}

		/// <summary>
		/// Creating a bus under an existing name replaces the earlier one in the table.
		/// </summary>
		public RuntimeBus CreateBus(string name, params BusPinRef[] pins)
		{
			var bus = new RuntimeBus(name, m_circuit.Circuit, m_cpt, pins);
			m_busses[name] = bus;
			return bus;
		}

		/// <summary>
		/// Returns null when no bus has that name.
		/// </summary>
		internal RuntimeBus GetBus(string name)
		{
			m_busses.TryGetValue(name, out var bus);
			return bus;
		}

		internal IEnumerable<RuntimeBus> Busses => m_busses.Values;
	}
}
