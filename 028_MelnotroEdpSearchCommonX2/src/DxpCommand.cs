/*
 * Adapts either a host action item or a caption with a delegate into one command shape. With an
 * action item, the caption is read once, while the enabled and visible states are read on each
 * access. Without one, both states default to true.
 */
namespace Melnotro.Edp.Search.Common.X2
{
    using Melnotro.Edp.Search.Common.Interfaces;
    using RT_ClientServerInterface;
    using System;

    public class DxpCommand : IDxpCommand
    {
        private readonly IExternalActionItem action;
        private Action executeAction;

        public DxpCommand(IExternalActionItem action)
        {
            this.action = action;
            Caption = action.GetCaption();

            executeAction = () =>
             {
                 action?.Execute();
             };
        }

        public DxpCommand(string caption, Action executeAction)
        {
            Caption = caption;
            this.executeAction = executeAction;
        }

        public string Caption { get; }

        public bool IsEnabled => action?.GetEnabled() ?? true;

        public bool IsVisible => action?.GetVisible() ?? true;

        public Action Action 
        {
            get
            {
                // Each get returns a new wrapper, and that wrapper reads executeAction only when
                // it is invoked.
                return () =>
                {
                    executeAction.Invoke();
                };
            }
        }
    }
}
