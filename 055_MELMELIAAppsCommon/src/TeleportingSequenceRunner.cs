using System;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.PinMap.Sequences;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Debugger;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// Implementation of <see cref="ISequenceRunner"/> which uses teleport to send and receive between the <see cref="XJERuntime"/> and <see cref="ITrstRunner"/>.
	/// </summary>
	internal class TeleportingSequenceRunner : ISequenceRunner
	{
		#region Private fields

		private readonly HardwareHandle m_hwif;
		private readonly XJERuntime m_runtime;
		private readonly ISequenceRunner m_base;

		private readonly PersistedGlobalVariables m_globals;

		/// <summary>
		/// Counts nested BeginOperation and BeginAction scopes; the session opens when it leaves
		/// zero and ends when it returns to zero.
		/// </summary>
		private int m_sessionDepth;
		private bool m_sessionStarted;
		private bool m_sessionHadException;

		/// <summary>
		/// Counts nested calls into the runtime; only the outermost call hands the hardware over
		/// and takes it back.
		/// </summary>
		private int m_callDepth;
		/// <summary>
		/// While true, pin, TMS reset and abort requests go to the runtime's hardware, because the
		/// runtime holds the hardware during a call.
		/// </summary>
		private bool InCall => m_callDepth > 0;
		#endregion

		#region Constructors

		public TeleportingSequenceRunner(HardwareHandle hwif, XJERuntime runtime, PersistedGlobalVariables globals)
		{
			Guard.AgainstNull(globals, nameof(globals));

			// The base runner is captured once here, so a TrstRunner must already be set on the
			// handle before construction.
			if (hwif.TrstRunner == null)
				throw new InvalidOperationException("HardwareHandle has no TrstRunner set");

			m_hwif = hwif;
			m_base = hwif.TrstRunner;
			m_runtime = runtime;
			m_globals = globals;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Start a teleport session which will bracket all operations until the return value is disposed. This may only be
		/// called once; the return value will signal the end of the operation.
		/// </summary>
		public IDisposable BeginOperation()
		{
			// Only the outermost scope resets the session flags; nested scopes share the session
			// already in progress.
			if (m_sessionDepth++ == 0)
			{
				PrepareToStartNewSession();
			}

			return new ActionDisposable(() =>
			{
				if (--m_sessionDepth == 0)
				{
					EndSession();
				}
			});
		}

		/// <remarks>
		/// The count is different to <see cref="m_sessionDepth"/>, because it takes account of calls both via <see cref="ISequenceRunner"/> and <see cref="XJERuntime"/>.
		/// </remarks>
		private IDisposable BeginAction()
		{
			if (m_sessionDepth++ == 0)
			{
				PrepareToStartNewSession();
			}
			StoreScanData? scanData = null;
			// Only the outermost call teleports the hardware into the runtime; nested calls reuse
			// the runtime's existing ownership.
			if (m_callDepth++ == 0)
			{				
				try
				{
					scanData = StartAction();
				}
				catch
				{
					// Marking the exception first lets EndAction swallow take-back failures, so
					// the original exception is the one rethrown.
					m_sessionHadException = true;
					// Undoes both counters that were just raised, because no disposable is
					// returned to the caller when StartAction throws.
					EndBoth();
					throw;
				}
			}

			return new ActionDisposable(EndBoth);

			// dispose action, only destroy if it is the first call, and the end session only if it is the last call
			void EndBoth()
			{
				m_callDepth--;

				// scanData is set only for the outermost call, so only that call takes the
				// hardware back.
				if (scanData is not null)
				{
					EndAction(scanData);
				}

				// The session ends only after the hardware has been returned, so globals are saved
				// from a runtime that no longer holds the probe.
				if (--m_sessionDepth == 0)
				{
					EndSession();
				}
			}
		}
		#endregion

		#region ISequenceRunner methods

		public SequenceCollection Sequences => m_base.Sequences;
		public Stack<string> CallStackList => m_base.CallStackList;
		public IDisposable Initialise() => m_base.Initialise();

		public void SetPins(IEnumerable<SetStep> steps)
		{
			if (InCall)
			{
				m_runtime.Hardware.SetPins(steps);
			}
			else
			{
				m_base.SetPins(steps);
			}
		}
		public void Sleep(uint ms) => m_base.Sleep(ms);

		public void TmsReset()
		{
			if (InCall)
			{
				m_runtime.Hardware.TmsReset();
			}
			else
			{
				m_base.TmsReset();
			}
		}

		public void XJEaseFunction(SequenceXJEase xjeaseFunction)
		{
			RunInSession(() => m_runtime.RunFunction(RunnerTestGroup.Null,
				new CircuitTestFunction(xjeaseFunction.Function, null),
				Array.Empty<Common.XJInteger.IXJEaseValue>(),
				Array.Empty<Common.XJInteger.IXJEaseValue>(),
				string.Join("\u0001", CallStackList)));
		}
		/// <summary>
		/// External hardware pins always throw here; they are never forwarded to the base runner or
		/// the runtime.
		/// </summary>
		public void SetExternalHardwarePins(IEnumerable<SetStep> steps) => throw new HardwareException(
			"Setting pins on external hardware is not supported in test reset sequences in this context");

		public void UpdateTrstConstants(IEnumerable<SetStep> steps)
		{
			RunInSession(() => m_runtime.UpdateTrstConstants(steps));
		}

		public void TryAbort()
		{
			if (InCall)
			{
				m_runtime.AbortRunFunction();
			}
			else
			{
				m_base.TryAbort();
			}
		}

		public void ResetProfile(SequenceProfile profileSequence)
		{
			RunInSession(() => ResetProfileInSession(profileSequence));
		}

		public void SelectSubchain(string subchain) =>
			throw new InvalidOperationException("Select subchain not valid in this context");

		public void ValidateSubchain()
		{
			m_runtime.ValidateDynamicChain();
		}

		public void SafeBitstream()
		{
			m_runtime.SafeBitstream();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Every runtime error is rethrown as a TRST exception: abort and EXIT become
		/// TrstAbortException, other XJEase errors become TrstFailedException.
		/// </summary>
		private void RunInSession(Action action)
		{
			try
			{
				using (BeginAction())
				{
					try
					{
						action();
					}
					catch
					{
						// Recorded before the scope is disposed, so EndAction ignores further
						// errors raised while taking the hardware back.
						m_sessionHadException = true;
						throw;
					}
				}
			}
			catch (CodeAbortException ex)
			{
				throw new TrstAbortException(ex.Message, ex);
			}
			catch (CodeExitException ex)
			{
				throw new TrstAbortException("An XJEase function in the test reset sequence called EXIT", ex);
			}
			catch (XJEaseException ex)
			{
				throw new TrstFailedException("Error in test reset sequence: " + ex.Message, ex);
			}
		}

		private StoreScanData StartAction()
		{
			//We do not want to update the state in the runner whilst we have control of the hardware
			//This would confuse the 'previous shift' checks
			var scanData = new StoreScanData(m_hwif);
			try
			{
				//Get the target PID we intend to shift on to
				var pid = m_runtime.Debugger.TargetProcessId;

				// make sure the bitstream includes the bypasses etc.
				var data = m_hwif.Teleport(pid, false);

				// The first call in a session starts the runtime with the restored globals; later
				// calls only teleport the data in and reapply the TCK frequency.
				if (m_sessionStarted)
				{
					m_runtime.Hardware.Teleport(data);
					m_runtime.PresetFrequency(m_hwif.TckFrequency);
				}
				else
				{
					m_globals.Restore(m_runtime);
					m_runtime.StartSession(data, false);
					m_sessionStarted = true;
				}

				// Cleared after every handover, because the chain state comes from the probe driver
				// and not from a fresh access.
				m_runtime.DoFirstJtagAccessChecks = false;
			}
			catch
			{
				scanData.Dispose();
				throw;
			}
			return scanData;
		}

		private void EndAction(StoreScanData? scanData)
		{
			try
			{
				ITeleportData data = m_runtime.Hardware.TakeBack(false);
				m_hwif.Materialise(data);
				// Disposed only after Materialise, so runner state updates stay suspended until
				// the hardware is back with the driver.
				scanData?.Dispose();
			}
			catch when (m_sessionHadException)
			{
				// do nothing
			}
			catch (XJEaseException ex)
			{
				throw new TrstFailedException(ex.Message, ex);
			}
		}

		private void PrepareToStartNewSession()
		{
			m_sessionStarted = false;
			m_sessionHadException = false;
		}

		private void EndSession()
		{
			// Neither globals are saved nor the session is ended on a runtime that has already
			// been disposed.
			if (m_runtime.IsDisposed)
				return;

			// Globals are saved only if a call actually started the runtime session; a save
			// failure never prevents EndSession.
			if (m_sessionStarted)
			{
				try
				{
					m_globals.Save(m_runtime);
				}
				catch
				{
					// can't do anything about it
				}
			}

			try
			{
				m_runtime.EndSession(true);
			}
			catch (XJEaseException ex)
			{
				throw new TrstFailedException(ex.Message, ex);
			}
		}

		private void ResetProfileInSession(SequenceProfile profileSequence)
		{
			// This is needed when re-serialising a one scan load into a multiple scan load
			// As it is now returning to its start node in the Chain Definition the target TAP can already be in the IR and the bypasses cancel each other out
			// The same function is called to switch between profiles
			var profile = m_runtime.GetChainDescription().Profiles.FirstOrDefault(p => p.Name == profileSequence.Profile);
			if (profile == null)
				throw new ArgumentOutOfRangeException("Couldn't find the profile");
			foreach (var subchain in profile.Subchains)
			{
				// Each subchain name is pushed so the runtime call stack shows which subchain was
				// being set up; the finally pops it even on failure.
				CallStackList.Push($"Subchain: {subchain}");
				try
				{
					m_runtime.SetupSubchain(subchain.Name, true);
				}
				finally
				{
					CallStackList.Pop();
				}
			}

			m_runtime.SelectProfile(profile.Name);
		}

		#endregion
	}
}
