using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.Core.DesignUtils
{
    public partial class PostImportModelRepairer
    {
        /// <summary>Parameters owned by the sheet itself are document parameters and are not drawn.</summary>
        public void HideParametersOnSheet()
        {
            for (int i = 0, n = sheet.Count(); i < n; i++)
            {
                if (sheet.GetAt(i) is ISchDataParameter parameter && !parameter.GetIsHidden())
                {
                    parameter.SetIsHidden(true);
                }
            }
        }

        /// <summary>
        /// Ports read with a style outside the plain port styles (none, left, right, left-right and
        /// their vertical forms) get the plain style without arrows of the same direction.
        /// </summary>
        public void FixStyleOfPorts()
        {
            for (int i = 0, n = sheet.Count(); i < n; i++)
            {
                if (sheet.GetAt(i) is ISchDataPort port)
                {
                    var style = port.GetStyle();
                    if (style < TPortArrowStyle.ePortNone || style > TPortArrowStyle.ePortTopBottom)
                    {
                        port.SetStyle(port.GetHeight() > port.GetWidth() ? TPortArrowStyle.ePortNoneVertical : TPortArrowStyle.ePortNone);
                    }
                }
            }
        }
    }
}
