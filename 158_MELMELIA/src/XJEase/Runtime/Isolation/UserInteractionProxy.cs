/*
 * Forwards every user-interaction member, each property and method alike, to the wrapped
 * IXJEaseUserInteraction object without changing arguments or results.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Runtime.IO;

namespace MELMELIA.XJEase.Runtime.Isolation;

/// <summary>
/// Implements both interfaces, so one wrapper can be handed to code that expects either of them.
/// </summary>
internal class UserInteractionProxy : DeterministicMarshalByRefObject, IXJEaseUserInteraction, IUserInteraction
{
    private readonly IXJEaseUserInteraction m_ui;

    /// <summary>
    /// The argument is not checked, so a null ui only fails when a member is first used.
    /// </summary>
    public UserInteractionProxy(IXJEaseUserInteraction ui)
    {
        m_ui = ui;
    }

    /// <summary>
    /// Properties read the wrapped object on every access, so changes there are seen at once.
    /// </summary>
    public bool KeyboardInteractionEnabled => m_ui.KeyboardInteractionEnabled;

    public string InputBox(InputBoxEventArgs e)
    {
        return m_ui.InputBox(e);
    }

    public string ShowOpenFileDialog(FileDialogEventArgs e)
    {
        return m_ui.ShowOpenFileDialog(e);
    }

    public string ShowSaveFileDialog(FileDialogEventArgs e)
    {
        return m_ui.ShowSaveFileDialog(e);
    }

    public DialogResult MessageBox(MessageBoxEventArgs e)
    {
        return m_ui.MessageBox(e);
    }

    /// <summary>
    /// The error list is passed through as the same reference, not as a copy.
    /// </summary>
    public void ConnTestFinished(List<SimpleConnTestError> errors)
    {
        m_ui.ConnTestFinished(errors);
    }

    public Keyboard Keyboard => m_ui.Keyboard;

    public void Alert()
    {
        m_ui.Alert();
    }

    public void WaveformScan(IEnumerable<WaveformScan> pins)
    {
        m_ui.WaveformScan(pins);
    }

    public void WaveformScanAppend(IEnumerable<WaveformScan> pins)
    {
        m_ui.WaveformScanAppend(pins);
    }
}
