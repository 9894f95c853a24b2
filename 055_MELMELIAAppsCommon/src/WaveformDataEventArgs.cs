/*
 * Event arguments holding a WaveformScan sequence in a readonly field assigned only by the
 * constructor.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
	public class WaveformDataEventArgs : EventArgs
	{
		public readonly IEnumerable<WaveformScan> ScanData;

		public WaveformDataEventArgs(IEnumerable<WaveformScan> scanData)
		{
			ScanData = scanData;
		}
	}
}
