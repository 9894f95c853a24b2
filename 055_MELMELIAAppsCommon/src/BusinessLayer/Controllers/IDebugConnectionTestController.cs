/*
 * Contract a debug screen uses to start and stop a connection test, pass typed characters to it
 * and export its output. Through its events the screen hears when a run ends, when an error occurs
 * and when an XJLink is plugged in or unplugged.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Errors;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    public interface IDebugConnectionTestController
    {
        event EventHandler RunFinished;
        event EventHandler<ErrorMessageEventArgs> ErrorToDisplay;
        event EventHandler XJLinkPluggedIn;
        event EventHandler XJLinkUnplugged;

        int DontTouchNetCount { get; }
        bool XJLinkAvailable { get; }

        void Start(IOutputHandler handler);

        void Stop();

        void ReceivedUserInput(char typedChar);

        IEnumerable<Error> ExportOutputToFile(string fileName, string htmlOutput, HtmlSnippets snippets);
    }
}
