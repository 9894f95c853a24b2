using System;

namespace MELMELIA.AppsCommon.PresentationLayer
{
	/* -----------------------------------
	 * This interface represents a splash screen - this is the only acceptable type of interaction with
	 * a UI thread that should not show its face - i.e. the WaitHandle pattern is still required for
	 * concurrent programming and to actually start visible splash screens we need to write something like:
	 *
	 * ```
	 * splashScreen.Invoke(() => splashScreen.Start());
	 * ```
	 * 
	 * ----------------------------------*/

	public interface ISplashScreen
	{
		/// <summary>
		/// Runs the action on the splash screen's UI thread and returns its result.
		/// </summary>
		T Invoke<T>(SplashScreenAction<T> method);
		/// <summary>
		/// Waits up to the timeout for the splash screen to start.
		/// </summary>
		void WaitForStart(TimeSpan timeout);
	}
}
