using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELMELIA.AppsCommon.Output.Logging
{
	public abstract class LoggingHandlerBase
	{
		string m_fileName;
		List<Error> m_errors;
		protected string m_logDirectory;

		protected LoggingHandlerBase() { }

		/// <summary>
		/// Gets the list of errors encountered.
		/// </summary>
		/// <value>The errors.</value>
		public IEnumerable<Error> Errors => m_errors ?? Enumerable.Empty<Error>();

		/// <summary>
		/// Gets or sets the name of the log file.
		/// </summary>
		/// <value>The name of the file.</value>
		public string FileName
		{
			get => m_fileName;
			// A null file name is rejected, so FilePath returns null only until a name has been
			// set.
			set => m_fileName = Guard.AgainstNull(value, nameof(value));
		}

		/// <summary>
		/// Gets path for the log file.
		/// </summary>
		/// <value>The log file's path.</value>
		public string FilePath
		{
			get
			{
				if (m_fileName == null) {
					return null;
				}
				// With no directory set, the path is relative to the current directory.
				return Path.Combine(m_logDirectory ?? ".", m_fileName);
			}
		}

		/// <summary>
		/// Sets the log file's directory, where the log file is to be created.
		/// </summary>
		/// <param name="dir">Directory name.</param>
		/// <returns>True if log file directory successfully set, otherwise false.</returns>
		public bool SetLogDirectory(string dir)
		{
			if (!PathUtils.IsDirectoryNameValid(dir)) {
				AddError("Failed to set Log Directory. Directory name \"" + dir + "\" is invalid.");
				return false;
			}
			// An empty directory name means the current directory. Any other name is stored as a
			// full path, so later changes of the current directory do not move the log.
			m_logDirectory = dir.Length == 0 ? Environment.CurrentDirectory : Path.GetFullPath(dir);
			return true;
		}

		/// <summary>
		/// This throws if SetLogDirectory has never succeeded. It returns false only when creating
		/// the directory raised an IOException, which is then recorded in Errors.
		/// </summary>
		protected bool CheckLogDir()
		{
			if (m_logDirectory == null) {
				throw new InvalidOperationException("Log file directory is not set.");
			}
			// Create the log directory if neccessary
			if (!Directory.Exists(m_logDirectory) &&
			    !CatchIoException(() => { Directory.CreateDirectory(m_logDirectory); })) {
				// Directory doesn't exist and it couldn't be created either
				return false;
			}
			return true;
		}

		/// <summary>
		/// Adds an error to the log file's list of errors.
		/// </summary>
		/// <param name="errorMsg">Message text describing the error.</param>
		protected void AddError(string errorMsg)
		{
			var error = new Error($"{errorMsg}");
			if (m_errors == null) {
				m_errors = new List<Error>(1) { error };
			}
			else {
				m_errors.Add(new Error($"{errorMsg}"));
			}
		}

		/// <summary>
		/// Calls <paramref name="action"/>, adding an error to this Log if an
		/// <see cref="IOException"/> is caught.
		/// </summary>
		/// <param name="action">The action to invoke.</param>
		/// <returns><c>true</c> if <paramref name="action"/> returns normally,
		/// <c>false</c> otherwise.</returns>
		protected bool CatchIoException(Action action)
		{
			try {
				// Only IOException is turned into a recorded error. Other exceptions reach the
				// caller.
				IoHelpers.WrapIoExceptions(action);
				return true;
			}
			catch (IOException ioEx) {
				AddError(ioEx.Message);
			}
			return false;
		}
	}
}
