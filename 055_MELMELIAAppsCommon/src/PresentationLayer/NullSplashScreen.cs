/*
 * No-op splash screen: Invoke runs the action at once, passing null, and WaitForStart returns
 * immediately.
 */
using System;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    public class NullSplashScreen : ISplashScreen
    {
        public T Invoke<T>(SplashScreenAction<T> method)
        {
            return method(null);
        }

        public void WaitForStart(TimeSpan timeout)
        {}
    }
}
