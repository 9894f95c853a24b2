using System;
using System.Globalization;
using RT_PCB;

namespace Melnotro.Pcb.Common
{
    /// <summary>A panel view model that gives the host the notification codes it wants.</summary>
    public interface IFilterableNotificationHandlers
    {
        int[] GetRegisteredViewNotificationCodes();
    }

    /// <summary>A row that a panel's search box filters by its text.</summary>
    public interface IFilterableModel
    {
        string FilteringText();
    }
}

namespace Melnotro.Pcb.Common.Helpers
{
    /// <summary>Header and width of the report column a property is shown in.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ReportColumnAttribute : Attribute
    {
        public ReportColumnAttribute(string header, int width)
        {
            Header = header;
            Width = width;
        }

        public string Header { get; }
        public int Width { get; }
    }

    /// <summary>Board coordinates (10000 per mil) as text in the display unit.</summary>
    public static class CoordinateConverter
    {
        private const double CoordsPerMil = 10000;
        private const double MmPerMil = 0.0254;

        public static string CoordUnitToString(int coord, TUnit unit)
        {
            double mils = coord / CoordsPerMil;
            return unit == TUnit.eMetric || unit == TUnit.eUnit_mm
                ? Math.Round(mils * MmPerMil, 4).ToString(CultureInfo.InvariantCulture) + "mm"
                : Math.Round(mils, 3).ToString(CultureInfo.InvariantCulture) + "mil";
        }
    }
}
