using System.Collections.Generic;
using Melnotro.Infrastructure.Commands.Implementation;
using Xunit;

namespace Infrastructure.Tests
{
    public class CommandTests
    {
        private class AppendCommand : CommandBase
        {
            private readonly List<string> list;
            private readonly string text;

            public AppendCommand(List<string> list, string text)
            {
                this.list = list;
                this.text = text;
            }

            public override void Execute() => list.Add(text);
            public override void Rollback() => list.RemoveAt(list.Count - 1);
        }

        [Fact]
        public void TransactionIsOneUndoStepAndRollbackUndoesIt()
        {
            var list = new List<string>();
            var context = new CommandContext();

            context.BeginTransaction();
            context.Execute(new AppendCommand(list, "a"));
            context.Execute(new AppendCommand(list, "b"));
            context.CommitTransaction();
            context.BeginTransaction();
            context.Execute(new AppendCommand(list, "c"));
            context.RollbackTransaction();

            Assert.Equal(new[] { "a", "b" }, list);
            context.Undo();
            Assert.Empty(list);
            Assert.False(context.CanUndo);
            context.Redo();
            Assert.Equal(new[] { "a", "b" }, list);
        }
    }
}
