/*
 * Buffers output items in a DoubleQueue and tracks how full the current queue is. Each enqueue
 * updates the item count and the running character total. A switch resets both totals to zero.
 */
using MELMELIA.Collections;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output {
  internal struct CodeOutputItem {
    public readonly OutputTextType Type;
    public readonly OutputFormatSettings Format;
    public readonly string Text;

    public CodeOutputItem(OutputTextType type, OutputFormatSettings format, string text) {
      Type = type;
      Format = format;
      Text = text;
    }
  }

  internal class CodeOutputQueue : DoubleQueue<CodeOutputItem> {
    private const int m_maxOutputBufferLength = 2000;  // maximum items per output queue
    private const int m_maxOutputBufferSize = 1048576;  // maximum characters per output queue

    private int m_count;
    private int m_size;

    /// <summary>
    /// Returns true once the queue holds more than 2000 items or more than 1048576 characters. For
    /// example, the 2000th item returns false and the 2001st returns true.
    /// </summary>
    public bool AddOutput(OutputTextType type, OutputFormatSettings format, string text) {
      Enqueue(new CodeOutputItem(type, format, text));
      return m_count > m_maxOutputBufferLength || m_size > m_maxOutputBufferSize;
    }

    protected override void OnEnqueue(CodeOutputItem item) {
      base.OnEnqueue(item);
      m_count = Count;
      // A null Text throws NullReferenceException here.
      m_size += item.Text.Length;
    }

    /// <summary>
    /// Both counters restart at zero, so the limits apply to each queue separately.
    /// </summary>
    protected override void OnSwitch() {
      base.OnSwitch();
      m_count = 0;
      m_size = 0;
    }
  }
}
