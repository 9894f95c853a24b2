/*
 * Represents a command that an object type does not support. Construction only stores the command
 * name and the type, and the failure is deferred until Execute, which always throws
 * InvalidOperationException naming both.
 */
using System;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class UnsupportedCommand : Command
    {
        private readonly string commandName;
        private readonly Type objectType;

        public UnsupportedCommand(string commandName, Type objectType)
        {
            this.commandName = commandName;
            this.objectType = objectType;
        }

        public override void Execute(ModelEditHandler editHandler) {
            throw new InvalidOperationException($"Unsupported {commandName} command for object: {objectType}");
        }
    }
}
