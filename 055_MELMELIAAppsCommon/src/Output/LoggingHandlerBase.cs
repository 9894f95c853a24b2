/*
 * Serves as the base for log handlers: it keeps the log directory and file name, builds the log
 * path from them, and collects errors instead of throwing for invalid directories and IO failures.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using MELMELIA.Common;

namespace MELMELIA.AppsCommon.Output {
	public abstract class LoggingHandlerBase {
		protected string m_fileName;
		private List<Error> m_errors;
		protected string m_logDirectory;
		
		public IEnumerable<Error> Errors {
			// The list is created by the first AddError, so a handler with no errors returns an
			// empty sequence.
			get { return m_errors ?? Enumerable.Empty<Error>(); }
		}

		public string FilePath {
			get {
				if (m_fileName == null) {
					return null;
				}
				// Without a directory, the file name is combined with the relative directory ".".
				return Path.Combine(m_logDirectory ?? ".", m_fileName);
			}
		}
		
		public string TempLog { get; set; }
		
		public void SetFileName(string name) {
			m_fileName = name;
		}
		
		public bool SetLogDirectory(string dir) {
			if (!PathUtils.IsDirectoryNameValid(dir)) {
				AddError(String.Format("Failed to set Log Directory. Directory name \"{0}\" is invalid.", dir));
				return false;
			}
			// An empty name means the current directory, and any other valid name is made absolute
			// against it.
			m_logDirectory = dir.Length == 0 ? Environment.CurrentDirectory : Path.GetFullPath(dir);
			return true;
		}
		
		protected bool CheckLogDir() {
			if (m_logDirectory == null) {
				// Callers must set the directory first. A missing directory is created, and if
				// creation fails the error is recorded and false is returned.
				throw new InvalidOperationException("Log file directory is not set.");
			}
			if (!Directory.Exists(m_logDirectory)) {
				if (!CatchIoException(() => Directory.CreateDirectory(m_logDirectory))) {
					return false;
				}
			}
			return true;
		}
		
		protected void AddError(String errorMsg) {
			var err = new Error(errorMsg);
			if (m_errors == null) {
				m_errors = new List<Error>(1) { err };
			} else {
				m_errors.Add(new Error(errorMsg));
			}
		}
		
		protected bool CatchIoException(Action action) {
			try {
				Utils.WrapIoExceptions(action);
				return true;
			} catch (IOException ex) {
				AddError(ex.Message);
			}
			return false;
		}
	}
}
