/*
 * Output formatter whose members discard all text, colour and clearing requests. ClearAsync
 * returns an already completed task, so awaiting callers continue immediately.
 */
using System.Drawing;
using System.Threading.Tasks;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output {
  public class NullOutputFormatter : IOutputFormatter {
    public void AppendText(OutputTextType type, OutputFormatSettings format,
                           string txt) { }

    public void AppendText(Color colour, string txt) { }

    public Task ClearAsync() { return Task.CompletedTask; }

    public void ClearBackspacing() { }
  }
}
