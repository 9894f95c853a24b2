using System;
using System.Diagnostics;
using System.IO;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.FileDebug
{
	/// <summary>
	/// Provides capability to record and play back file i/o, and also provides methods for this debug functionality to be incorporated into other applications.
	/// </summary>
	public static class FileDebugSystem
	{
		/// <summary>
		/// Magic number at the start of a record file.
		/// </summary>
		public const uint MagicHeader = 0x42662A42;
		
		/// <summary>
		/// Version number of the record file format. This is the format of the version number that is
		/// written within the FD file itself. This is different to the version of the system as a whole.
		/// </summary>
		public const uint Version = 22;

		/// <summary>
		/// The minimum MELMELIA version which can be used to replay the data with.
		/// </summary>
		public static readonly System.Version CompatVersion = new System.Version(3, 11, 104, 0);

		/// <summary>
		/// Gets the current mode in which this system is operating.
		/// </summary>
		public static FDMode CurrentMode
		{
			get { return m_config.Mode; }
		}

		/// <summary>
		/// This property must be set to a string which identifies the current thread.
		/// The same string must be set for every call that occurs on the same thread.
		/// This is only required if the application is multi-threaded.
		/// In either case the application is responsible for setting it correctly.
		/// </summary>
		public static string CurrentThreadName
		{
			get
			{
				return m_threadName;
			}
			set
			{
				m_threadName = value;
				if (CurrentMode == FDMode.Record)
				{
					Recording.SetCurrentThreadName(value);
				}
			}
		}

		/// <summary>
		/// Sets up the default configuration and the timestamp clock.
		/// </summary>
		static FileDebugSystem()
		{
			// The tidy handler is attached whether or not common initialisation has run yet, so a
			// tidy always returns this system to normal mode.
			Common.Initialisation.OnTidy += (_, _) => { Initialise(null, FileDebugConfig.GetNormal()); };

			// Ensure startup config is always initialised
			m_config = FileDebugConfig.GetNormal();

			// Implements a simple stopwatch which is based from the current
			// system time.
			m_stopwatch = Stopwatch.StartNew();
			// Timestamps are this wall-clock start plus stopwatch elapsed ticks, so later changes
			// to the system clock do not move them.
			m_stopwatchStartTimeInTicks = DateTime.Now.Ticks;
		}

		/// <summary>
		/// Initialises the file-debug system in the mode given by the configuration.
		/// </summary>
		/// <param name="iocontext">The IO context to use for recording and playback</param>
		/// <param name="config">Configuration for file-debugging.</param>
		public static void Initialise(RootIoContext iocontext, FileDebugConfig config)
		{
			// Verify supplied parameters.
			if (config.Mode != FDMode.Normal)
			{
				if (iocontext == null)
				{
					throw new ArgumentNullException("iocontext");
				}

				if (config.Filename == null)
				{
					throw new ArgumentException("No recording/playback filename specified", "config");
				}
			}

			// No need to change anything if nothing has changed
			if (config.Mode == CurrentMode)
			{
				// Re-initialising in the same mode returns before any finishing or restarting, so
				// a new filename or context for that mode is ignored.
				return;
			}

			// Tidy-up in case of previous operating mode.
			Recording.Finish();
			// Both are finished whatever the previous mode was, so switching between record and
			// playback never leaves the old one open.
			Playback.Finish();

			// Reset config to normal to prevent unexpected behavior if 
			// anything below throws and exception
			m_config = FileDebugConfig.GetNormal();

			// Set-up for new operating mode.
			switch (config.Mode)
			{
				case FDMode.Record:
					Recording.Start(iocontext, config);
					break;

				case FDMode.Playback:
					Playback.Start(iocontext, config);
					break;
			}

			// The new config is stored only after Start returns; if Start throws, the mode stays
			// normal.
			m_config = config;

			// If starting a brand new config set the default thread name
			// for convinience
			if (m_config.SerialisedConfig == null)
			{
				// Only a config not built from serialised data gets the default name; in record
				// mode this also writes it to the recording.
				CurrentThreadName = "main";
			}
		}

		/// <summary>
		/// Tidies up the system, returning it to normal mode.
		/// </summary>
		public static void Finish()
		{
			try
			{
				Initialise(null, FileDebugConfig.GetNormal());
			}
			catch (FileDebugException)
			{
				// Debug exceptions pass through unchanged; only IO exceptions are wrapped.
				throw;
			}
			catch (IOException ex)
			{
				throw new FileDebugException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Gets a timestamp defined to be the current time. In playback mode the recorded timestamp is
		/// returned instead of the current time.
		/// </summary>
		/// <returns>The encoded timestamp</returns>
		public static ulong GetTimeStamp()
		{
			ulong timeStamp;

			if (CurrentMode == FDMode.Playback)
			{
				// Playback expects a time event at this point in the recording, so time must be
				// requested in the same order as when recorded.
				Playback.VerifyEventType(FDEvent.Time);
				timeStamp = Playback.GetUlong();
			}
			else
			{
				// In record mode the live time is used and then written, so playback returns
				// exactly the value the application saw.
				timeStamp = XJEaseDateFormat.Encode(new DateTime(m_stopwatchStartTimeInTicks + m_stopwatch.Elapsed.Ticks));

				if (CurrentMode == FDMode.Record)
				{
					Recording.WriteValue(FDEvent.Time);
					Recording.WriteValue(timeStamp);
				}
			}

			return timeStamp;
		}

		/// <summary>
		/// RecordAction performs an action according to the current mode. In playback mode the playback function
		/// supplies the value; otherwise the normal function is called and, in record mode, its result is passed
		/// to the recording function.
		/// </summary>
		/// <typeparam name="T">Return type</typeparam>
		/// <param name="recording">The function to be performed when recording.</param>
		/// <param name="playback">The function to be performed when playing back.</param>
		/// <param name="normal">The normal, 'no debugging' function.</param>
		public static T RecordAction<T>(Func<T> playback, Action<T> recording, Func<T> normal)
		{
			// Do we need to playback?
			if (CurrentMode == FDMode.Playback)
			{
				// In playback the normal function is never called, so its side effects do not
				// happen during replay.
				return playback();
			}

			// Not playing back, so do the normal action.
			T returnValue = normal();

			// Do we need to record?
			if (CurrentMode == FDMode.Record)
			{
				recording(returnValue);
			}

			return returnValue;
		}

		/// <summary>
		/// Returns a structure of configuration data that can be used to configure the application domain in which it's called.
		/// When configured, the domain will behave in a similar way to the one from which the structure was retrieved.
		/// </summary>
		/// <returns>The configuration structure.</returns>
		public static SerialisedFileDebugConfig GetConfigForAppdomain()
		{
			SerialisedFileDebugConfig config;

			switch (m_config.Mode)
			{
				case FDMode.Record:
					// Record and playback build their own configuration for the other domain;
					// simulation only passes on its config filename.
					config = Recording.GetConfigForAppdomain();
					break;

				case FDMode.Playback:
					config = Playback.GetConfigForAppdomain();
					break;

				case FDMode.Simulation:
					config = new SerialisedFileDebugConfig(FDMode.Simulation)
					{
						SimConfFile = m_config.Filename
					};
					break;

				default:
					config = new SerialisedFileDebugConfig(m_config.Mode);
					break;
			}

			return config;
		}

		/// <summary>
		/// Helper method that will open a second instance of a recorded stream, returning the new instance.
		/// </summary>
		/// <param name="stream">File to reopen.</param>
		/// <returns>Newly opened stream.</returns>
		internal static Stream ReopenStream(Stream stream)
		{	
			switch (stream)
			{
				case FileStream fs:
					// The copy is read-only and shares read-write access, so it can be opened
					// while the original is still being written.
					return new FileStream(fs.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

				case PackFileReader.PackFileStream pfs:
					return pfs.Reopen();

				case MemoryStream ms:
					// The copy is a snapshot of the current contents; later writes to the original
					// are not seen through it.
					return new MemoryStream(ms.ToArray(), 0, (int)ms.Length, ms.CanWrite);
			}

			// Any other stream type cannot be reopened and is rejected.
			throw new ArgumentException("Can't reopen the stream as it is not a recognised stream type", "stream");
		}

		private static FileDebugConfig m_config;

		private static Stopwatch m_stopwatch;
		private static long m_stopwatchStartTimeInTicks;

		/// <summary>
		/// Each thread keeps its own name; a thread that never sets it reads null.
		/// </summary>
		[ThreadStatic]
		private static string m_threadName;
	}
}
