using System;
using System.Collections.Generic;

using MELMELIA.Errors;

namespace MELMELIA.AppsCommon
{
  /// <summary>
  /// Event arguments used to display error information to the user about file processing
  /// </summary>
  public class ErrorMessageEventArgs : EventArgs
  {
    // Main window GUI title
    public string Title { get; set; }

    // Error message to be displayed at main window GUI
    public string MainMessage { get; set; }

    // Errors to be displayed
    public IEnumerable<Error> Errors { get; set; }

    /// <summary>
    /// Initialises a new instance of <see cref="ErrorMessageEventArgs"/>.
    /// </summary>
    /// <param name="title">The title.</param>
    /// <param name="mainMessage">The main error message to be displayed.</param>
    /// <param name="errors">Collection of errors to be displayed.</param>
    public ErrorMessageEventArgs(string title, string mainMessage, params Error[] errors)
    {
      // The params array is stored as it is, so Errors is an empty array when no errors are
      // passed.
      Title = title;
      MainMessage = mainMessage;
      // Errors holds the caller's array, so later changes to that array show through the event.
      Errors = errors;
    }
    
  }
}
