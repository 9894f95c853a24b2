using MELMELIA.Hwif;
using MELMELIA.Common;


namespace MELMELIA.Controls.Tck
{
	/// <summary>
	/// Verifies if a given TCK frequency is within the allowed range for the given XJLink
	/// </summary>
	public class TckVerifier
	{
		private readonly XJLinkType m_xjlink;
		private readonly Frequency m_maxFrequency;
		private readonly Frequency m_minFrequency;

		/// <summary>
		/// User-readable error message assigned on failure in the call to Verify
		/// </summary>
		public string ErrorMessage { get; private set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="xjlink">Which XJLink the new frequency is eventually supposed to be used with</param>
		public TckVerifier(XJLinkType xjlink)
		{
			m_xjlink = xjlink;

			// Xj3Jx2 is limited to 100 kHz to 60 MHz, while every other link type uses the general
			// MinTck to MaxTck range.
			m_maxFrequency = m_xjlink == XJLinkType.Xj3Jx2 ? Frequency.FromMHz(60) : Frequency.MaxTck;
			m_minFrequency = m_xjlink == XJLinkType.Xj3Jx2 ? Frequency.FromKHz(100) : Frequency.MinTck;
		}

		/// <summary>
		/// Verifies that a frequency is within the allowed range for the XJLink given in the constructor
		/// </summary>
		/// <param name="freq">Value to check</param>
		/// <returns>true if TCK frequency is valid</returns>
		public bool Verify(Frequency freq)
		{
			// Both bounds are inclusive, so a value exactly equal to a limit passes. ErrorMessage
			// is not cleared on success, so read it only after a false result.
			if (freq > m_maxFrequency)
			{
				ErrorMessage = string.Format("Cannot have a TCK frequency above {0}", m_maxFrequency.Format());
				return false;
			}

			if (freq < m_minFrequency)
			{
				ErrorMessage = string.Format("Cannot have a TCK frequency below {0}", m_minFrequency.Format());
				return false;
			}

			return true;
		}
	}
}
