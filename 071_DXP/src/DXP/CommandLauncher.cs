using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using RT_ClientServerInterface;

namespace DXP
{
    /// <summary>
    /// Command procedure taking the parameters as a string that the command may rewrite.
    /// </summary>
    public delegate void CommandProcEx(IServerDocumentView argContext, ref string argParameters);

    /// <summary>
    /// State procedure of the string flavour: caption and image come back through the refs.
    /// </summary>
    public delegate void GetStateProcEx(IServerDocumentView argContext, ref string argParameters, ref bool argEnabled, ref bool argChecked, ref bool argVisible, ref string argCaption, ref string argImageFile);

    /// <summary>
    /// A server module's commands by name (case-insensitive); the host launches them and asks
    /// their state for menus and buttons.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CommandLauncher : ICommandLauncher
    {
        private sealed class Command
        {
            public CommandProc Proc;
            public GetStateProc StateProc;
        }

        private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);
        private readonly ServerModule serverModule;

        public CommandLauncher(ServerModule argServerModule)
        {
            serverModule = argServerModule;
        }

        public void RegisterCommand(string argName, CommandProc argProc)
        {
            RegisterCommand(argName, argProc, null);
        }

        /// <summary>
        /// A later registration under the same name replaces the earlier one.
        /// </summary>
        public void RegisterCommand(string argName, CommandProc argProc, GetStateProc argStateProc)
        {
            commands[argName] = new Command { Proc = argProc, StateProc = argStateProc };
        }

        public void RegisterCommand(string argName, CommandProcEx argProc)
        {
            RegisterCommand(argName, argProc, null);
        }

        public void RegisterCommand(string argName, CommandProcEx argProc, GetStateProcEx argStateProc)
        {
            GetStateProc stateProc = null;
            if (argStateProc != null)
            {
                stateProc = (IServerDocumentView context, StringBuilder parameters, ref bool enabled, ref bool @checked, ref bool visible, StringBuilder caption, StringBuilder imageFile) =>
                {
                    var parameterText = parameters?.ToString() ?? string.Empty;
                    var captionText = caption?.ToString() ?? string.Empty;
                    var imageText = imageFile?.ToString() ?? string.Empty;
                    argStateProc(context, ref parameterText, ref enabled, ref @checked, ref visible, ref captionText, ref imageText);
                    Replace(parameters, parameterText);
                    Replace(caption, captionText);
                    Replace(imageFile, imageText);
                };
            }

            RegisterCommand(argName, (context, parameters) =>
            {
                var parameterText = parameters?.ToString() ?? string.Empty;
                argProc(context, ref parameterText);
                Replace(parameters, parameterText);
            }, stateProc);
        }

        /// <summary>
        /// Runs the command with the parameter buffer; the command writes its results back into it.
        /// </summary>
        public void LaunchCommand(StringBuilder argCommand, StringBuilder argParameters, int argLength, IServerDocumentView argView)
        {
            Command command;
            if (!commands.TryGetValue(argCommand.ToString(), out command))
            {
                throw new InvalidOperationException(string.Format("Server '{0}' has no command '{1}'.", serverModule?.GetModuleName(), argCommand));
            }

            command.Proc(argView, argParameters);
        }

        /// <summary>
        /// A command without a state procedure is enabled and visible; an unknown one is neither.
        /// </summary>
        public void GetCommandState(StringBuilder argCommand, StringBuilder argParameters, IServerDocumentView argView, ref bool argEnabled, ref bool argChecked, ref bool argVisible, StringBuilder argCaption, StringBuilder argImageFile)
        {
            Command command;
            if (!commands.TryGetValue(argCommand.ToString(), out command))
            {
                argEnabled = false;
                argVisible = false;
                return;
            }

            argEnabled = true;
            argVisible = true;
            command.StateProc?.Invoke(argView, argParameters, ref argEnabled, ref argChecked, ref argVisible, argCaption, argImageFile);
        }

        private static void Replace(StringBuilder buffer, string text)
        {
            if (buffer == null)
            {
                return;
            }

            buffer.Clear();
            buffer.Append(text);
        }
    }
}
