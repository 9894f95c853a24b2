/*
 * Maps a stack trace, taken from an exception or from the current call, to the project-relative
 * file and line of the innermost frame whose source file has the .xje extension. Frames come
 * innermost first, so the nearest script frame wins, and FileLocation.Empty means no such frame
 * exists.
 */
using System;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Runtime
{
  internal class RuntimeStack : IRuntimeStack
  {
    private readonly Lazy<RootIoContext> m_ioContext;
    public RuntimeStack(Lazy<RootIoContext> ioContext)
    {
      m_ioContext = ioContext;
    }

    public FileLocation GetLocation(Exception exception)
    {
      var stackTrace = new StackTrace(exception, true);
      return GetLocation(stackTrace);
    }

    public FileLocation GetCurrentLocation()
    {
      var stackTrace = new StackTrace(true);
      return GetLocation(stackTrace);
    }

    private FileLocation GetLocation(StackTrace stackTrace)
    {
      var frames = stackTrace.GetFrames();
      var xjeaseFrame = frames.FirstOrDefault(f => IsXJEaseFrame(f));
      if (xjeaseFrame == null)
      {
        return FileLocation.Empty;
      }
      var xjeasePath = xjeaseFrame.GetSourceFileName();
      // The lazy I/O context is first created here, and only once a script frame has been found.
      var relativePath = m_ioContext.Value.GetPathRelativeToProject(xjeasePath);
      return new FileLocation(relativePath, (uint)xjeaseFrame.GetFileLineNumber());
    }

    private static bool IsXJEaseFrame(StackFrame frame)
    {
      var filename = frame.GetSourceFileName();
      return filename != null && filename.HasExtension(".xje");
    }
  }
}
