/*
 * Drives the host status-bar progress indicator through IGUIManager state codes. The constructor
 * splits 100 percent into Steps parts: with Steps = 3, OneStepLength = ceil(33.3) = 34, so three
 * MakeStep calls send 102 increments. On the final step, MakeStep sends the close code before that
 * step's increments. CloseStatusBar sends it on demand.
 */
using DXP;
using IClient = RT_ClientServerInterface.IClient;
using IGUIManager = RT_ClientServerInterface.IGUIManager;
using GOSTBOM2.Source_Code;
using System;

namespace GOSTBOM2.Source_Code
{
    class ReportProgressBar
    {
        public ReportProgressBar(int Steps)
        {
            this.Steps = Steps;
            Initialization();
        }

        private void Initialization()
        {
            // GlobalVars.Client must already be set, or no GUI manager can be obtained.
            client = GlobalVars.Client;
            GuiManager = IClientHelper.GetGUIManager(client);

            GuiManager.StatusBar_SetState(StatusBarStatusText, "");

            OneStepLength = (int)Math.Ceiling(100.0 / Steps);
            Utils.PercentInit("Формирование отчета GOSTBOM", OneStepLength);
        }

        public void MakeStep()
        {
            StepNumber++;
            if (StepNumber >= Steps)
            {
                GuiManager.StatusBar_SetState(StatusBarProgressClose, "");
            }
            // Each pass advances the bar by one unit, so one call sends OneStepLength separate
            // state messages.
            for (int i = 0; i < OneStepLength; i++)
            {
                GuiManager.StatusBar_SetState(StatusBarProgressStep, "");
            }
        }

        public void CloseStatusBar()
        {
            GuiManager.StatusBar_SetState(StatusBarProgressClose, "");
        }

        private const int StatusBarStatusText = -5;
        private const int StatusBarProgressClose = -6;
        private const int StatusBarProgressStep = -7;

        private IGUIManager GuiManager;
        private IClient client;
        private int Steps;
        private int OneStepLength;
        private int StepNumber;
    }
}
