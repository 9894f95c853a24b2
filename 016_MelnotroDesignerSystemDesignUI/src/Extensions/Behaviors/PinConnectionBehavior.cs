/*
 * Draws connector lines between named pin borders inside a Grid that opts in through an attached
 * property. Each layout pass of the host looks for the Border pairs PinA/PinB and PinC/PinD and
 * adds or refreshes Line1 and Line2 between them. A change of data context, or a resize of the
 * enclosing PART_MainGrid, removes both lines so that the next layout pass rebuilds them. Line
 * styling is copied from an optional LinePattern line set on the host, or from a built-in default.
 */
namespace Melnotro.Designer.SystemDesign.UI.Extensions.Behaviors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    public static class PinConnectionBehavior
    {
        private const string PinAName = "PinA";

        private const string PinBName = "PinB";

        private const string PinCName = "PinC";

        private const string PinDName = "PinD";

        private const string Line1Name = "Line1";

        private const string Line2Name = "Line2";

        /// <summary>
        /// Template only. Its stroke settings are copied into each new line, and it is never added
        /// to a visual tree itself.
        /// </summary>
        private static readonly Line DefaultPattern = new Line
                                                      {
                                                          StrokeThickness = 2,
                                                          Stroke = new SolidColorBrush(Colors.Black),
                                                          StrokeDashCap = PenLineCap.Round,
                                                          StrokeStartLineCap = PenLineCap.Round,
                                                          StrokeEndLineCap = PenLineCap.Round,
                                                          SnapsToDevicePixels = true
                                                      };

        /// <summary>
        /// Setting this on a Grid hooks up the drawing handlers.
        /// </summary>
        public static readonly DependencyProperty UseConnectionBehavior =
            DependencyProperty.RegisterAttached(
                "UseConnectionBehavior",
                typeof(bool),
                typeof(PinConnectionBehavior),
                new UIPropertyMetadata(false, OnUseBehaviorChanged));

        /// <summary>
        /// Optional style source for the drawn lines. When it is null, DefaultPattern is used.
        /// </summary>
        public static readonly DependencyProperty LinePattern =
            DependencyProperty.RegisterAttached(
                "LinePattern",
                typeof(Line),
                typeof(PinConnectionBehavior),
                new FrameworkPropertyMetadata());

        public static bool GetUseConnectionBehavior(DependencyObject obj)
        {
            return (bool)obj.GetValue(UseConnectionBehavior);
        }

        public static void SetUseConnectionBehavior(DependencyObject obj, bool value)
        {
            obj.SetValue(UseConnectionBehavior, value);
        }

        public static Line GetLinePattern(DependencyObject obj)
        {
            return (Line)obj.GetValue(LinePattern);
        }

        public static void SetLinePattern(DependencyObject obj, Line value)
        {
            obj.SetValue(LinePattern, value);
        }

        /// <summary>
        /// Runs on every change of the property; the new value is not read, and elements that are
        /// not a Grid are ignored.
        /// </summary>
        private static void OnUseBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var host = d as Grid;
            if (host != null)
            {
                // Every layout pass re-checks the pins, so lines follow the pins as they move.
                host.LayoutUpdated += (sender, args) => OnLayoutUpdated(host);
                // A new data context can mean different pins, so stale lines are removed and
                // rebuilt on the next layout pass.
                host.DataContextChanged += (sender, args) => RemovePinConnection(host);

                // The ancestor is looked up only at the moment the property changes. If the host
                // is not yet under a grid named PART_MainGrid, no resize handler is attached.
                var parent = VisualHierarchyHelper.FindParentByName<Grid>(host, "PART_MainGrid");
                if (parent != null)
                {
                    parent.SizeChanged += (sender, args) => RemovePinConnection(host);
                }
            }
        }

        /// <summary>
        /// Removes every Line named Line1 or Line2 found anywhere below the host, including
        /// duplicates.
        /// </summary>
        private static void RemovePinConnection(Grid sender)
        {
            var existingLines = new List<Line>();
            VisualHierarchyHelper.GetChildrenByName(sender, Line1Name, existingLines);
            VisualHierarchyHelper.GetChildrenByName(sender, Line2Name, existingLines);

            foreach (var existingLine in existingLines)
            {
                sender.Children.Remove(existingLine);
            }
        }

        /// <summary>
        /// Collects the current lines first, so that AddPinConnection can compare against them and
        /// skip work when nothing has moved.
        /// </summary>
        private static void OnLayoutUpdated(Grid sender)
        {
            var existingLines = new List<Line>();
            VisualHierarchyHelper.GetChildrenByName(sender, Line1Name, existingLines);
            VisualHierarchyHelper.GetChildrenByName(sender, Line2Name, existingLines);

            // PinA connects to PinB as Line1 and PinC connects to PinD as Line2. The two pairs are
            // handled independently.
            AddPinConnection(sender, new[] { PinAName, PinBName }, Line1Name, existingLines.FirstOrDefault(x => x.Name == Line1Name));
            AddPinConnection(sender, new[] { PinCName, PinDName }, Line2Name, existingLines.FirstOrDefault(x => x.Name == Line2Name));
        }

        /// <summary>
        /// Draws or updates a single line from the first found pin to the last. oldLine is the
        /// existing line of the same name, or null.
        /// </summary>
        private static void AddPinConnection(Grid sender, string[] pinsName, string newLineName, Line oldLine)
        {
            if (pinsName.Length < 1)
            {
                return;
            }

            // Only Border elements with matching names count. Pins are gathered in the order their
            // names are listed, and descendants are searched by each name.
            var pins = new List<Border>();
            foreach (var pinName in pinsName)
            {
                VisualHierarchyHelper.GetChildrenByName(sender, pinName, pins);
            }

            // With fewer than two pins found, nothing is drawn and any old line stays in place.
            if (pins.Count > 1)
            {
                var firstPin = pins.First();
                var lastPin = pins.Last();

                // Pin origins are converted to the host's coordinate space, so the line can sit
                // directly in the host Grid.
                var startPoint = firstPin.TransformToVisual(sender).Transform(new Point(0, 0));
                var endPoint = lastPin.TransformToVisual(sender).Transform(new Point(0, 0));

                // Styling is taken from the host's own attached LinePattern, not from an
                // ancestor's.
                var linePattern = GetLinePattern(sender) ?? DefaultPattern;

                // The line runs from the middle of the first pin's right edge to the middle of the
                // last pin's left edge. Example: a first pin at (10,20) with Width 8 and Height 6
                // gives X1 18 and Y1 23.
                var newLine = new Line
                              {
                                  Name = newLineName,
                                  X1 = startPoint.X + firstPin.Width,
                                  Y1 = startPoint.Y + (firstPin.Height / 2.0),
                                  X2 = endPoint.X,
                                  Y2 = endPoint.Y + (lastPin.Height / 2.0),
                                  StrokeThickness = linePattern.StrokeThickness,
                                  Stroke = linePattern.Stroke,
                                  StrokeDashCap = linePattern.StrokeDashCap,
                                  StrokeStartLineCap = linePattern.StrokeStartLineCap,
                                  StrokeEndLineCap = linePattern.StrokeEndLineCap,
                                  SnapsToDevicePixels = linePattern.SnapsToDevicePixels
                              };

                // With no existing line, the new one is simply added.
                if (oldLine == null)
                {
                    // Just add first new line
                    AddNewLine(sender, newLine);
                    return;
                }

                // Endpoints within 0.1 of the old ones count as unchanged. This keeps a layout
                // pass from replacing the line, which would trigger another layout pass and
                // another replacement.
                if (Math.Abs(oldLine.X1 - newLine.X1) < 0.1 &&
                    Math.Abs(oldLine.Y1 - newLine.Y1) < 0.1 &&
                    Math.Abs(oldLine.X2 - newLine.X2) < 0.1 &&
                    Math.Abs(oldLine.Y2 - newLine.Y2) < 0.1)
                {
                    // The lines are equals, just return.
                    return;
                }

                // The old line must be removed before adding, or the host would hold two lines
                // with the same name.
                sender.Children.Remove(oldLine);
                AddNewLine(sender, newLine);
            }
        }

        /// <summary>
        /// Adds the line to the host Grid and places it across several columns.
        /// </summary>
        private static void AddNewLine(Grid sender, Line line)
        {
            sender.Children.Add(line);
            // The span lets a line pass across columns 0 to 4 of the host; the row is left at its
            // default.
            Grid.SetColumnSpan(line, 5);
            sender.InvalidateVisual();
        }
    }
}
