/*
 * Tracks a quarter-turn orientation as an integer from 0 to 3, cast to Direction, which the rotate
 * methods step modulo 4.
 */
using System;

namespace MELMELIA.LayoutViewer.BusinessLayer {
  internal class Rotation {
    private int m_direction;

    public Direction Direction {
      get {
        return (Direction) m_direction;
      }
    }

    public float Angle {
      get {
        // Maps the step count to radians turning the opposite way: 0 gives 0, 1 gives 3π/2 and 3
        // gives π/2.
        return ((4 - m_direction) % 4) * (float)(Math.PI / 2);
      }
    }

    public bool IsVertical {
      get {
        return Direction == Direction.North || Direction == Direction.South;
      }
    }

    public bool IsHorizontal {
      get {
        return !IsVertical;
      }
    }

    public void RotateClockwise() {
      m_direction = (m_direction + 1) % 4;
    }

    public void RotateAnticlockwise() {
      // Adding 3 instead of subtracting 1 keeps the value non-negative; for example, 0 becomes 3.
      m_direction = (m_direction + 3) % 4;
    }

    public void Rotate180() {
      m_direction = (m_direction + 2) % 4;
    }

    public void Reset() {
      m_direction = 0;
    }

    public void SetDirection(Direction direction) {
      m_direction = (int) direction;
    }
  }
}
