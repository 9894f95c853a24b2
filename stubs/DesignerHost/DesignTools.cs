// Stand-in for the design tools' application objects that the DFT Assistant plug-ins are handed: the Lordalia design
// editor's (it takes the commands an add-in registers); no design is open. DxDesigner's is in DxDesignerDesign.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Lordalia.DE;
using Lordalia.LE;
using Lordalia.StdAddin2;

namespace Melmelia.DesignerHostStandIn
{
    /// <summary>The Lordalia design editor: keeps the commands and command-bar buttons add-ins register, and runs them.</summary>
    public class LordaliaEditor : ZDG_DEApplication
    {
        public readonly Dictionary<string, IZDG_AddinCommand> Commands = new Dictionary<string, IZDG_AddinCommand>();
        public readonly List<string> Buttons = new List<string>();

        public IZDG_DEMainWindow Window => null;
        public IZDG_DEDesign Design => null;

        public void InterpretCmd(string Command) { }

        public bool AddCommand(int dwCookie, string bName, string bdescript, object cmdInterface)
        {
            Commands[bName] = (IZDG_AddinCommand)cmdInterface;
            return true;
        }

        public bool AddCommandBarButton(int dwCookie, string cmdname, string cmdcaption, string cmdttip, int bitmapoffset)
        {
            Buttons.Add(cmdname);
            return true;
        }

#pragma warning disable CS0067 // the editor stand-in opens and activates no designs
        public event _ZDG_DEAppEvents_MDIChildActivateEventHandler MDIChildActivate;
        public event _ZDG_DEAppEvents_MDIChildDeactivateEventHandler MDIChildDeactivate;
        public event _ZDG_DEAppEvents_DesignOpenEventHandler DesignOpen;
        public event _ZDG_DEAppEvents_DesignCloseEventHandler DesignClose;
#pragma warning restore CS0067
    }
}
