/*
 * Groups net ids per sheet by colour and line width. AddNetState files each id in a per-sheet
 * 160-by-5 grid as comma-joined text, GetNetStatesBySheet reads the filled cells back as id arrays
 * with their colour and width, colour first, and Clear drops all sheets.
 */
using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer
{
    internal class NetStateDatabase
    {
        #region Fields

        /// <summary>
        /// Colour and line width index the grid directly, so they must lie in 0..159 and 0..4 or
        /// AddNetState throws.
        /// </summary>
        private const int NumberOfColours = 160;
        private const int NumberOfLineWidths = 5;
        private Dictionary<string, string[,]> m_data = new Dictionary<string, string[,]>();

        #endregion

        #region Methods

        public void AddNetState(LordaliaNet net)
        {
            string[,] sheetData;
            if (!m_data.TryGetValue(net.SheetId, out sheetData))
            {
                sheetData = new string[NumberOfColours, NumberOfLineWidths];
                m_data.Add(net.SheetId, sheetData);
            }

            var existingNets = sheetData[net.Colour, net.LineWidth];
            if (existingNets != null)
            {
                // Ids "a" then "b" in one cell give "a,b"; an id holding a comma would split apart
                // on read.
                sheetData[net.Colour, net.LineWidth] = existingNets + "," + net.Id;
            }
            else
            {
                sheetData[net.Colour, net.LineWidth] = net.Id;
            }
        }

        public IEnumerable<System.Tuple<string[], int, int>> GetNetStatesBySheet(string sheetId)
        {
            string[,] netArray;
            if (!m_data.TryGetValue(sheetId, out netArray))
            {
                yield break;
            }

            for (int colour = 0; colour < NumberOfColours; colour++)
            {
                for (int width = 0; width < NumberOfLineWidths; width++)
                {
                    var nets = netArray[colour, width];
                    if (nets != null)
                    {
                        yield return System.Tuple.Create(nets.Split(','), colour, width);
                    }
                }
            }
        }

        public void Clear()
        {
            m_data.Clear();
        }

        #endregion
    }
}
