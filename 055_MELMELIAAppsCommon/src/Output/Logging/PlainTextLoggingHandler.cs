using iu3v = System.UInt32;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.ProjectClasses;
using MELMELIA.Runtime.Output;
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading.Tasks;

namespace MELMELIA.AppsCommon.Output.Logging
{
	/// <summary>
	/// Output builds up in memory and spills to a temporary file. MergeToLog then appends the
	/// temporary file to the real log.
	/// </summary>
	public class PlainTextLoggingHandler : LoggingHandlerBase, IOutputDisplayer, IDisposable
	{
		StringBuilder m_builder = new StringBuilder();
		readonly object m_tempLogLock = new object();

		readonly IProjectState m_projState;
		StreamWriter m_tempFileWriter;
		string m_tempFilename;

		public int BufferSize { get; internal set; }
		public int Overflow { get; internal set; }
		const int MergeBufSize = 4096;

		/// <summary>
		/// Initializes a new instance of the <see cref="PlainTextLoggingHandler"/> class.
		/// </summary>
		public PlainTextLoggingHandler(IProjectState projState)
		{
			m_projState = projState;
			// The sizes are in characters: the most characters that 1 MiB and 512 KiB of UTF-8 can
			// decode to.
			BufferSize = Encoding.UTF8.GetMaxCharCount(1048576);
			Overflow = Encoding.UTF8.GetMaxCharCount(512 * 1024);
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing) {
				m_tempFileWriter?.Dispose();
				m_tempFilename = null;
			}
		}

		/// <summary>
		/// Initialises this instance.
		/// </summary>
		/// <returns><c>true</c> if initialisation was succesful <c>false</c> otherwise.</returns>
		public bool Initialise()
		{
			// This must succeed before any output reaches disk. Until then AppendToTempFile writes
			// nothing.
			if (!CheckLogDir()) {
				return false;
			}
			m_tempFilename = Path.GetTempFileName();
			// UTF-8 without a BOM, so the merged bytes can go after the header with no marker in
			// between.
			m_tempFileWriter = new StreamWriter(m_tempFilename, true, new UTF8Encoding(false));
			return true;
		}

		/// <summary>
		/// Flushes the output to the temporary log file.
		/// </summary>
		public void FlushOutput()
		{
			// Take empties the builder, so text is never written to the temporary file twice.
			AppendToTempFile(m_builder.Take());
		}

		/// <summary>
		/// Gets the length of the log.
		/// </summary>
		public long GetLength() => m_builder.Length + GetTempFileLength();

		/// <summary>
		/// Sets the name of the log file.
		/// </summary>
		public void SetFileName(LoggingInfo logInfo, string projDesc,
			string user, string boardSerial, IXJLink link, DateTime startTime, CompletedItemStatus status, string variantName)
		{
			try {
				var nameFormatter = new LogFileNameFormatter(
					logInfo.FileNameFormatWithoutExtension,
					logInfo.FileExtension);
				FileName = nameFormatter.Format(projDesc, user, boardSerial, link, startTime, status, variantName);
			}
			catch (FormatException) { }
			if (string.IsNullOrEmpty(FileName)) {
				FileName = projDesc + ".txt";
			}
		}

		/// <summary>
		/// Merges the temporary log data to the real log file.
		/// </summary>
		/// <param name="bytesCompleted">Count of bytes written.</param>
		/// <param name="header">The header to write before the logged data.</param>
		public void MergeToLog(string header, ref long bytesCompleted)
		{
			// Any earlier error, including one from setting the directory or writing the temporary
			// file, makes the merge do nothing. The temporary file is then not deleted.
			if (this.Errors.Any()) {
				// Do not do anything as there is an error in initialisation
				return;
			}
			// Buffered text must reach the writer before the writer is closed below.
			FlushOutput();
			try {
				// Lock on all of the merging in case we have multiple log mergers
				lock (m_tempLogLock) {
					string logFilePath = FilePath;
					if (logFilePath == null || m_tempFileWriter == null) {
						return;
					}
					// The writer must be closed so the temporary file can be opened and read in
					// full. After a merge, further appends only reach the memory buffer.
					m_tempFileWriter.Close();
					m_tempFileWriter.Dispose();
					m_tempFileWriter = null;

					using (var temp = new FileStream(m_tempFilename, FileMode.Open, FileAccess.Read))
					using (var real = new FileStream(logFilePath, FileMode.Append, FileAccess.Write)) {
						if (!string.IsNullOrEmpty(header)) {
							// The header is written as UTF-8 to match the encoding of the
							// temporary file.
							var bytes = Encoding.UTF8.GetBytes(header);
							real.Write(bytes, 0, bytes.Length);
						}
						var buffer = new byte[MergeBufSize];
						int read = 0;
						// Read bytes from the temporary file and write into the real log file
						while ((read = temp.Read(buffer, 0, MergeBufSize)) > 0) {
							// Write bytes from the buffer into the real file
							real.Write(buffer, 0, read);

							// Track how many bytes we've written
							bytesCompleted += read;
						}
						real.Flush();
						// Each log path is listed at most once, even across repeated merges.
						if (!m_projState.GeneratedLogFiles.Contains(logFilePath)) {
							m_projState.GeneratedLogFiles.Add(logFilePath);
						}
					}
				}
			}
			/* These are all things that might go wrong when opening the temporary file or the
			* real XJLog file */
			catch (IOException e) {
				AddError(e.Message);
				return;
			}
			catch (SecurityException e) {
				AddError(e.Message);
				return;
			}
			catch (UnauthorizedAccessException e) {
				AddError(e.Message);
				return;
			}
			finally {
				// Delete the temporary file
				DeleteTempFile();
			}
		}

		/// <summary>
		/// Deletes the temporary log file.
		/// </summary>
		void DeleteTempFile()
		{
			lock (m_tempLogLock) {
				if (m_tempFilename == null)
					return;
				try {
					File.Delete(m_tempFilename);
					// The name is kept if the delete fails, so another attempt can still find the
					// file.
					m_tempFilename = null;
				}
				catch {
					// Suppress the exception - not much we can do about it
					// and logging handler in not in a good position to report it
				}
			}
		}

		/// <summary>
		/// Appends the text to the temporary log file.
		/// </summary>
		void AppendToTempFile(string text)
		{
			lock (m_tempLogLock) {
				if (m_tempFilename == null || m_tempFileWriter == null)
					return;
				CatchIoException(() => { m_tempFileWriter.Write(text); });
			}
		}

		/// <summary>
		/// Gets the length of the temporary file used.
		/// </summary>
		long GetTempFileLength()
		{
			lock (m_tempLogLock) {
				try {
					if (m_tempFileWriter == null) {
						if (m_tempFilename != null) {
							// This measures FileName, the log name, not the temporary file.
							return new FileInfo(FileName).Length;
						}
					}
					else {
						// The flush pushes buffered text to the stream, so the position equals the
						// bytes written so far.
						m_tempFileWriter.Flush();
						// This is a bit cheeky because our string
						// is already in the writer
						return m_tempFileWriter.BaseStream.Position;
					}
				}
				catch (Exception ex) when (ex.IsIOException()) { }
			}
			return 0;
		}

		/// <summary>
		/// Gets the text displayed so far.
		/// </summary>
		/// <value>Text so far.</value>
		public string AllText => m_builder.ToString();

		/// <summary>
		/// Gets the last line of the displayed text.
		/// </summary>
		/// <value>Last line of text.</value>
		public string LastLine
		{
			get
			{
				int offset = FindLastLineOffset();
				return m_builder.ToString(offset, m_builder.Length - offset);
			}
		}

		/// <summary>
		/// Appends the text specified to the display.
		/// </summary>
		/// <param name="type">Type of text to append (normal or embedded bsr).</param>
		/// <param name="format">Font properties.</param>
		/// <param name="text">Text string to append.</param>
		public void AppendText(OutputTextType type, OutputFormatSettings format, string text)
		{
			m_builder.Append(text);

			// Trimming waits until the buffer goes past BufferSize + Overflow. Then the oldest
			// Overflow characters are moved out, so the in-memory text stays near BufferSize.
			if (m_builder.Length <= BufferSize + Overflow) {
				return;
			}
			var overflowString = m_builder.ToString(0, Overflow);
			// After this trim, AllText and LastLine cover only the text still in memory.
			m_builder = m_builder.Remove(0, Overflow);

			AppendToTempFile(overflowString);
		}

		/// <summary>
		/// Cuts off the specified number of characters from the end of the output.
		/// This can be used when replacing text with new text, see <see cref="ReplaceText"/>
		/// </summary>
		/// <param name="count">The number of characters to cut off.</param>
		public void CutOffText(int count)
		{
			if (count > m_builder.Length) {
				count = m_builder.Length;
			}
			int index = m_builder.Length - count;
			m_builder.Remove(index, count);
		}

		/// <summary>
		/// Overwrites text starting at the specified <paramref name="offset"/> on the *last line* of the
		/// output with the new <paramref name="text"/> specified.
		/// </summary>
		/// <param name="offset">The offset.</param>
		/// <param name="text">The text to insert.</param>
		public void ReplaceText(int offset, string text, OutputFormatSettings format)
		{
			// Text that runs past the end of the buffer is appended.
			int lineOffset = FindLastLineOffset();
			for (int i = 0; i < text.Length; i++) {
				int pos = lineOffset + offset + i;
				if (pos < m_builder.Length) {
					m_builder[pos] = text[i];
				}
				else {
					m_builder.Append(text[i]);
				}
			}
		}

		/// <summary>
		/// Clears entire output.
		/// </summary>
		public Task ClearAsync()
		{
			// Only in-memory text is cleared. Text already spilled to the temporary file stays
			// there.
			m_builder.Length = 0;
			return Task.CompletedTask;
		}

		/// <summary>
		/// Do nowt.
		/// </summary>
		public void Beep()
		{
		}

		/// <summary>
		/// Finds the offset of the start of the last line of text.
		/// </summary>
		/// <returns>Offset from the start of the builder.</returns>
		int FindLastLineOffset()
		{
			for (int i = m_builder.Length - 1; i >= 0; i--) {
				if (m_builder[i] == '\n') {
					// If the text ends with a newline, the last line is empty and starts at the
					// end of the buffer.
					if (i + 1 < m_builder.Length) {
						return i + 1;
					}
					return m_builder.Length;
				}
			}
			return 0;
		}
	}
}
