namespace MELMELIA.Hwif.XJLink2
{
  /// <summary>
  /// Concrete implementation of the LedControl class for XJLink2.
  /// </summary>
  internal partial class LedControl2 : LedControl
  {
    private XJLink2Handle m_hh;
    private bool m_noUpdate;

    /// <summary>
    /// Constructor.
    /// </summary>
    internal LedControl2(
      XJLink2Handle hh,
      bool noUpdate)
    {
      m_hh = hh;
      m_noUpdate = noUpdate;
    }

    /// <summary>
    /// m_noUpdate is forced true while the base setter runs and restored in finally, so UpdateState
    /// runs once per set, even if the base setter throws.
    /// </summary>
    public override LedState Red
    {
      set
      {
        bool keepState = m_noUpdate;

        // Update without updating trigger information
        m_noUpdate = true;

        try
        {
          base.Red = value;
        }
        finally
        {
          m_noUpdate = keepState;
          // Update triggers
          UpdateState();
        }
      }
    }

    public override LedState Yellow
    {
      set
      {
        bool keepState = m_noUpdate;

        // Update without updating trigger information
        m_noUpdate = true;

        try
        {
          base.Yellow = value;
        }
        finally
        {
          m_noUpdate = keepState;
          // Update triggers
          UpdateState();
        }
      }
    }

    public override LedState Green
    {
      set
      {
        bool keepState = m_noUpdate;

        // Update without updating triggers
        m_noUpdate = true;

        try
        {
          base.Green = value;
        }
        finally
        {
          m_noUpdate = keepState;
          UpdateState();
        }
      }
    }

    /// <summary>
    /// Forces the LEDs to update their status, ignoring the noUpdate setting specified in the constructor.
    /// </summary>
    internal void ForceUpdate()
    {
      UpdateState();
    }

    /// <summary>
    /// Maps LedState to a 0–3 code; any state not listed falls through to 0, the same as Off.
    /// </summary>
    private static int GetStateValue(LedState state)
    {
      switch (state)
      {
        default:
        case LedState.Off:
          return 0;
        case LedState.FlashSlow:
          return 1;
        case LedState.FlashFast:
          return 2;
        case LedState.On:
          return 3;
      }
    }
  }
}
