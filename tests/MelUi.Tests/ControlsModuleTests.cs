using Autofac;
using MELMELIA;
using MELMELIA.Controls;
using MELMELIA.Controls.Threading;
using MELMELIA.Settings;
using Xunit;

namespace MelUi.Tests
{
    public class ControlsModuleTests
    {
        /// <summary>
        /// The controls' module registers its components by their Lifetime attributes; the UI
        /// invoker is one instance per application scope.
        /// </summary>
        [Fact]
        public void UiInvokerIsOneInstancePerApplicationScope()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new ControlsModule(FolderId.Developer));

            using (var container = builder.Build())
            using (var app = container.BeginLifetimeScope(LifetimeScope.Application))
            {
                var first = app.Resolve<IUiInvoker>();
                Assert.IsType<UiInvoker>(first);
                Assert.Same(first, app.Resolve<IUiInvoker>());
            }
        }
    }
}
