/*
 * Navigation contract for a scalable, scrollable view. It exposes content scale, position and
 * source size, the screen size and a window handle, with an event for each change. It can place a
 * content point at a screen point and scale at a screen point. It can crossprobe by object id, by
 * item or by items.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Implementation.Hosting;
using System;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Interfaces.UI
{
    public interface INavigable
    {        
        double ContentScale { get; }    
        Vector ContentPosition { get; }
        Vector ContentSourceSize { get; }     
        Vector ScreenSize { get; }     
        IntPtr Handle { get; }

        /// <summary>
        /// Both positioning methods take Vector values in place of points.
        /// </summary>
        void ContentViewAtPoint ( Vector contentPoint, Vector screenPoint );
        void ScaleAtScreenPoint(Vector screenPoint, double scale);
        
        event Action<INavigable, double> OnContentScaleChanged;
        event Action<INavigable, Vector> OnContentPositionChanged;
        event Action<INavigable, Vector> OnContentSourceSizeChanged;
        event Action<INavigable, Vector> OnScreenSizeChanged;

        /// <summary>
        /// All three overloads take the same highlightMethods array and differ only in how the
        /// target is given.
        /// </summary>
        void CrossProbe(int objectId, HighlightMethod[] highlightMethods);
        void CrossProbe(DrawingDocumentItem item, HighlightMethod[] highlightMethods);
        void CrossProbe(DrawingDocumentItem[] items, HighlightMethod[] highlightMethods);
    }
}
