using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Infrastructure
{
    /// <summary>A topic of a help file.</summary>
    public class HelpTopic
    {
        public HelpTopic(string helpFile, string topic)
        {
            HelpFile = helpFile;
            Topic = topic;
        }

        public string HelpFile { get; }
        public string Topic { get; }
    }
}

namespace Melnotro.Infrastructure.Interactivity
{
    /// <summary>
    /// What an interaction with the user is about: the question it asks and, once run, the answer.
    /// </summary>
    public abstract class InteractiveProcessContext
    {
        protected InteractiveProcessContext(string displayName, string description)
        {
            DisplayName = displayName;
            Description = description;
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }

        /// <summary>Sets the answer given when nobody can be asked.</summary>
        public virtual void ApplyAutomaticResult()
        {
        }
    }

    /// <summary>An interaction with the user (a dialog, a message) over a context.</summary>
    public interface IInteractiveProcess<out TContext>
    {
        TContext Context { get; }
        void Run();
    }

    public interface IInteractiveProcessFactory
    {
        IInteractiveProcess<TContext> CreateFor<TContext>(TContext context) where TContext : InteractiveProcessContext;
    }

    /// <summary>Thrown when the user cancels an operation in an interaction.</summary>
    [Serializable]
    public class OperationCanceledByUserException : OperationCanceledException
    {
        public OperationCanceledByUserException()
            : base("The operation was canceled by the user.")
        {
        }

        public OperationCanceledByUserException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Creates the interactive process registered in the container for the context type
    /// (IInteractiveProcess&lt;TContext&gt;, constructed with the context). Without one, the
    /// process gives the context's automatic answer.
    /// </summary>
    public class InteractiveProcessFactory : IInteractiveProcessFactory
    {
        private readonly IDIContainer container;

        public InteractiveProcessFactory(IDIContainer container)
        {
            this.container = container;
        }

        public IInteractiveProcess<TContext> CreateFor<TContext>(TContext context) where TContext : InteractiveProcessContext
        {
            if (container != null && container.IsRegistered<IInteractiveProcess<TContext>>())
                return container.Resolve<IInteractiveProcess<TContext>>(new CtorParameterOverride("context", context));
            return new AutomaticProcess<TContext>(context);
        }

        private sealed class AutomaticProcess<TContext> : IInteractiveProcess<TContext> where TContext : InteractiveProcessContext
        {
            public AutomaticProcess(TContext context)
            {
                Context = context;
            }

            public TContext Context { get; }

            public void Run() => Context.ApplyAutomaticResult();
        }
    }
}

namespace Melnotro.Infrastructure.Interactivity.Confirmation
{
    public enum MessageType
    {
        Info,
        Warning,
        Error,
    }

    public enum ConfirmationResult
    {
        Yes,
        No,
    }

    public enum DialogProcessResult
    {
        None,
        Ok,
        Cancel,
        Yes,
        No,
        Save,
        Apply,
        Left,
        Right,
    }

    /// <summary>A message to show.</summary>
    public class MessageProcessContext : InteractiveProcessContext
    {
        public MessageProcessContext(string title, string description, MessageType messageType = MessageType.Info)
            : base(title, description)
        {
            MessageType = messageType;
        }

        public MessageType MessageType { get; }
    }

    /// <summary>A yes/no question; the result stays as given (no answer when null) unless the user answers.</summary>
    public class ConfirmationProcessContext : InteractiveProcessContext
    {
        public ConfirmationProcessContext(string title, string question, ConfirmationResult? result = null)
            : base(title, question)
        {
            Result = result;
        }

        public ConfirmationResult? Result { get; set; }
    }

    /// <summary>A question answered by one of the available results.</summary>
    public class DialogProcessContext : InteractiveProcessContext
    {
        public DialogProcessContext(string title, string question, DialogProcessResult result, IEnumerable<DialogProcessResult> availableResults)
            : base(title, question)
        {
            Result = result;
            AvailableResults = (availableResults ?? new[] { DialogProcessResult.Ok }).ToList();
        }

        public DialogProcessResult Result { get; set; }
        public IReadOnlyList<DialogProcessResult> AvailableResults { get; }
    }
}

namespace Melnotro.Infrastructure.Interactivity.Choice
{
    /// <summary>One of the options of a choice.</summary>
    public class ChoiceOption
    {
        public ChoiceOption(object id, string displayName, string description = null)
        {
            Id = id;
            DisplayName = displayName;
            Description = description;
        }

        public object Id { get; }
        public string DisplayName { get; }
        public string Description { get; }
    }

    /// <summary>A question with options; the chosen option's id ends in <see cref="SelectedOptionId"/>.</summary>
    public class ChoiceScope
    {
        public ChoiceScope(string displayName, object details, string description)
        {
            DisplayName = displayName;
            Details = details;
            Description = description;
        }

        public string DisplayName { get; }
        public object Details { get; }
        public string Description { get; }
        public IList<ChoiceOption> Options { get; } = new List<ChoiceOption>();
        /// <summary>The option taken when nobody can be asked.</summary>
        public object DefaultAutomaticOptionId { get; set; }
        /// <summary>The chosen option; null when the choice was canceled.</summary>
        public object SelectedOptionId { get; set; }
        public HelpTopic HelpTopic { get; set; }
    }

    public class ChoiceContext : InteractiveProcessContext
    {
        public ChoiceContext(ChoiceScope scope)
            : base(scope.DisplayName, scope.Description)
        {
            Scope = scope;
        }

        public ChoiceScope Scope { get; }

        public override void ApplyAutomaticResult() => Scope.SelectedOptionId = Scope.DefaultAutomaticOptionId;
    }
}

namespace Melnotro.Infrastructure.Interactivity.FileDialogs
{
    /// <summary>The settings and the outcome of a file dialog.</summary>
    public abstract class FileDialogContext : InteractiveProcessContext
    {
        protected FileDialogContext(string title, string description)
            : base(title, description)
        {
        }

        public string InitialDirectory { get; set; }
        public string FileName { get; set; }
        public string Filter { get; set; }
        /// <summary>One-based index of the filter.</summary>
        public int FilterIndex { get; set; } = 1;
        public bool AddExtension { get; set; }
        public bool ValidateNames { get; set; }
        public bool DereferenceLinks { get; set; }
        public bool CheckFileExists { get; set; }
        /// <summary>Whether a file was chosen.</summary>
        public bool Success { get; set; }
    }

    public class FileOpenContext : FileDialogContext
    {
        public FileOpenContext(string title, string description)
            : base(title, description)
        {
        }
    }

    public class FileSaveContext : FileDialogContext
    {
        public FileSaveContext(string title, string description)
            : base(title, description)
        {
        }

        public bool OverwritePrompt { get; set; }
    }
}
