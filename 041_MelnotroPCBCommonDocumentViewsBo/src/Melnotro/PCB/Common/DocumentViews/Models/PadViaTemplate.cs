/*
 * Holds the displayed fields of one pad/via template and of a template library, along with the
 * native template and library objects behind them. Each Order property is recomputed from its text
 * field through OrderPropertyHelper on every read, so it follows the field's current value.
 */
using System;
using Melnotro.Controls.Wpf.Helpers;
using Melnotro.PCB.Common.ServiceLogic.ComponentLibrary;
using DevExpress.Mvvm;
using RT_PCB;

namespace Melnotro.PCB.Common.DocumentViews.Models
{
    public class PadViaTemplate
    {
        public string Library { get; set; }
        public string LibraryOrder
        {
            get
            {
                return OrderPropertyHelper.GetOrderValue(Library);
            }
        }
        public string LibraryID { get; set; }

        public string Type { get; set; }
        public string TypeOrder
        {
            get
            {
                return OrderPropertyHelper.GetOrderValue(Type);
            }
        }
        public string Name { get; set; }
        public string NameOrder
        {
            get
            {
                return OrderPropertyHelper.GetOrderValue(Name);
            }
        }

        public string Description { get; set; }
        public string DescriptionOrder
        {
            get
            {
                return OrderPropertyHelper.GetOrderValue(Description);
            }
        }

        public string TemplateID { get; set; }
        /// <summary>
        /// This is the native template; the outside drag controller takes its object address when
        /// it builds the native drag list.
        /// </summary>
        public IPCB_PadViaTemplate PcbPadViaTemplate { get; set; }
    }

    public class TemplateLibrary
    {
        public IPCB_PadViaLibrary IpcbPadViaLibrary { get; set; }
        public string LibraryName { get; set; }
        public string LibraryID { get; set; }
    }
}
