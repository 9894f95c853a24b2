/*
 * Holds the display row for one PCB primitive: text for type, name, sizes and layer, plus
 * selection state. It also keeps the underlying PCB primitive, which cannot change after
 * construction. The Order properties give sort keys, and the size keys use the first run of digits
 * in the size text.
 */
namespace Melnotro.PCBLIB.DocumentViews.Models
{
    using System.Text.RegularExpressions;

    using Melnotro.Controls.Wpf.Helpers;
    using Melnotro.Dxp.Classes.Wpf;
    using Melnotro.Controls.Wpf;
    using Melnotro.Pcb.Common.Helpers;

    using RT_PCB;


    public class Primitive : NotifyPropertyChangedBase
    {
        public Primitive(IPCB_Primitive primitive)
        {
            this.PcbPrimitive = primitive;
        }

        public int RowNumber { get; set; }

        [ReportColumn("Type", 35)]
        public string Type { get; set; }

        [ReportColumn("Name", 54)]
        public string Name { get; set; }

        public string NameOrder => OrderPropertyHelper.GetOrderValue(this.Name);

        [ReportColumn("X-Size", 54)]
        public string XSize { get; set; }

        public string XSizeOrder => OrderPropertyHelper.GetOrderValue(GetNumericValue(this.XSize));

        [ReportColumn("Y-Size", 54)]
        public string YSize { get; set; }

        public string YSizeOrder => OrderPropertyHelper.GetOrderValue(GetNumericValue(this.YSize));

        [ReportColumn("Layer", 62)]
        public string Layer { get; set; }

        public string Description { get; set; }

        public bool Selected { get; set; }

        public IPCB_Primitive PcbPrimitive { get; }

        /// <summary>
        /// Keeps only the first run of digits, so "12.5mil" gives "12". Text without digits is
        /// returned unchanged.
        /// </summary>
        private string GetNumericValue(string value)
        {
            string onlyDigits = Regex.Match(value, @"\d+").Value;

            if (!string.IsNullOrEmpty(onlyDigits))
            {
                return onlyDigits;
            }

            return value;
        }
    }
}
