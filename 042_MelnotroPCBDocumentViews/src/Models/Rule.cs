/*
 * Wraps one IPCB_Rule as a list row. Name, Scope and Attributes hold text set by the caller, while
 * On reads and writes the rule's DRC enabled flag directly on Data. Only Attributes raises its own
 * change notification; RaisePropertyChanged lets outside code raise it for the others.
 */
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.Pcb.Common.Helpers;
using RT_PCB;

namespace Melnotro.PCB.DocumentViews.Models
{
    public class Rule : NotifyPropertyChangedBase, IExplicitPropertyChanged
    {
        private string attributes;

        /// <summary>
        /// Must be set before On is read or written, since both go straight to this object.
        /// </summary>
        public IPCB_Rule Data { get; set; }

        [ReportColumn("Name", 21)]
        public string Name { get; set; }

        [ReportColumn("Scope", 21)]
        public string Scope { get; set; }

        [ReportColumn("Attributes", 21)]
        public string Attributes
        {
            get
            {
                return this.attributes;
            }
            set
            {
                this.attributes = value;
                this.OnPropertyChanged("Attributes");
            }
        }

        [ReportColumn("On", 20)]
        public virtual bool On
        {
            get
            {
                return Data.GetState_DRCEnabled();
            }
            // No change notification is raised here; the RulePrePostProcessDecorator override does
            // that after calling this setter.
            set
            {
                // BeginModify and EndModify bracket the change, and the finally block makes
                // EndModify run even if SetState_DRCEnabled throws.
                Data.BeginModify();
                try
                {
                    Data.SetState_DRCEnabled(value);
                }
                finally
                {
                    Data.EndModify();
                }
            }
        }

        public void RaisePropertyChanged(string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
