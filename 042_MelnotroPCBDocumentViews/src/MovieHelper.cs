/*
 * Adapts native movie and key-frame iterators to IEnumerable and wraps native objects in Movie and
 * KeyFrame. FillKeyFrames reads the movie's native key frames through a fresh iterator and assigns
 * a new Frames collection of KeyFrame wrappers.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using RT_PCB3DMovieMakerInterface;

namespace Melnotro.PCB.DocumentViews
{
    public static class MovieHelper
    {
        /// <summary>
        /// Lazy: the native iterator advances only as the sequence is consumed. Each element is
        /// GetCurrent cast to T, and the sequence consumes the iterator it was given, so it can be
        /// walked only once.
        /// </summary>
        public static IEnumerable<T> AsEnumerable<T>(this IPCB_3DKeyFrameIterator nativeEnumerator) where T : IPCB_3DKeyFrame
        {
            while(nativeEnumerator.MoveNext()) {
                yield return (T)nativeEnumerator.GetCurrent();
            }
        }

        public static IEnumerable<T> AsEnumerable<T>(this IPCB_3DMovieIterator nativeEnumerator) where T : IPCB_3DMovie
        {
            while (nativeEnumerator.MoveNext()) {
                yield return (T) nativeEnumerator.GetCurrent();
            }
        }

        public static Movie CreateMovie<T>(T nativeMovie) where T : IPCB_3DMovie
        {
            return new Movie(nativeMovie);
        }

        public static KeyFrame CreateKeyFrame<T>(T nativeKeyFrame) where T : IPCB_3DKeyFrame
        {
            return new KeyFrame(nativeKeyFrame);
        }

        public static void FillKeyFrames(this Movie movie)
        {
            // Each call replaces Frames with a new collection, so the Movie moves its ItemChanged
            // subscription to it. Pcb3DMovie must be set.
            movie.Frames = GetFrames(movie.Pcb3DMovie);
        }

        private static ObservableItemsCollection<KeyFrame> GetFrames(IPCB_3DMovie nativeMovie)
        {
            // A new native iterator is requested on each call, and each native frame gets its own
            // KeyFrame wrapper.
            return new ObservableItemsCollection<KeyFrame>(AsEnumerable<IPCB_3DKeyFrame>(nativeMovie.GetKeyFrameIterator()).Select(CreateKeyFrame<IPCB_3DKeyFrame>));
        }
    }
}
