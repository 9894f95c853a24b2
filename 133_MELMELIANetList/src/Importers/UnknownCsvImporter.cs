/*
 * Reads one pin per line as reference, numeric pin, optional alternate pin name and net name, with
 * no header line.
 */
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.NetList.Importers
{
    internal class UnknownCsvImporter : ImporterBase
    {
        protected override void Parse(LineStreamReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                var (reference, pinNumber1, pinNumber2, netName) = RequireMatch(line, @"^(\S+),(\d+),(\S*),(\S+)$");

                // A non-empty third field replaces the numeric pin: "U3,5,A5,GND" puts pin A5 on
                // GND, while "R1,2,,GND" puts pin 2 there.
                if (pinNumber2.Length > 0)
                {
                    pinNumber1 = pinNumber2;
                }

                // The net name ".NC." marks the pin as not connected instead of naming a net.
                if (netName == ".NC.")
                {
                    CreateNotConnectedPin(reference, pinNumber1);
                }
                else
                {
                    var net = GetNet(netName);
                    CreatePin(net, reference, pinNumber1);
                }
            }
        }
    }
}
