/*
 * Carries the entered command text, which is set once in the constructor and is read-only
 * afterwards.
 */
using System;

namespace MELMELIA.Controls.UserControls
{
  public class CommandEnteredEventArgs : EventArgs
  {
    string command;
    public CommandEnteredEventArgs(string command)
    {
      this.command = command;
    }

    public String Command
    {
      get
      {
        return command;
      }
    }
  }
}
