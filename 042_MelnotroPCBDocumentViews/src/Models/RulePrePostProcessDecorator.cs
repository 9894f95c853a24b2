/*
 * A Rule whose On setter wraps the DRC flag change between the PCB process control's PreProcess
 * and PostProcess calls on the document it was created for, then raises a change for On.
 */
using Melnotro.Pcb.Common.Helpers;
using DXP;
using RT_ClientServerInterface;
using System.Text;

namespace Melnotro.PCB.DocumentViews.Models
{
    public class RulePrePostProcessDecorator : Rule
    {
        private ServerDocumentReference documentReference;

        public RulePrePostProcessDecorator(ServerDocumentReference documentReference)
        {
            this.documentReference = documentReference;
        }

        [ReportColumn("On", 20)]
        public override bool On
        {
            get
            {
                return Data.GetState_DRCEnabled();
            }
            set
            {
                // The process control is fetched from the "PCB" server module on every set. The
                // order is PreProcess, then the base setter's BeginModify/EndModify change, then
                // PostProcess.
                IProcessControl pcbProcessControl = GlobalVars.Client.GetServerModuleByName("PCB").GetProcessControl();
                pcbProcessControl.PreProcess(this.documentReference.Document, (StringBuilder)null);
                base.On = value;
                pcbProcessControl.PostProcess(this.documentReference.Document, (StringBuilder)null);
                // The base setter raises nothing, so bindings to On refresh only through this
                // call.
                this.OnPropertyChanged("On");
            }
        }
    }
}
