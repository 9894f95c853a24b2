using PCBI.Automation;
using System;
using System.Windows.Forms;

namespace MELMELIA.Controls.PCBInvestigator
{
    /// <summary>
    /// Provides a central point of communication between the application and the PCBI collection controller.
    /// </summary>
    public static class Communication
    {
        /// <summary>
        /// Occurs when the embedded, open layout views are requested to be saved.
        /// </summary>
        public static event Action<IPCBIWindow> SaveJob;
        /// <summary>
        /// Arguments are the help navigator and an optional topic. Some helpers pass null and one
        /// passes an empty string.
        /// </summary>
        public static event Action<HelpNavigator, string> ShowHelp;
        /// <summary>
        /// Arguments are the viewer, the component transparency and the net transparency, in that
        /// order.
        /// </summary>
        public static event Action<IPCBIWindow, int, int> TransparencyChanged;
        /// <summary>
        /// Occurs when the context menu service has been prepared and is ready to receive contract from plugins.
        /// </summary>
        public static event EventHandler ContextMenuPluginCreated;

        public static void OnSaveJob(IPCBIWindow window)
        {
            // The null check avoids a NullReferenceException when no handler is subscribed. The
            // check and the call each read the field separately, so subscribers should not be
            // removed from another thread.
            if (SaveJob != null)
            {
                SaveJob(window);
            }
        }

        public static void OnShowHelpContents()
        {
            OnDisplayHelp(HelpNavigator.TableOfContents, null);
        }

        public static void OnShowHelpIndex()
        {
            OnDisplayHelp(HelpNavigator.Index, null);
        }

        public static void OnShowHelpSearch()
        {
            // Passes an empty string where the other help helpers pass null; handlers receive that
            // value unchanged.
            OnDisplayHelp(HelpNavigator.Find, "");
        }

        public static void OnDisplayHelp(HelpNavigator location, string topicIdentifier)
        {
            if (ShowHelp != null)
            {
                ShowHelp(location, topicIdentifier);
            }
        }

        public static void OnChangeTransparency(IPCBIWindow viewer, int cmps, int nets)
        {
            if (TransparencyChanged != null)
                TransparencyChanged(viewer, cmps, nets);
        } 

        /// <summary>
        /// The sender is passed through to handlers with EventArgs.Empty.
        /// </summary>
        public static void OnContextMenuPluginCreated(object sender)
        {
            if (ContextMenuPluginCreated != null)
                ContextMenuPluginCreated(sender, EventArgs.Empty);
        }
    }
}
