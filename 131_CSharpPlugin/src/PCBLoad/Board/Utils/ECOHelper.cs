/*
 * Sends the workspace manager a Compare command that pushes one board assembly's state into its
 * PCB document, which it finds through the data model of the open document view.
 */
using CSharpPlugin.Utils;
using DXP;
using System;
using System.Windows.Forms;

namespace CSharpPlugin.PCBLoad.Board.Utils
{
    internal class ECOHelper
    {
        public static void ApplyBoardStateToPCB(DocumentViewInstance documentViewInstance, int partDesignInternalUID)
        {
            Document document = documentViewInstance.Document;
            // The as cast yields null for any other data model type, and the lookup on the next
            // line then throws.
            var dataModel = document.GetState_DataModel() as MBA2DocumentDataModel;
            var partDesignData = dataModel.GetSuperAssembly(partDesignInternalUID);
            var pcbPath = document.GetAbsolutePath(partDesignData.DocumentPath);
            DXP.Utils.MessageRouterSendCommandToModule("WorkspaceManager:Compare", "ObjectKind=Document|Action=UpdateOther|PCBPath=" +
                                                       pcbPath + "|SuperAssID=" + partDesignData.InternalUID.ToString(), 
                                                        DXP.GlobalVars.Client?.GetCurrentView());
        }
    }
}
