/*
 * Bindable state for a track bar preview with Max (100 by default), Ticks and CurrentPosition. A
 * real position change raises both the property notification and CurrentPositionChanged.
 */
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using System;

namespace Melnotro.PCB.DocumentViews
{
  public class TrackBarPreview : NotifyPropertyChangedBase
  {
    public event EventHandler CurrentPositionChanged;

    private double max;
    public double Max {
      get { return max; }
      set { Set(ref max, value, "Max"); }
    }

    private double currentPosition;
    public double CurrentPosition {
      get { return currentPosition; }
      set {
        // Assigning the same value raises nothing; the event fires only after Set has stored a
        // different position.
        if (currentPosition != value) {
          Set(ref currentPosition, value, "CurrentPosition");
          if (CurrentPositionChanged != null) {
            CurrentPositionChanged(this, new EventArgs());
          }
        }
      }
    }

    private double ticks;
    public double Ticks {
      get { return ticks; }
      set { Set(ref ticks, value, "Ticks"); }
    }

    public TrackBarPreview()
    {
      Max = 100.0;
    }
  }
}
