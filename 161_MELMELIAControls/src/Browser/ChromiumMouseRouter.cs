/*
 * Routes mouse input for Chromium's render widget window.
 */
using JetBrains.Annotations;

namespace MELMELIA.Controls.Browser
{
    [UsedImplicitly]
    public class ChromiumMouseRouter : MouseRouter
    {
        protected override string WindowClass => "Chrome_RenderWidgetHostHWND";
    }
}
