/*
 * Plug-in entry object that, on initialization, merges the shared style dictionary into the
 * application resources and then registers the breakpoints, call stack and watch list panels under
 * fixed identifiers.
 */
using Melnotro.Views.Common;
using System;

namespace Melnotro.EDITSCRIPT.ServerViews
{
	[System.Runtime.InteropServices.ComVisible(true)]
	public class Entry : EntryServer
	{
        protected override void DoInit(RT_ClientServerInterface.IClient client, RT_ClientServerInterface.IServerModule server)
		{
            // Runs before the panels are created so that their XAML can find the global styles.
            InitApplicationResources();

			base.RegisterPanel(new BreakPointsPanel(server), "EditScriptBreakPoints", Melnotro.EDITSCRIPT.ServerViews.Properties.Resources.Panel_Breakpoints);
			base.RegisterPanel(new CallStackPanel(server), "EditScriptCallStack",  Melnotro.EDITSCRIPT.ServerViews.Properties.Resources.Panel_CallStack);
            // Each cast yields null when the server lacks that interface.
            base.RegisterPanel(new WatchListPanel(server as ServerInterfaces.IDebuggerStateObservable, server as ServerInterfaces.IEditScriptDialogs), "EditScriptWatchList", Melnotro.EDITSCRIPT.ServerViews.Properties.Resources.Panel_WatchList);
        }

        private void InitApplicationResources()
        {
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(new System.Windows.ResourceDictionary() { Source = new Uri("Melnotro.EditScript.ServerViews;component/Styles/GlobalStyle.xaml", UriKind.RelativeOrAbsolute) });
        }
    }
}
