/*
 * Combines several IDrawTransform instances into one, applying them from the most recently added
 * to the first. Every operation loops over the list backwards, so the last pushed transform acts
 * on the input first and earlier ones act on its result. Push adds a transform and returns a
 * handle that removes the last entry, so scoped pushes must be undone in reverse order. With an
 * empty list every method returns its input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Melnotro.GeometryMaker
{
    public class StackTransform : IDrawTransform
    {
        /// <summary>
        /// Order matters: index 0 is the outermost transform and is applied last.
        /// </summary>
        private readonly List<IDrawTransform> transforms = new List<IDrawTransform>();

        public double ReverseZoom(double value)
        {
            var result = value;

            for (var i = transforms.Count - 1; i >= 0; i--)
            {
                result = transforms[i].ReverseZoom(result);
            }

            return result;
        }

        public double ApplyZoom(double value)
        {
            var result = value;

            for (var i = transforms.Count - 1; i >= 0; i--)
            {
                result = transforms[i].ApplyZoom(result);
            }

            return result;
        }

        public Point ApplyCoord(double x, double y)
        {
            var x1 = x;
            var y1 = y;

            ApplyCoordXY(ref x1, ref y1);
            return new Point(x1, y1);
        }

        public void ApplyCoordXY(ref double x, ref double y)
        {
            for (var i = transforms.Count - 1; i >= 0; i--)
            {
                transforms[i].ApplyCoordXY(ref x, ref y);
            }
        }

        public Point ApplyCoord(Point point)
        {
            var x = point.X;
            var y = point.Y;

            ApplyCoordXY(ref x, ref y);
            return new Point(x, y);
        }

        /// <summary>
        /// The action passed to EventDisposible removes whatever is last in the list, not this
        /// particular transform, so disposing out of order removes the wrong entry.
        /// </summary>
        public IDisposable Push(IDrawTransform transform)
        {
            transforms.Add(transform);

            var disposable = new EventDisposible(() =>
            {
                transforms.RemoveAt(transforms.Count - 1);
            });

            return disposable;
        }

        /// <summary>
        /// Adds without a removal handle, so the transform stays for the object's lifetime.
        /// </summary>
        public void Add(IDrawTransform transform)
        {
            transforms.Add(transform);
        }

        public void ApplyRotation(ref double angle)
        {
            for (var i = transforms.Count - 1; i >= 0; i--)
            {
                transforms[i].ApplyRotation(ref angle);
            }
        }

        public void ApplyArcRotation(ref double startAngle, ref double endAngle)
        {
            for (var i = transforms.Count - 1; i >= 0; i--)
            {
                transforms[i].ApplyArcRotation(ref startAngle, ref endAngle);
            }
        }

        public bool Empty => transforms.Count == 0;
    }
}
