/*
 * Formats a two-point measurement for display in the units that were active when it was created.
 * It reports the straight distance plus the absolute X and Y extents, each followed by the unit
 * abbreviation.
 */
using System;
using SharpDX;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class FormattedMeasurement
	{
		public FormattedMeasurement(LayoutViewerState state, string layerName, double distance, Vector2 point1, Vector2 point2)
		{
			// Units are read once, so a later change of units does not reformat this measurement.
			m_units        = state.Units;
			m_abbreviation = " " + m_units.GetAbbreviation();
			LayerName      = layerName;
			m_distance     = distance;
			// Only the difference is kept. For (1,5) and (4,2) it is (-3,3), so X and Y both show
			// 3 and the order of the points doesn't matter.
			m_line         = point1 - point2;
		}

		public string LayerName { get; }

		/// <summary>
		/// The distance is passed in rather than computed from the points.
		/// </summary>
		public string Distance => m_units.GetRoundedString(m_distance, 3) + m_abbreviation;

		public string X => m_units.GetRoundedString(Math.Abs(m_line.X), 3) + m_abbreviation;

		public string Y => m_units.GetRoundedString(Math.Abs(m_line.Y), 3) + m_abbreviation;

		private readonly Units m_units;
		private readonly string    m_abbreviation;
		private readonly double    m_distance;
		private readonly Vector2   m_line;
	}
}
