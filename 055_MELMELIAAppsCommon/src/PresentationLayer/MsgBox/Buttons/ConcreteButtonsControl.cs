/*
 * Gives ButtonsControl a concrete subclass with a public parameterless constructor.
 */
namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons
{
    internal class ConcreteButtonsControl : ButtonsControl
    {
        public ConcreteButtonsControl()
        { }
    }
}
