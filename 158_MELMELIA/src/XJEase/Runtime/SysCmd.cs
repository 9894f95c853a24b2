using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Runtime.Output;
using MELMELIA.Win32;

namespace MELMELIA.XJEase.Runtime
{
  /// <summary>
  /// Runs a shell command through the command interpreter, streaming its combined stdout and stderr
  /// to the output handler.
  /// </summary>
  internal class SysCmd : IDisposable
  {
    /// <summary>
    /// Arguments that are empty or contain a space or tab must be quoted.
    /// </summary>
    private static readonly char[] QuotedCharacters = { ' ', '\t' };
    private readonly ManualResetEvent m_ioFinished = new ManualResetEvent(false);
    private readonly IOutputHandler m_output;
    private readonly string m_workingDir;
    private readonly CancellationToken m_cancelToken;
    private bool m_isDisposed;

    public SysCmd(IOutputHandler output, string workingDir, CancellationToken cancelToken)
    {
      m_output = output;
      m_workingDir = workingDir;
      m_cancelToken = cancelToken;
    }

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!m_isDisposed && disposing)
      {
        m_ioFinished.Dispose();
      }
      m_isDisposed = true;
    }

    public uint Run(string command)
    {
      // Falls back to cmd.exe when COMSPEC is missing or empty.
      var comspec = Environment.GetEnvironmentVariable("COMSPEC");
      if (string.IsNullOrEmpty(comspec))
      {
        comspec = "cmd.exe";
      }
      var codePageChanged = false;
      // A UTF-8 console output code page is switched to IBM850 while the command runs and restored
      // in the finally block.
      if (Kernel.GetConsoleOutputCP() == CodePage.UTF8)
      {
        Kernel.SetConsoleOutputCP(CodePage.IBM850);
        codePageChanged = true;
      }
      try
      {
        using (var outputStream = new AnonymousPipeServerStream(
          PipeDirection.In,
          HandleInheritability.Inheritable,
          bufferSize: 1))
        {
          // The same client pipe handle serves as both stdout and stderr, so the two streams are
          // interleaved in one output.
          var clientHandle = outputStream.ClientSafePipeHandle.DangerousGetHandle();

          // Reading from the output stream is started right away even though the process hasn't been
          // launched yet. This is needed because the pipe buffer is only 256 characters so we need to
          // start reading so the program won't get blocked if it writes a lot to the output. The
          // outputStream.ClientSafePipeHandle is what gets passed as the StdOut & StdErr handles and
          // the program will not block on writes until the pipe buffer if full. The process will be
          // blocked until the ReadFromPipe function finishes reading the program output to the end.
          ThreadPool.QueueUserWorkItem(ReadFromPipe, outputStream);

          var processInfo = new ProcessJobInfo
          {
            Executable = comspec,
            Arguments = $"/S /C \"{EscapeCommandLine(command)}\"",
            WorkingDirectory = m_workingDir,
            DisplayWindow = false,
            UseCleanEnvironment = true,
            StdOut = clientHandle,
            StdErr = clientHandle
          };

          try
          {
            var process = new ProcessJobObject();
            using (CancellationTokenRegistration cancelCallback =
              m_cancelToken.Register(() => process.Abort()))
            {
              return process.Run(processInfo);
            }
          }
          finally
          {
            // The local client handle has to be closed, otherwise the reader never sees end of
            // stream after the process exits.
            outputStream.DisposeLocalCopyOfClientHandle();
            // Waits at most 500 ms for the reader to drain the remaining output.
            m_ioFinished.WaitOne(TimeSpan.FromMilliseconds(500)); // We should give up at some point
            if (codePageChanged)
            {
              Kernel.SetConsoleOutputCP(CodePage.UTF8);
            }
          }
        }
      }
      catch (Win32Exception ex)
      {
        throw new XJEaseRuntimeException(ex.Message);
      }
    }

    // Handle the case where cmd.exe would mangle the command line; for example, if there are
    // two sets of quotes, it will strip the first and last sets. We work around this by surrounding
    // everything in an extra set of quotes. However, this in itself causes a problem, because
    // when surrounded by quotes cmd.exe will also unescape characters. E.g., \" becomes ".
    // So we need to escape characters that would otherwise be unescaped.
    private static string EscapeCommandLine(string command)
    {
      var output = new StringBuilder();
      var isFirst = true;
      // The first token is the program and may only be plain-quoted; the remaining tokens go
      // through EscapeArg.
      foreach (var arg in SplitXJEaseCommandLine(command))
      {
        if (isFirst)
        {
          // Don't put quotes around the command, or we trip cmd.exe
          if (ArgNeedsQuotes(arg))
          {
            output.Append("\"").Append(arg).Append("\"");
          }
          else
          {
            output.Append(arg);
          }
        }
        else
        {
          output.Append(" ").Append(EscapeArg(arg));
        }
        isFirst = false;
      }
      return output.ToString();
    }

    private static string EscapeArg(string arg)
    {
      // A caret-escaped quote ^" becomes a backslash-escaped quote \" for the quoted command line.
      var escaped = arg.Replace("^\"", "\\\"");
      if (ArgNeedsQuotes(arg))
      {
        // A trailing backslash is doubled so it doesn't escape the closing quote; for example ab\
        // becomes "ab\\".
        if (escaped.EndsWith(@"\"))
        {
          escaped = escaped + @"\";
        }
        return $"\"{escaped}\"";
      }
      else
      {
        return escaped;
      }
    }

    /// <summary>
    /// Splits on spaces and tabs outside quotes; a quote preceded by ^ is literal, and the quotes
    /// themselves are dropped.
    /// </summary>
    private static IEnumerable<string> SplitXJEaseCommandLine(string command)
    {
      var buf = new StringBuilder();
      char lastChar = '\0';
      var inQuotes = false;
      foreach (var ch in command)
      {
        if (inQuotes)
        {
          if (inQuotes && ch == '"' && lastChar != '^')
          {
            inQuotes = false;
            // A closing quote ends the token even if it is empty, so "" gives an empty argument.
            yield return buf.Take();
          }
          else
          {
            buf.Append(ch);
          }
        }
        else if (ch == '"' && lastChar != '^')
        {
          inQuotes = true;
        }
        else if (ch == ' ' || ch == '\t')
        {
          if (buf.Length > 0)
          {
            yield return buf.Take();
          }
        }
        else
        {
          buf.Append(ch);
        }
        lastChar = ch;
      }
      if (buf.Length > 0)
      {
        yield return buf.Take();
      }
    }

    private static bool ArgNeedsQuotes(string arg)
    {
      return arg.Length == 0 || arg.IndexOfAny(QuotedCharacters) >= 0;
    }

    /// <summary>
    /// Runs on a pool thread and reads until end of stream, then signals m_ioFinished in every
    /// case.
    /// </summary>
    private void ReadFromPipe(object state)
    {
      var buf = new char[256];
      try
      {
        var stream = (AnonymousPipeServerStream)state;
        using (var outputStream = new StreamReader(stream))
        {
          while (true)
          {
            // Read returns 0 only at end of stream, which happens once every write handle is
            // closed.
            int readCount = outputStream.Read(buf, 0, buf.Length);
            if (readCount == 0)
            {
              break;
            }
            m_output.TextOutput(OutputTextType.Normal, null, new string(buf, 0, readCount));
          }
        }
      }
      catch (ObjectDisposedException)
      {
        // This is a normal if XJEase is cancelled
      }
      catch (Exception e)
      {
        OutputSource.Log.WriteLine($"Exception reading program output: {e.ToString()}");
      }
      finally
      {
        try
        {
          m_ioFinished.Set();
        }
        catch
        {
          // The C# compiler doesn't respect ObjectDisposedException for the MRE like
          // it does for the stream/outputStream, so if we trigger almost an exact cross-thread
          // race condition we can get ObjectDisposedException here too, which can't
          // be caught by an catch() above.
        }
      }
    }
  }
}
