using System;

namespace MELMELIA.Hwif.XJLinkTest
{
  /// <summary>
  /// Tests the button on an XJLink unit.
  /// </summary>
  [XJLinkTestName("Button test")]
  internal class ButtonTest : InteractiveXJLinkTestItem
  {
    /// <summary>
    /// True if the test can be run on the specified XJLink.
    /// </summary>
    /// <param name="link"></param>
    /// <returns></returns>
    public override bool SupportsXJLink(XJLink link)
    {
      // Only units reporting the HardwareButton capability run this test.
      return (link.Capabilities & XJLinkCapabilities.HardwareButton) != 0;
    }

    /// <summary>
    /// Called when a key is pressed. Causes the test to finish by faling it.
    /// </summary>
    /// <param name="keyChar">Key pressed.</param>
    public override void OnKeyPressed(char keyChar)
    {
      // Overrides the base handler, so the base user-input event is not signalled; any key ends
      // the test through m_testFinishedEvent.
      m_keyPressed = false;
      m_testFinishedEvent.Set();
    }

    private void ButtonPressedHandler(object sender, EventArgs e)
    {
      // m_buttonPressed is set before signalling, so the woken waiter sees it.
      m_buttonPressed = true;
      m_testFinishedEvent.Set();
    }

    /// <summary>
    /// Disposes of the object of disposing is true.
    /// </summary>
    /// <param name="disposing">If true, disposing of the class instance, otherwise finalizing.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          // Base disposal runs first, and m_testFinishedEvent is disposed even if it throws.
          base.Dispose(disposing);
        }
        finally
        {
          m_testFinishedEvent.Dispose();
        }
      }
      else
      {
        // Dispose of any unmanaged resources
        base.Dispose(disposing);
      }
    }

    private ApcResetEvent m_testFinishedEvent;
    private bool m_keyPressed;
    private bool m_buttonPressed;
  }
}
