using System.ComponentModel;
using System.Windows.Forms;

using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Hardware.Interface;
using MELMELIA.Hardware.LowLevel;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Devices;
using MELMELIA.PinMap.HwServer;

namespace MELMELIA.Controls.PinMapping.TestLayer
{
    /// <summary>
    /// Holds only the designer container; no controls are created here.
    /// </summary>
    class Test_PinMappingCtrlXJLink2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Designer generated

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
                components = new System.ComponentModel.Container();
        }
    #endregion
    }
}
