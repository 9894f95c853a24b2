/*
 * Tells whether any input gesture registered on a routed command matches the given input event for
 * the target element. A null command gives false.
 */
using System.Linq;
using System.Windows.Input;

namespace Melnotro.ActiveBOM.Server.Common
{
    public static class RoutedCommandExtensions
    {
        public static bool MatchesGesture(this RoutedCommand command, InputEventArgs e, object targetElement)
        {
            return command != null && command.InputGestures.OfType<InputGesture>().Any(g => g.Matches(targetElement, e));
        }
    }
}
