using System.Collections.Generic;
using Melnotro.Infrastructure.Commands.Interfaces;

namespace Melnotro.Infrastructure.Commands.Implementation
{
    public static class CommandExtensions
    {
        /// <summary>Adds the item unless it is null (e.g. a property command for an unchanged value).</summary>
        public static void AddIfNotNull<T>(this ICollection<T> items, T item) where T : class
        {
            if (item != null)
                items.Add(item);
        }

        /// <summary>Adds each command unless it is null or an empty multi command.</summary>
        public static void AddIfNotNullOrEmpty(this MultiCommand target, IEnumerable<ICommand> commands)
        {
            if (commands == null)
                return;
            foreach (var command in commands)
                target.AddIfNotNullOrEmpty(command);
        }

        /// <summary>Adds the command unless it is null or a multi command without commands.</summary>
        public static void AddIfNotNullOrEmpty(this MultiCommand target, ICommand command)
        {
            if (command == null || command is MultiCommand multi && multi.IsEmpty)
                return;
            target.AddCommand(command);
        }
    }
}

namespace Melnotro.Infrastructure.Commands.Interfaces
{
    using System.Linq;
    using Melnotro.Infrastructure.Commands.Implementation;

    public static class CommandContextExtensions
    {
        /// <summary>Executes the command through the context; false when there is nothing to execute (null or empty).</summary>
        public static bool Execute(this ICommand command, ICommandContext context)
        {
            if (command == null || command is MultiCommand multi && multi.IsEmpty)
                return false;
            context.Execute(command);
            return true;
        }

        /// <summary>Executes the commands (nulls skipped) as one undo step.</summary>
        public static void Execute(this ICommandContext context, IEnumerable<ICommand> commands)
        {
            var multi = new MultiCommand(commands?.Where(c => c != null));
            if (!multi.IsEmpty)
                context.Execute(multi);
        }

        /// <summary>Executes the commands (nulls skipped) through the context as one undo step; false when there is none.</summary>
        public static bool Execute(this IEnumerable<ICommand> commands, ICommandContext context)
            => new MultiCommand(commands?.Where(c => c != null)).Execute(context);

        /// <summary>Undoes the command.</summary>
        public static void Rollback(this ICommand command) => command.UnExecute();
    }
}

namespace Melnotro.Infrastructure.Commands.Types
{
    /// <summary>What a command does to an item of a container.</summary>
    public enum ModifyAction
    {
        Add,
        Delete,
        Detach,
        Edit,
        Remove
    }
}
