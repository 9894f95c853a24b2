// Stand-in for the design tools' application objects that the DFT Assistant plug-ins are handed: the Lordalia design
// editor's (it takes the commands an add-in registers, and holds the design it opens, LordaliaDesign.cs). DxDesigner's
// is in DxDesignerDesign.cs.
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
    /// <summary>
    /// The Lordalia design editor: keeps the commands and command-bar buttons add-ins register, and runs them; holds the
    /// design it opens, and runs the commands add-ins send on it.
    /// </summary>
    public class LordaliaEditor : ZDG_DEApplication
    {
        public readonly Dictionary<string, IZDG_AddinCommand> Commands = new Dictionary<string, IZDG_AddinCommand>();
        public readonly List<string> Buttons = new List<string>();
        private LordaliaDesign m_design;

        public IZDG_DEMainWindow Window => m_design;
        public IZDG_DEDesign Design => m_design?.Design;

        public void InterpretCmd(string Command) => m_design?.InterpretCmd(Command);

        /// <summary>Opens a design, which add-ins hear of.</summary>
        public void Open(DesignFile design)
        {
            m_design = new LordaliaDesign(design);
            DesignOpen?.Invoke();
        }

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

        public event _ZDG_DEAppEvents_DesignOpenEventHandler DesignOpen;
#pragma warning disable CS0067 // the editor stand-in's one design stays open on its one sheet
        public event _ZDG_DEAppEvents_MDIChildActivateEventHandler MDIChildActivate;
        public event _ZDG_DEAppEvents_MDIChildDeactivateEventHandler MDIChildDeactivate;
        public event _ZDG_DEAppEvents_DesignCloseEventHandler DesignClose;
#pragma warning restore CS0067
    }
}
