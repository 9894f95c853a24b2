using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.Docking;
using MELMELIA.Test.Ui;

namespace MELMELIA.AppsCommon.Screens
{
    /// <summary>
    /// TScreen is the type of the separated window; the delegate properties must be set before the
    /// screen is separated.
    /// </summary>
    public interface ISeparableScreenController<TScreen> : ISeparableScreen, IHasKey, IDisposable
    {
        #region Properties / Events

        /// <summary>
        /// Also serves as the key that IHasKey asks for.
        /// </summary>
        ScreenId Id { get; }

        #endregion

        #region Framework Methods

        /// <summary>
        /// Hooks to be forwarded from the host form's matching overrides, in the order Windows
        /// Forms raises them.
        /// </summary>
        void OnCreateControl();
        void OnShown();
        /// <summary>
        /// The host form is passed in so the controller can attach to it.
        /// </summary>
        void OnLoad(Form host);
        void OnHandleCreated();

        #endregion

        /// <summary>
        /// Initiates the save process of settings
        /// </summary>
        void SaveSettings();

        #region Creation

        /// <summary>
        /// Action to create a new separated screen
        /// </summary>
        Func<TScreen> CreateNewSeparatedScreen { get; set; }

        /// <summary>
        /// Action to return a collection of dock panels to serialise
        /// </summary>
        Func<IEnumerable<DockPanel>> DockPanelsToSerialise { get; set; }

        /// <summary>
        /// Action to get content based on a persist string
        /// </summary>
        Func<string, IDockContent> GetContentFromPersistString { get; set; }

        /// <summary>
        /// Action to perform docking
        /// </summary>
        Action LoadDocking { get; set; }

        /// <summary>
        /// Action to subscribe to separated screen events
        /// </summary>
        Action<TScreen> SubscribeToSeparatedScreenEvents { get; set; }

        /// <summary>
        /// Action to unsubscribe from separated screen events
        /// </summary>
        Action<TScreen> UnSubscribeFromSeparatedScreenEvents { get; set; }

        /// <summary>
        /// The screen style
        /// </summary>
        SeparableScreenStyle ScreenStyle { get; }

        /// <summary>
        /// Menu for main form to merge with when separated screen is active
        /// </summary>
        MenuStrip MenuToMerge { get; set; }

        /// <summary>
        /// Tool strip for main form to merge with when separated screen is active
        /// </summary>
        ToolStrip ToolStripToMerge { get; set; }

        /// <summary>
        /// If run in separated mode, the separated screen.
        /// </summary>
        TScreen SeparatedScreen { set; get; }

        /// <summary>
        /// Allows further separated screen configuration (format can be the on as an ISCreenController whose
        /// ActiveScreen property is set.
        /// </summary>
        Action<SeparableScreenStyle, TScreen> CustomConfiguration { get; set; }

        /// <summary>
        /// Instance of the settings that will be used to include in the main project settings file
        /// </summary>
        DockPanelSettings DockPanelSettings { get; }

        /// <summary>
        /// Key down handler for merging MDI child forms
        /// </summary>
        KeyEventHandler MdiHostKeyDown { get; set; }

        /// <summary>
        /// Method to return a settings file to be serialized into the main project settings file
        /// </summary>
        /// <returns>An XElement with the relevant element name for a child of settings and with the settings values in element descendants</returns>
        XElement SerialiseSettings();

        /// <summary>
        /// Indicates if the screen can update its the settings. Where we may have multiple instances of the screen in separated mode
        /// there may be a need to stop this from happening.
        /// </summary>
        /// <param name="canUpdate"></param>
        void CanUpdateSettings(bool canUpdate);

        #endregion
    }
}
