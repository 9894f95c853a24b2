/*
 * Carries an Error together with the project path it belongs to, as read-only fields set once by
 * the constructor.
 */
using System;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.Output {
  public class CircuitElementErrorEventArgs : EventArgs {
    public readonly Error Error;
    public readonly string ProjectPath;

    public CircuitElementErrorEventArgs(Error error, string projectPath) {
      Error = error;
      ProjectPath = projectPath;
    }
  }
}
